/*
 * Maps one column of a participant import to the record and field it fills. Zielart, backed by
 * _Zielart, picks the kind of target. Ziel, FilterFeldID or CustomPageId then names the field
 * within that target, and ZielNr numbers repeated targets such as a second school. GetObject turns
 * that choice into the entity a value is written to: it loads or creates the participant, or it
 * creates child rows under the participant given as parent. ZielInt converts between the typed
 * Ziel and a plain value for binding, and Ziele supplies the matching choice list. The ZielInt
 * setter casts by the current _Zielart, so the kind has to be set before the field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure;
using Priletra.life.data.EntityClasses;
using Priletra.life.Import;
using Priletra.life.data;
using Priletra.life.Import.Writer;
using Priletra.life.Identity;
using Priletra.life.cs;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Tools;
using Priletra.life.Enumerations;

namespace Priletra.life.Import
{
    public partial class TeilnehmerFeldObject : FeldObject, ISupportsCustomPageImport, ISupportsMerkmalImport
    {
        /// <summary>
        /// Raw kind number shared by ZielArtInt and Zielart. Zielart reads any value of 500 or more
        /// as Merkmal, while ZielInt and Ziele switch on this raw value directly.
        /// </summary>
        protected int _Zielart;

        /// <summary>
        /// Returns the entity that this column's value goes into. Child kinds cast ParentEntity to
        /// Teilnehmer and create the Schuldaten or Berufsdaten container on first use, so several
        /// child rows of one participant share it. Each call builds a new child row whose label
        /// carries ZielNr, so ZielNr 2 with Schule gives "Schule 2". Adresse, Staats, Bank and
        /// Merkmal only need a PersonenBase parent.
        /// </summary>
        internal override CommonEntityBase GetObject(QlDataContext db, CommonEntityBase ParentEntity, int? Id = null)
        {
            switch(Zielart)
            {
                case FeldZielArt.Teilnehmer:
                {
                    // Without an Id a fresh participant is built for the current client, with
                    // empty Infos and Zusatzinfos already attached.
                    if (!Id.HasValue)
                        return new Teilnehmer() { MandantenID = IdentityManager.ClientId, Infos=new PersonenInfos(), Zusatzinfos=new TeilnehmerInfos() };

                    // The Includes load the child containers, so the Schule and Beruf cases below
                    // find an existing Schuldaten or Berufsdaten rather than attaching a new one.
                    // The filter returns null for a deleted record, for another client's record or
                    // for an unknown Id.
                    var teil = db.Teilnehmer.Include(t => t.Schuldaten)
                        .Include(t => t.Berufsdaten)
                        .Include(t => t.Infos)
                        .Include(t => t.Zusatzinfos)
                        .Where(t => t.TechDaten.Geloescht == false && t.MandantenID == IdentityManager.ClientId && t.ID == Id.Value)
                        .FirstOrDefault();

                    var BanrTemp = Priletra.life.Enumerations.Listings.ReferenzNrArten.Where(k => k.EnumID == (int)Raldero.Types.Enums.RefNrArten.IndividuelleSynchronisationsnummer).Select(k => k.ID).FirstOrDefault();

                    //bestehende ImportKeyId überprüfen (automatische Zuordnung)
                    var ImportkeyId = db.Referenznummern.Where(r => r.PersonID.HasValue && r.PersonID == Id && r.ArtID == BanrTemp && r.TechDaten.Geloescht == false).FirstOrDefault();
                
         
                    return teil;
                }
                case FeldZielArt.Schule:
                    // A direct cast, so a parent that is not a Teilnehmer throws
                    // InvalidCastException here.
                    Teilnehmer tnschule = (Teilnehmer)ParentEntity;

                    if (tnschule.Schuldaten == null)
                        tnschule.Schuldaten = new Schuldaten();
                    return new SchuldatenAllgemein() { Schuldaten = (ParentEntity as Teilnehmer).Schuldaten, Bezeichnung = $"Schule {ZielNr}" };
                case FeldZielArt.BSchule:
                    Teilnehmer tnbschule = (Teilnehmer)ParentEntity;

                    if (tnbschule.Schuldaten == null)
                        tnbschule.Schuldaten = new Schuldaten();
                    return new SchuldatenBeruflich() { Schuldaten = (ParentEntity as Teilnehmer).Schuldaten, Bezeichnung = $"Berufsschule {ZielNr}" };
                case FeldZielArt.Uni:
                    Teilnehmer tntni = (Teilnehmer)ParentEntity;

                    if (tntni.Schuldaten == null)
                        tntni.Schuldaten = new Schuldaten();
                    return new SchuldatenAkademisch() { Schuldaten = (ParentEntity as Teilnehmer).Schuldaten, Bezeichnung = $"Hochschule {ZielNr}" };
                case FeldZielArt.Qualifikation:
                    Teilnehmer tnqu = (Teilnehmer)ParentEntity;

                    if (tnqu.Berufsdaten == null)
                        tnqu.Berufsdaten = new Berufsdaten();
                    return new BerufsdatenQualifikationen() { Berufsdaten = (ParentEntity as Teilnehmer).Berufsdaten, Bezeichnung = $"Qualifikation {ZielNr}" };
                // Unlike the other child kinds, this one puts its placeholder in Ausbildungsberuf
                // instead of Bezeichnung, and Tätigkeit below uses its own field the same way.
                case FeldZielArt.Ausbildung:
                    Teilnehmer tna = (Teilnehmer)ParentEntity;

                    if (tna.Berufsdaten == null)
                        tna.Berufsdaten = new Berufsdaten();
                    return new BerufsdatenAusbildungen() { Berufsdaten = (ParentEntity as Teilnehmer).Berufsdaten, Ausbildungsberuf = $"Ausbildung {ZielNr}" };
                case FeldZielArt.Tätigkeit:
                    Teilnehmer tntat = (Teilnehmer)ParentEntity;

                    if (tntat.Berufsdaten == null)
                        tntat.Berufsdaten = new Berufsdaten();
                    return new BerufsdatenWerdegang() { Berufsdaten = (ParentEntity as Teilnehmer).Berufsdaten, Tätigkeit = $"Tätigkeit {ZielNr}" };
                case FeldZielArt.Praktika:
                    Teilnehmer tnprak = (Teilnehmer)ParentEntity;

                    if (tnprak.Berufsdaten == null)
                        tnprak.Berufsdaten = new Berufsdaten();
                    return new BerufsdatenPraktika() { Berufsdaten = (ParentEntity as Teilnehmer).Berufsdaten, Bezeichnung = $"Berufspraktikum {ZielNr}" };
                case FeldZielArt.Adresse:
                    // Only a new person (ID 0 or less) with ZielNr 1 gets an address marked as
                    // main and correspondence address. A person with ID 42, or any ZielNr 2, gets
                    // "Import Adresse n" with no flags.
                    if (((PersonenBase)ParentEntity).ID <= 0 && ZielNr == 1)
                        return new PersonenAdressen() { Person = (PersonenBase)ParentEntity, Anzeigename = "Hauptanschrift", IstHauptanschrift = true, IstKorrespondenzanschrift = true };
                    return new PersonenAdressen() { Person = (PersonenBase)ParentEntity, Anzeigename = $"Import Adresse {ZielNr}" };
                case FeldZielArt.Staats:
                    // Nationality rows carry no label; NeedsZiel is false for this kind.
                    return new Staatsangehörigkeiten() { Person = (PersonenBase)ParentEntity };
                case FeldZielArt.Bank:
                    return new Bankverbindungen() { Person = (PersonenBase)ParentEntity, Bezeichnung = $"Bankverbindung {ZielNr}" };
                // An existing row for the same FilterFeldID is reused, so importing the
                // characteristic again updates it instead of adding a second row. A new row takes
                // FilterFeldID, or 0 when that is null.
                case FeldZielArt.Merkmal:
                //merkmal exists physically
                Priletra.life.data.EntityClasses.FilterfelderTn merkmal = ((PersonenBase)ParentEntity).FilterfelderTn.FirstOrDefault(f => f.FilterfeldID == FilterFeldID);
                if (merkmal == null)
                {
                    merkmal = new Priletra.life.data.EntityClasses.FilterfelderTn();
                    merkmal.Person = (PersonenBase)ParentEntity;
                    merkmal.FilterfeldID = FilterFeldID.GetValueOrDefault();
                }
                return merkmal;
                // Custom page fields are written onto the person itself, so the parent is returned
                // unchanged.
                case FeldZielArt.Seite:
                    return (PersonenBase)ParentEntity;
                // Ignorieren and any kind not listed produce no target object.
                default:
                    return null;
            } 
        }

        public override bool CanConnect
        {
            // True only for the participant record itself, or for a custom page that is a table.
            get { return Zielart == FeldZielArt.Teilnehmer || (Zielart == FeldZielArt.Seite && CustomPageIsTable); }
        }

        public override bool IsIgnored
        {
            get { return Zielart == FeldZielArt.Ignorieren; }
        }

        public override bool NeedsZiel
        {
            // Nationality has no sub-field to pick; the ZielInt setter clears Ziel for it.
            get { return Zielart != FeldZielArt.Staats; }
        }

        /// <summary>
        /// Returns a plain value for the chosen field. For the enum-based kinds this is Ziel cast
        /// to its kind's enum and then to int, and it is null when Ziel is null. Merkmal returns
        /// FilterFeldID, which may be null, and Seite returns the CustomPageId string. Any other
        /// kind returns 0.
        /// </summary>
        public override object ZielInt 
        {
            get 
            {
                var zielart = (FeldZielArt)_Zielart;

                return Ziel == null ? null :
                    (object)
                        (zielart == FeldZielArt.Teilnehmer ? (int)(FeldZielTeilnehmer)Ziel :
                        (zielart == FeldZielArt.Schule ? (int)(FeldZielSchule)Ziel :
                        (zielart == FeldZielArt.BSchule ? (int)(FeldZielBSchule)Ziel :
                        (zielart == FeldZielArt.Uni ? (int)(FeldZielUni)Ziel :
                        (zielart == FeldZielArt.Bank ? (int)(FeldZielBankverbindung)Ziel :
                        (zielart == FeldZielArt.Qualifikation ? (int)(FeldZielQualifikation)Ziel :
                        (zielart == FeldZielArt.Ausbildung ? (int)(FeldZielAusbildung)Ziel :
                        (zielart == FeldZielArt.Tätigkeit ? (int)(FeldZielTätigkeit)Ziel :
                        (zielart == FeldZielArt.Praktika ? (int)(FeldZielPraktika)Ziel : 
                        (zielart == FeldZielArt.Adresse ? (int)(FeldZielAdresse)Ziel : 
                        (zielart == FeldZielArt.Merkmal ? FilterFeldID :
                        (zielart == FeldZielArt.Seite ? CustomPageId : (object)0))))))))))));
            }
            // A null value is ignored and keeps the previous field. Any other value is cast by the
            // current _Zielart, so after a change of kind the new kind must be set first.
            set
            {
                if (value == null)
                    return;

                var zielart = (FeldZielArt)_Zielart;

                if (zielart == FeldZielArt.Teilnehmer)
                    Ziel = (FeldZielTeilnehmer)value;
                else if (zielart == FeldZielArt.Schule)
                    Ziel = (FeldZielSchule)value;
                else if (zielart == FeldZielArt.BSchule)
                    Ziel = (FeldZielBSchule)value;
                else if (zielart == FeldZielArt.Uni)
                    Ziel = (FeldZielUni)value;
                else if (zielart == FeldZielArt.Bank)
                    Ziel = (FeldZielBankverbindung)value;
                else if (zielart == FeldZielArt.Qualifikation)
                    Ziel = (FeldZielQualifikation)value;
                else if (zielart == FeldZielArt.Ausbildung)
                    Ziel = (FeldZielAusbildung)value;
                else if (zielart == FeldZielArt.Tätigkeit)
                    Ziel = (FeldZielTätigkeit)value;
                else if (zielart == FeldZielArt.Praktika)
                    Ziel = (FeldZielPraktika)value;
                else if (zielart == FeldZielArt.Adresse)
                    Ziel = (FeldZielAdresse)value;
                else if (zielart == FeldZielArt.Staats)
                    Ziel = null;
                else if (zielart == FeldZielArt.Merkmal)
                {
                    // The id is taken only when it belongs to a participant filter field.
                    // Otherwise the previous FilterFeldID stays, but Ziel is still set to the
                    // Merkmal marker.
                    if (Enumerations.Listings.Filterfelder.Where(f => f.IstTeilnehmerfilter && f.ID == (int)value).Any())
                        this.FilterFeldID = (int)value;
                    this.Ziel = FeldZielArt.Merkmal;
                }
                else if (zielart == FeldZielArt.Seite)
                {
                    // Ziel holds the kind itself as a marker here; the value must be a string page
                    // id, or the cast throws.
                    this.Ziel = FeldZielArt.Seite;
                    this.CustomPageId = (string)value;
                }
                else
                {
                    // An unrecognised kind resets the column to ignored with number 1.
                    Ziel = null;
                    Zielart = FeldZielArt.Ignorieren;
                    ZielNr = 1;
                }
            }
        }

        public override bool ZielNrVisible
        {
            // Numbers are offered only for repeatable targets. Ignored, connectable,
            // characteristic and page columns hide them.
            get { return !IsIgnored && !CanConnect && Zielart != FeldZielArt.Merkmal && Zielart != FeldZielArt.Seite; }
        }

        public override int ZielNr
        {
            get
            {
                // For a characteristic the number is the FilterFeldID, so two columns mapped to
                // different characteristics count as different targets; with no FilterFeldID it
                // is 0.
                if (Zielart == FeldZielArt.Merkmal)
                    return (int?)ZielInt ?? 0;
    
                // Ignored and connectable columns always report 1, whatever _ZielNr holds, since
                // they refer to the one main record.
                if (IsIgnored || CanConnect)
                    return 1;

                return _ZielNr;
            }
            set
            {
                _ZielNr = value;
                // Notifies bound views that the number changed.
                Changed("ZielNr");
            }
        }

        /// <summary>
        /// Raw access to the kind number with the same notifications as the Zielart setter. Values
        /// of 500 or more are stored as given.
        /// </summary>
        public override int ZielArtInt
        {
            get { return _Zielart; }
            set
            {
                _Zielart = value;

                // The table-bound properties depend on the kind, so they are refreshed together,
                // followed by key mapping visibility and the parent's Zugeordnet state.
                RaisePropertiesChanged(TableBoundProperties);

                Changed("KeyMappingVisibility"); 
                ImportObject?.Changed("Zugeordnet");
            }
        }

        public override string ZielArtString
        {
            get 
            {
                // For custom pages the internal page name is looked up in the shared page cache by
                // CustomPageId.
                if (!TargetIsCustomPage)
                    return Zielart.ToString();
                else
                    return FeldObject.CustomPagesCache[CustomPageId].PageInternalName;
            }
        }

        public override string ZielString
        {
            get
            {
                // Shows the field name of the characteristic, falling back to Bezeichnung. The
                // result is null when FilterFeldID matches no listed field.
                if (Zielart == FeldZielArt.Merkmal)
                    return Priletra.life.Enumerations.Listings.Filterfelder.Where(f => f.ID == FilterFeldID).Select(f => f.Feldname??f.Bezeichnung).FirstOrDefault();
                else if (Zielart == FeldZielArt.Seite)
                    return ((ToolBase)CustomTool).InternalFieldName;

                // Assumes Ziel is set; kinds such as Staats leave it null.
                return Ziel.ToString();
            }
        }

        public FeldZielArt Zielart
        {
            get
            {
                // Any raw value of 500 or more reads as a characteristic, so 512 gives Merkmal.
                // Lower values are cast straight to the enum.
                if (_Zielart >= 500)
                    return FeldZielArt.Merkmal;

                return (FeldZielArt)_Zielart;
            }
            set 
            {
                // Stores the enum number as the raw kind and raises the same notifications as
                // ZielArtInt.
                _Zielart = (int)value;

                RaisePropertiesChanged(TableBoundProperties);

                Changed("KeyMappingVisibility");
                ImportObject?.Changed("Zugeordnet");
            }
        }

        public override System.Collections.IEnumerable Ziele
        {
            get
            {
                switch (_Zielart)
                {
                    case (int)FeldZielArt.Teilnehmer:
                        // Each enum-based kind offers its own enum's description list, sorted by
                        // Item1.
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielTeilnehmer>().OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.Schule:
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielSchule>().OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.BSchule:
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielBSchule>().OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.Uni:
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielUni>().OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.Bank:
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielBankverbindung>().OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.Qualifikation:
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielQualifikation>().OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.Ausbildung:
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielAusbildung>().OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.Tätigkeit:
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielTätigkeit>().OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.Praktika:
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielPraktika>().OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.Adresse:
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielAdresse>().OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.Merkmal:
                        // Characteristic choices are participant filter fields as (name, id)
                        // pairs. The name falls back to Bezeichnung, and the list is sorted by
                        // name.
                        return Priletra.life.Enumerations.Listings.Filterfelder.Where(f => f.IstTeilnehmerfilter).Select(f => new Raldero.Infrastructure.WritableTuple<string, int>() { Item1 = f.Feldname ?? f.Bezeichnung, Item2 = f.ID }).OrderBy(x => x.Item1).ToArray();
                    case (int)FeldZielArt.Seite:
                        // Custom page choices are the public pages for the participant data
                        // category.
                        return PageManager.Instance.GetPublicPages(true, DataCategories.Teilnehmer);
                }
                // Ignorieren, Staats and raw values of 500 or more have no choice list.
                return null;
            }
        }
    }
}
