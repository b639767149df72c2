/*
 * Mirrors one TeilnehmerMaßnahmedaten entity as a flat set of bindable properties, each stored and
 * read through the base class's GetValue and SetValue. ReadValues fills those properties from an
 * entity, and WriteValues pushes them back field by field through WriteValue. Both methods walk
 * the same list of fields in the same order, so a field added to the entity needs a line in each
 * method and a matching property further down. Two fields hold a ZeitraumType, and in both
 * directions a new ZeitraumType is built from the source value instead of handing over the other
 * side's object. The address field of type AdressenType is assigned directly both ways.
 */
using System;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Priletra.life.Types;
using System.Windows.Markup;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.Teilnahme.ViewModels
{
    public class TeilnahmeMnDatenViewModel : SingleDbDataItemViewModel<TeilnehmerMaßnahmedaten>
    {
        public TeilnahmeMnDatenViewModel() : base() { }

        public TeilnahmeMnDatenViewModel(TeilnehmerMaßnahmedaten DbEntry) : base(DbEntry) { }

        /// <summary>
        /// Copies every mapped entity field into the matching property by assignment, so each value
        /// goes through that property's SetValue.
        /// </summary>
        public override void ReadValues(TeilnehmerMaßnahmedaten Item)
        {

	        AbhBemerkungen = Item.AbhBemerkungen;
	        AbhBerufspraktischeInhalte = Item.AbhBerufspraktischeInhalte;
	        AbhSollstunden = Item.AbhSollstunden;
	        AbhSozPädBetreuung = Item.AbhSozPädBetreuung;
	        AbhStundenFörderbereich = Item.AbhStundenFörderbereich;
	        AbhStundenGesamt = Item.AbhStundenGesamt;
	        AbhStundenLageVerteilung = Item.AbhStundenLageVerteilung;
	        AghBerufsbezeichnung = Item.AghBerufsbezeichnung;
	        AghBetragMAE = Item.AghBetragMAE;
	        AghDkz = Item.AghDkz;
	        // The view model gets a ZeitraumType newly constructed from the entity's value, not
	        // the entity's own object. Editing the range here therefore does not touch the entity
	        // until WriteValues runs.
	        AghDkzZeitraum = new ZeitraumType(Item.AghDkzZeitraum);
	        AghEinsatzstelle = Item.AghEinsatzstelle;
	        // Unlike the ZeitraumType fields, the address is assigned as is, with no new object
	        // built.
	        AghEsAdresse = Item.AghEsAdresse;
	        AghEsBezeichnung = Item.AghEsBezeichnung;
	        AghFahrkosten = Item.AghFahrkosten;
	        AghMkp = Item.AghMkp;
	        AghWochenstunden = Item.AghWochenstunden;
	        AghZeitverteilung = Item.AghZeitverteilung;
	        Arbeitserlaubnis = Item.Arbeitserlaubnis;
	        ArbeitserlaubnisGültigkeit = new ZeitraumType(Item.ArbeitserlaubnisGültigkeit);
	        BaeBvBabsolviert = Item.BaeBvBabsolviert;
	        BaeBvBDauer = Item.BaeBvBDauer;
	        DtzAnmeldedatum = Item.DtzAnmeldedatum;
	        DtzBogennummer = Item.DtzBogennummer;
	        DtzStatus = Item.DtzStatus;
	        DtzTestdatum = Item.DtzTestdatum;
	        DtzTransaktionsId = Item.DtzTransaktionsId;
	        Eigenschaften = Item.Eigenschaften;
	        // TeilnahmeverlaufID is the only non-nullable field in the list and is copied like the
	        // others.
	        TeilnahmeverlaufID = Item.TeilnahmeverlaufID;
        }

        /// <summary>
        /// Each WriteValue call gets three things: the view-model value, the entity's current
        /// value, and a setter lambda typed to the entity property. The lambda is the only way this
        /// method changes the entity. Its parameter type must match both the property type and the
        /// entity field, or the call will not compile.
        /// </summary>
        public override void WriteValues(TeilnehmerMaßnahmedaten Item)
        {
            WriteValue(AbhBemerkungen, Item.AbhBemerkungen, (string v) => Item.AbhBemerkungen = v);
            WriteValue(AbhBerufspraktischeInhalte, Item.AbhBerufspraktischeInhalte, (bool? v) => Item.AbhBerufspraktischeInhalte = v);
            WriteValue(AbhSollstunden, Item.AbhSollstunden, (double? v) => Item.AbhSollstunden = v);
            WriteValue(AbhSozPädBetreuung, Item.AbhSozPädBetreuung, (bool? v) => Item.AbhSozPädBetreuung = v);
            WriteValue(AbhStundenFörderbereich, Item.AbhStundenFörderbereich, (string v) => Item.AbhStundenFörderbereich = v);
            WriteValue(AbhStundenGesamt, Item.AbhStundenGesamt, (string v) => Item.AbhStundenGesamt = v);
            WriteValue(AbhStundenLageVerteilung, Item.AbhStundenLageVerteilung, (string v) => Item.AbhStundenLageVerteilung = v);
            WriteValue(AghBerufsbezeichnung, Item.AghBerufsbezeichnung, (string v) => Item.AghBerufsbezeichnung = v);
            WriteValue(AghBetragMAE, Item.AghBetragMAE, (decimal? v) => Item.AghBetragMAE = v);
            WriteValue(AghDkz, Item.AghDkz, (string v) => Item.AghDkz = v);
            // The setter again wraps the incoming value in a new ZeitraumType, so the entity and
            // the view model never end up sharing one range object.
            WriteValue(AghDkzZeitraum, Item.AghDkzZeitraum, (ZeitraumType v) => Item.AghDkzZeitraum = new ZeitraumType(v));
            WriteValue(AghEinsatzstelle, Item.AghEinsatzstelle, (int? v) => Item.AghEinsatzstelle = v);
            // The address lambda stores the view model's AdressenType object on the entity without
            // building a new one.
            WriteValue(AghEsAdresse, Item.AghEsAdresse, (AdressenType v) => Item.AghEsAdresse = v);
            WriteValue(AghEsBezeichnung, Item.AghEsBezeichnung, (string v) => Item.AghEsBezeichnung = v);
            WriteValue(AghFahrkosten, Item.AghFahrkosten, (decimal? v) => Item.AghFahrkosten = v);
            WriteValue(AghMkp, Item.AghMkp, (decimal? v) => Item.AghMkp = v);
            WriteValue(AghWochenstunden, Item.AghWochenstunden, (double? v) => Item.AghWochenstunden = v);
            WriteValue(AghZeitverteilung, Item.AghZeitverteilung, (int? v) => Item.AghZeitverteilung = v);
            WriteValue(Arbeitserlaubnis, Item.Arbeitserlaubnis, (bool? v) => Item.Arbeitserlaubnis = v);
            WriteValue(ArbeitserlaubnisGültigkeit, Item.ArbeitserlaubnisGültigkeit, (ZeitraumType v) => Item.ArbeitserlaubnisGültigkeit = new ZeitraumType(v));
            WriteValue(BaeBvBabsolviert, Item.BaeBvBabsolviert, (bool? v) => Item.BaeBvBabsolviert = v);
            WriteValue(BaeBvBDauer, Item.BaeBvBDauer, (int? v) => Item.BaeBvBDauer = v);
            WriteValue(DtzAnmeldedatum, Item.DtzAnmeldedatum, (DateTime? v) => Item.DtzAnmeldedatum = v);
            WriteValue(DtzBogennummer, Item.DtzBogennummer, (string v) => Item.DtzBogennummer = v);
            WriteValue(DtzStatus, Item.DtzStatus, (int? v) => Item.DtzStatus = v);
            WriteValue(DtzTestdatum, Item.DtzTestdatum, (DateTime? v) => Item.DtzTestdatum = v);
            WriteValue(DtzTransaktionsId, Item.DtzTransaktionsId, (int? v) => Item.DtzTransaktionsId = v);
            WriteValue(Eigenschaften, Item.Eigenschaften, (string v) => Item.Eigenschaften = v);
            // The ID is written with a non-nullable int lambda, matching the int property below.
            WriteValue(TeilnahmeverlaufID, Item.TeilnahmeverlaufID, (int v) => Item.TeilnahmeverlaufID = v);
        }

        /// <summary>
        /// Returns a constant false for every instance.
        /// </summary>
        public override bool SupportsTechDaten => false;

	    /// <summary>
	    /// Each property below keeps no field of its own. GetValue&lt;T&gt;() and SetValue(value)
	    /// store it in the base class under the property's name, and the generic type argument must
	    /// equal the property type for the read to match what was stored.
	    /// </summary>
	    public string AbhBemerkungen
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

	    public bool? AbhBerufspraktischeInhalte
        {
            get => GetValue<bool?>();
            set => SetValue(value);
        }

	    public double? AbhSollstunden
        {
            get => GetValue<double?>();
            set => SetValue(value);
        }

	    public bool? AbhSozPädBetreuung
        {
            get => GetValue<bool?>();
            set => SetValue(value);
        }

	    public string AbhStundenFörderbereich
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

	    public string AbhStundenGesamt
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

	    public string AbhStundenLageVerteilung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

	    public string AghBerufsbezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

	    public decimal? AghBetragMAE
        {
            get => GetValue<decimal?>();
            set => SetValue(value);
        }

	    public string AghDkz
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

	    /// <summary>
	    /// Holds the range object that ReadValues built from the entity. WriteValues wraps it again
	    /// before storing it on the entity.
	    /// </summary>
	    public ZeitraumType AghDkzZeitraum
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value);
        }

	    public int? AghEinsatzstelle
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

	    /// <summary>
	    /// Holds the same AdressenType reference that ReadValues took from the entity.
	    /// </summary>
	    public AdressenType AghEsAdresse
        {
            get => GetValue<AdressenType>();
            set => SetValue(value);
        }

	    public string AghEsBezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

	    public decimal? AghFahrkosten
        {
            get => GetValue<decimal?>();
            set => SetValue(value);
        }

	    public decimal? AghMkp
        {
            get => GetValue<decimal?>();
            set => SetValue(value);
        }

	    public double? AghWochenstunden
        {
            get => GetValue<double?>();
            set => SetValue(value);
        }

	    public int? AghZeitverteilung
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

	    public bool? Arbeitserlaubnis
        {
            get => GetValue<bool?>();
            set => SetValue(value);
        }

	    /// <summary>
	    /// Filled and written back the same way as AghDkzZeitraum, through a newly constructed
	    /// ZeitraumType in each direction.
	    /// </summary>
	    public ZeitraumType ArbeitserlaubnisGültigkeit
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value);
        }

	    public bool? BaeBvBabsolviert
        {
            get => GetValue<bool?>();
            set => SetValue(value);
        }

	    public int? BaeBvBDauer
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

	    /// <summary>
	    /// A nullable DateTime, so an entity with no registration date reads back as null rather
	    /// than a default date.
	    /// </summary>
	    public DateTime? DtzAnmeldedatum
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

	    public string DtzBogennummer
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

	    public int? DtzStatus
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

	    public DateTime? DtzTestdatum
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

	    public int? DtzTransaktionsId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

	    public string Eigenschaften
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

	    /// <summary>
	    /// Non-nullable, unlike every other property in this class. GetValue&lt;int&gt;() is read
	    /// with int, so the stored value must be an int, not an int?.
	    /// </summary>
	    public int TeilnahmeverlaufID
        {
            get => GetValue<int>();
            set => SetValue(value);
        }
    }
}
