/*
 * Wraps a Praktika entity as an editable view model. ReadValues lets the base class read first,
 * then copies the entity's columns into properties. WriteValues does the same in reverse and
 * assigns a column only when its value differs. ReadValues sets only the ids of the company and
 * the contact person. Their view models come separately through ApplyBetrieb and
 * ApplyBetriebAnsprechpartner from contact entities. For the IZuordnungableItem assignment
 * members, the activity shows its Bezeichnung as title and its Ziel as details.
 */
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Options;
using Raldero.Components.UI;
using Ql.Controls;
using Priletra.life.Components.Content.UI;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Models;
using Priletra.life.Core.WpfComponents;
using System;
using System.Windows;
using Priletra.life.Infrastructure.Doku;
using Priletra.life.Infrastructure.UI;
using Priletra.life.Interfaces;
using Raldero.Types;
using Priletra.connect.core;
using Raldero.Types.Enums;
using Priletra.life.Managers;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Kennzeichnen.ViewModels;
using Priletra.life.Content.ViewModels;
using Priletra.life.Managers.Cases;
using Raldero.Enums;
using Priletra.life.Content.SdKontakt.Models.Printing;
using Priletra.life.Content.SdKontakt.Interfaces;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.Managers.Materialien;
using Priletra.life.Aw;


namespace Priletra.life.Content.Doku.Praktika.ViewModels;

public class TätigkeitViewModel : EntryBaseDataItemViewModel<data.EntityClasses.Praktika>, IZuordnungableItem
  , ISupportsTeilnahmeverlaufId
    , Priletra.life.Content.Doku.Interfaces.ISupportsAwSync
{
    public override bool SupportsTechDaten { get; } = true;

	public TätigkeitViewModel(data.EntityClasses.Praktika dbItem, EntryCategories[] categories, bool isReadOnly = false, bool isVorgängerTn = false) : base(dbItem, categories, isReadOnly, isVorgängerTn)
	{
    }

    public override DokuDataType DataType => DokuDataType.Praktika;

    public int TeilnahmeverlaufId
    { 
        get => GetValue<int>(); 
        set => SetValue(value); 
    } 

    public ZeitraumTypeViewModel Zeitraum
    { 
        get => GetValue<ZeitraumTypeViewModel>(); 
        set => SetValue(value); 
    } 

    public TätigkeitStatus Status
    { 
        get => GetValue<TätigkeitStatus>(); 
        set => SetValue(value); 
    } 

    public int? BerufsfeldId
    { 
        get => GetValue<int?>(); 
        set => SetValue(value); 
    } 

    public BerufsfeldViewModel Berufsfeld
    { 
        get => GetValue<BerufsfeldViewModel>(); 
        set => SetValue(value); 
    } 

    public string Arbeitszeit
    { 
        get => GetValue<string>(); 
        set => SetValue(value); 
    } 

    // the participant's name and period, which the overview of several participants shows
    public string TeilnehmerAnzeigename
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string TeilnehmerZeitraum
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Bezeichnung
    { 
        get => GetValue<string>(); 
        set => SetValue(value); 
    } 

    public string Bemerkungen
    { 
        get => GetValue<string>(); 
        set => SetValue(value); 
    } 

    public string Anbieter
    { 
        get => GetValue<string>(); 
        set => SetValue(value); 
    } 

    public int? BetriebId
    { 
        get => GetValue<int?>(); 
        set => SetValue(value); 
    } 

    public CompanyViewModel Betrieb
    { 
        get => GetValue<CompanyViewModel>(); 
        set => SetValue(value); 
    } 

    public int? BetriebAnsprechpartnerId
    { 
        get => GetValue<int?>(); 
        set => SetValue(value); 
    } 

    public PersonViewModelBase<KontakteAnsprechpartner> BetriebAnsprechpartner
    { 
        get => GetValue<PersonViewModelBase<KontakteAnsprechpartner>>(); 
        set => SetValue(value); 
    } 

    public string Beurteilung
    { 
        get => GetValue<string>(); 
        set => SetValue(value); 
    } 

    public PraktikaArtEnum Art
    { 
        get => GetValue<PraktikaArtEnum>(); 
        set => SetValue(value); 
    } 

    public double? Betrag
    { 
        get => GetValue<double?>(); 
        set => SetValue(value); 
    } 

    public TätigkeitBetragEinheit? BetragEinheit
    { 
        get => GetValue<TätigkeitBetragEinheit?>(); 
        set => SetValue(value); 
    } 

    public double? BetragMaE
    { 
        get => GetValue<double?>(); 
        set => SetValue(value); 
    } 

    public double? BetragFaktor
    { 
        get => GetValue<double?>(); 
        set => SetValue(value); 
    } 

    public string Inhalte
    { 
        get => GetValue<string>(); 
        set => SetValue(value); 
    } 

    public string Ziel
    { 
        get => GetValue<string>(); 
        set => SetValue(value); 
    } 

    public string TnDisplayText
    { 
        get => GetValue<string>(); 
        set => SetValue(value); 
    } 

    public string AuftragDisplayText
    { 
        get => GetValue<string>(); 
        set => SetValue(value); 
    } 

    public string AuftragTypDisplayText
    { 
        get => GetValue<string>(); 
        set => SetValue(value); 
    } 

    /// <summary>
    /// Prefers the contact person's communication data. If BetriebAnsprechpartner has a Ka, its
    /// Kommunikation is returned even when that is null, with no fallback to the company. Only
    /// without such a Ka does it return the company's, and it returns null when neither company nor
    /// contact is set.
    /// </summary>
    public KommunikationTypeViewModel BetriebKommunikation
    {
        get
        {
            if (this.BetriebAnsprechpartner?.Ka is not null)
            {
                return this.BetriebAnsprechpartner.Ka.Kommunikation;
            }
            
            return this.Betrieb?.Ka?.Kommunikation;
        }
    }

    /// <summary>
    /// A null contact is ignored and the previous Betrieb stays. BetriebId is not updated here and
    /// keeps whatever value ReadValues or a caller gave it.
    /// </summary>
    internal void ApplyBetrieb(Kontakte item)
    {
        if (item == null)
        {
            return;
        }

        this.Betrieb = new CompanyViewModel(item);
    }

    /// <summary>
    /// Follows the same pattern as ApplyBetrieb: null leaves the old contact person in place, and
    /// BetriebAnsprechpartnerId is not changed.
    /// </summary>
    internal void ApplyBetriebAnsprechpartner(KontakteAnsprechpartner item)
    {
        if (item == null)
        {
            return;
        }

        this.BetriebAnsprechpartner = new (item);
    }

    /// <summary>
    /// Betrieb, BetriebAnsprechpartner, Berufsfeld and the display texts are not filled here; only
    /// the related ids are read from the entity.
    /// </summary>
    public override void ReadValues(data.EntityClasses.Praktika item)
    {
        base.ReadValues(item);

        this.TeilnahmeverlaufId = item.TeilnahmeverlaufID;
        this.BerufsfeldId = item.Berufsfeld;
        // Builds a new ZeitraumTypeViewModel from the entity's Zeitraum, with null as the second
        // argument, and replaces any earlier instance on every read.
        this.Zeitraum = new(item.Zeitraum, null);
        // If the entity's Status is null, the ?? turns it into the enum's default value, 0,
        // instead of leaving the property unset.
        this.Status = (TätigkeitStatus?)(item.Status) ?? default;
        this.Bezeichnung = item.Bezeichnung;
        this.Bemerkungen = item.Bemerkungen;
        this.Anbieter = item.Anbieter;
        this.BetriebId = item.BetriebID;
        this.BetriebAnsprechpartnerId = item.BetriebAnsprechpartnerID;
        this.Beurteilung = item.Beurteilung;
        this.Arbeitszeit = item.Arbeitszeit;
        // Art is cast directly, without the null handling that Status gets above.
        this.Art = (PraktikaArtEnum)item.Art;
        this.Betrag = item.Betrag;
        this.BetragEinheit = (TätigkeitBetragEinheit?)(item.BetragEinheit);
        this.BetragMaE = item.BetragMaE;
        this.BetragFaktor = item.BetragFaktor;
        this.Inhalte = item.Inhalte;
        this.Ziel = item.Ziel;
    }

    /// <summary>
    /// Base values are written first; after that, each field is assigned only when it differs from
    /// the entity, so equal fields are never reassigned.
    /// </summary>
    public override void WriteValues(data.EntityClasses.Praktika item)
    {
        base.WriteValues(item);

        if (!object.Equals(this.TeilnahmeverlaufId, item.TeilnahmeverlaufID))
        {
            item.TeilnahmeverlaufID = this.TeilnahmeverlaufId;
        }

        if (!object.Equals(this.BerufsfeldId, item.Berufsfeld))
        {
            item.Berufsfeld = this.BerufsfeldId;
        }

        // Zeitraum is written back unconditionally and must not be null here; ReadValues always
        // assigns it.
        this.Zeitraum.WriteValues(item.Zeitraum);

        // Compares the boxed integer of the enum with the entity value. If the entity's Status is
        // null and Status is 0, the two differ, so 0 is written and the null is replaced on save.
        if (!object.Equals((int)this.Status, item.Status))
        {
            item.Status = (int)this.Status;
        }

        // Name follows Bezeichnung only when Bezeichnung changes, so an entity whose Name already
        // differs keeps it until the Bezeichnung is edited.
        if (!object.Equals(this.Bezeichnung, item.Bezeichnung))
        {
            item.Bezeichnung = this.Bezeichnung;
            item.Name = Bezeichnung;
        }

        if (!object.Equals(this.Bemerkungen, item.Bemerkungen))
        {
            item.Bemerkungen = this.Bemerkungen;
        }

        if (!object.Equals(this.Anbieter, item.Anbieter))
        {
            item.Anbieter = this.Anbieter;
        }

        if (!object.Equals(this.BetriebId, item.BetriebID))
        {
            item.BetriebID = this.BetriebId;
        }

        if (!object.Equals(this.BetriebAnsprechpartnerId, item.BetriebAnsprechpartnerID))
        {
            item.BetriebAnsprechpartnerID = this.BetriebAnsprechpartnerId;
        }

        if (!object.Equals(this.Beurteilung, item.Beurteilung))
        {
            item.Beurteilung = this.Beurteilung;
        }

        if (!object.Equals(this.Arbeitszeit, item.Arbeitszeit))
        {
            item.Arbeitszeit = this.Arbeitszeit;
        }

        if (!object.Equals((int)this.Art, item.Art))
        {
            item.Art = (int)this.Art;
        }

        if (!object.Equals(this.Betrag, item.Betrag))
        {
            item.Betrag = this.Betrag;
        }

        // The unit is compared as int?, so clearing BetragEinheit to null writes null back to the
        // entity.
        if (!object.Equals((int?)this.BetragEinheit, item.BetragEinheit))
        {
            item.BetragEinheit = (int?)this.BetragEinheit;
        }

        if (!object.Equals(this.BetragMaE, item.BetragMaE))
        {
            item.BetragMaE = this.BetragMaE;
        }

        if (!object.Equals(this.BetragFaktor, item.BetragFaktor))
        {
            item.BetragFaktor = this.BetragFaktor;
        }

        if (!object.Equals(this.Inhalte, item.Inhalte))
        {
            item.Inhalte = this.Inhalte;
        }

        if (!object.Equals(this.Ziel, item.Ziel))
        {
            item.Ziel = this.Ziel;
        }
    }
    #region IZuordnungableItem implementation

    /// <summary>
    /// These fixed values mark the item as a Praktikum activity in the Programmplanung
    /// documentation mode.
    /// </summary>
    public EntryType ItemType => EntryType.PraktikumTätigkeit;
    public DokuModus DokuMode => DokuModus.Programmplanung;

    public string DisplayText => this.Bezeichnung;
    public string DetailsText => this.Ziel;

    [ChangeTrackerExclude]
    public string ParentItemsDisplayText { get => GetValue<string>(); set => SetValue(value); }

    [ChangeTrackerExclude]
    public EntryLinkDataViewModel[] DisplayItems { get => GetValue<EntryLinkDataViewModel[]>(); set => SetValue(value); }

    /// <summary>
    /// Each pair holds an entry id and its EntryType. Of the four assignment properties, this is
    /// the only one without the ChangeTrackerExclude attribute.
    /// </summary>
    public ValueTuple<long, EntryType>[] EditedParents { get => GetValue<ValueTuple<long, EntryType>[]>(); set => SetValue(value); }

    [ChangeTrackerExclude]
    public ValueTuple<long, EntryType>[] PreselectedParents { get => GetValue<ValueTuple<long, EntryType>[]>(); set => SetValue(value); }

    public int? AuftragId { get; set; } // not used

    #endregion

    #region AW-Sync

    /// <summary>
    /// Die Herkunft des AW-Items
    /// </summary>
    public AwHerkunft AwHerkunft => AwHerkunft.Tätigkeit;

	
	#endregion
}
