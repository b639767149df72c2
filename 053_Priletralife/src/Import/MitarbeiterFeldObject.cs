/*
 * Describes how one column of a Mitarbeiter import is mapped. The mapping has a target kind
 * (Zielart, kept as a raw int in _Zielart), a target field within that kind (Ziel) and a sequence
 * number (ZielNr) for kinds that can occur several times. GetObject turns the mapping into an
 * entity: it either creates or loads the Mitarbeiter itself, or creates a child record such as a
 * school, qualification, address or bank entry attached to the parent. ZielInt and Ziele convert
 * between the kind-specific enums and plain ints, each picking its enum by switching on _Zielart.
 * Changing the kind through Zielart or ZielArtInt raises property-change notifications and marks
 * the owning import as changed.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;

namespace Priletra.life.Import
{
    public partial class MitarbeiterFeldObject : FeldObject
    {
        /// <summary>
        /// Raw kind code shared by Zielart and ZielArtInt. It starts at 0. Values from 500 up can
        /// be stored through ZielArtInt but are read back by Zielart as Ignorieren.
        /// </summary>
        protected int _Zielart = 0;

        /// <summary>
        /// Returns the entity this column writes into. Id matters only for the Mitarbeiter kind;
        /// every other kind builds a new child of ParentEntity. Kinds without a case, such as
        /// Ignorieren, get null.
        /// </summary>
        internal override CommonEntityBase GetObject(QlDataContext db, CommonEntityBase ParentEntity, int? Id = null)
        {
            //Helfer um Using in der Lambda-Expression zu vermeiden
            var elm = new { Id };
            
            // Both casts give null when ParentEntity has another type. The school and job cases
            // read mitarbeiter.Schuldaten or Berufsdaten, so they need a Mitarbeiter parent;
            // Adresse reads person.ID, so it needs a PersonenBase parent.
            var mitarbeiter = ParentEntity as Mitarbeiter;
            var person = ParentEntity as PersonenBase;
            switch (Zielart)
            {
                case FeldZielArt.Mitarbeiter:
                    // With no Id the import creates a new, unsaved Mitarbeiter bound to the
                    // current client.
                    if (!elm.Id.HasValue) return new Mitarbeiter
                    {
                        MandantID = IdentityManager.ClientId
                    };
                    
                    // Schuldaten and Berufsdaten are loaded eagerly because the child cases below
                    // treat a null navigation as absent and attach a fresh container. The filter
                    // yields null for a missing, deleted or other-client record.
                    var mitarbeiter_ = db.Mitarbeiter
                        .Include(q => q.Schuldaten)
                        .Include(q => q.Berufsdaten)
                        .Include(q => q.Infos)
                        .FirstOrDefault(t => t.TechDaten.Geloescht == false && t.MandantID == IdentityManager.ClientId && t.ID == elm.Id);
                    var banr = Listings.ReferenzNrArten.Where(k=> k.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr).Select(k=>k.ID).FirstOrDefault();
                    var refs = db.Referenznummern.FirstOrDefault(r => r.PersonID == elm.Id == true && r.ArtID == banr && r.TechDaten.Geloescht == false);
                    return mitarbeiter_;

                case FeldZielArt.Schule:
                    // The container is created on first use, so every school, vocational-school
                    // and university row of one Mitarbeiter hangs off the same Schuldaten. The
                    // label carries ZielNr, for example ZielNr 2 gives "Schule 2", which keeps
                    // several rows of one kind apart.
                    if (mitarbeiter.Schuldaten == null) mitarbeiter.Schuldaten = new Schuldaten();
                    return new SchuldatenAllgemein
                    {
                        Schuldaten = mitarbeiter.Schuldaten,
                        Bezeichnung = $"Schule {ZielNr}"
                    };

                case FeldZielArt.BSchule:
                    if (mitarbeiter.Schuldaten == null) mitarbeiter.Schuldaten = new Schuldaten();
                    return new SchuldatenBeruflich
                    {
                        Schuldaten = mitarbeiter.Schuldaten,
                        Bezeichnung = $"Berufsschule {ZielNr}"
                    };

                case FeldZielArt.Uni:
                    if (mitarbeiter.Schuldaten == null) mitarbeiter.Schuldaten = new Schuldaten();
                    return new SchuldatenAkademisch
                    {
                        Schuldaten = mitarbeiter.Schuldaten,
                        Bezeichnung = $"Hochschule {ZielNr}"
                    };

                case FeldZielArt.Qualifikation:
                    // Same lazy container pattern as Schuldaten, shared by qualifications,
                    // trainings, activities and internships.
                    if (mitarbeiter.Berufsdaten == null) mitarbeiter.Berufsdaten = new Berufsdaten();
                    return new BerufsdatenQualifikationen
                    {
                        Berufsdaten = mitarbeiter.Berufsdaten,
                        Bezeichnung = $"Qualifikation {ZielNr}"
                    };

                case FeldZielArt.Ausbildung:
                    if (mitarbeiter.Berufsdaten == null) mitarbeiter.Berufsdaten = new Berufsdaten();
                    return new BerufsdatenAusbildungen
                    {
                        Berufsdaten = mitarbeiter.Berufsdaten,
                        Ausbildungsberuf = $"Ausbildung {ZielNr}"
                    };

                case FeldZielArt.Tätigkeit:
                    if (mitarbeiter.Berufsdaten == null) mitarbeiter.Berufsdaten = new Berufsdaten();
                    return new BerufsdatenWerdegang
                    {
                        Berufsdaten = mitarbeiter.Berufsdaten,
                        Tätigkeit = $"Tätigkeit {ZielNr}"
                    };
                case FeldZielArt.Praktika:
                    if (mitarbeiter.Berufsdaten == null) mitarbeiter.Berufsdaten = new Berufsdaten();
                    return new BerufsdatenPraktika
                    {
                        Berufsdaten = mitarbeiter.Berufsdaten,
                        Bezeichnung = $"Berufspraktikum {ZielNr}"
                    };
                case FeldZielArt.Adresse:
                    // Only the first address (ZielNr 1) of a person not yet stored (ID 0 or less)
                    // becomes main and correspondence address. For example, a new person with
                    // ZielNr 1 gets "Hauptanschrift"; ZielNr 2, or any address of a person with ID
                    // 42, gets "Import Adresse n".
                    if (person.ID > 0 || ZielNr != 1) return new PersonenAdressen
                    {
                        Person = person,
                        Anzeigename = $"Import Adresse {ZielNr}"
                    };
                    else return new PersonenAdressen
                    {
                        Person = person,
                        Anzeigename = "Hauptanschrift",
                        IstHauptanschrift = true,
                        IstKorrespondenzanschrift = true
                    };
                // No label and no ZielNr here, in line with NeedsZiel returning false for this
                // kind.
                case FeldZielArt.Staats:
                    return new Staatsangehörigkeiten
                    {
                        Person = person
                    };
                case FeldZielArt.Bank:
                    return new Bankverbindungen
                    {
                        Person = person,
                        Bezeichnung = $"Bankverbindung {ZielNr}"
                    };
            }
            return null;
        }

        /// <summary>
        /// Only a mapping to the Mitarbeiter itself can be connected; child kinds cannot.
        /// </summary>
        public override bool CanConnect => Zielart == FeldZielArt.Mitarbeiter;

        public override bool IsIgnored => Zielart == FeldZielArt.Ignorieren;

        public bool TargetIsCustomPage {
            get {
                return false;
            }
        }
        /// <summary>
        /// Staats is the only kind that needs no target field; the ZielInt setter likewise clears
        /// Ziel for it.
        /// </summary>
        public override bool NeedsZiel {
            get {
                switch (Zielart)
                {
                    case FeldZielArt.Staats: return false;
                    default: return true;
                };
            }
        }

        /// <summary>
        /// Bridges the kind-specific enum in Ziel and a plain int. The getter unboxes Ziel as the
        /// enum matching _Zielart, so Ziel must hold a value of that enum type. Staats, Ignorieren
        /// and codes from 500 up read as 0.
        /// </summary>
        public override object ZielInt
        {
            get
            {
                switch (_Zielart)
                {
                    case (int)FeldZielArt.Mitarbeiter:
                        return (int)(FeldZielMitarbeiter)Ziel;
                    case (int)FeldZielArt.Schule:
                        return (int) (FeldZielSchule) Ziel;
                    case (int)FeldZielArt.BSchule:
                        return (int)(FeldZielBSchule)Ziel;
                    case (int)FeldZielArt.Uni:
                        return (int)(FeldZielUni)Ziel;
                    case (int)FeldZielArt.Bank:
                        return (int)(FeldZielBankverbindung)Ziel;
                    case (int)FeldZielArt.Qualifikation:
                        return (int)(FeldZielQualifikation)Ziel;
                    case (int)FeldZielArt.Ausbildung:
                        return (int)(FeldZielAusbildung)Ziel;
                    case (int)FeldZielArt.Tätigkeit:
                        return (int)(FeldZielTätigkeit)Ziel;
                    case (int)FeldZielArt.Praktika:
                        return (int)(FeldZielPraktika)Ziel;
                    case (int)FeldZielArt.Adresse:
                        return (int)(FeldZielAdresse)Ziel;
                }
                return 0;
            }
            // value is unboxed to the enum of the current kind. A boxed int of the same underlying
            // type also unboxes, so an int from Ziele can be written back directly.
            set
            {
                switch (_Zielart)
                {
                    case (int)FeldZielArt.Mitarbeiter:
                        Ziel = (FeldZielMitarbeiter)value;
                        break;
                    case (int)FeldZielArt.Schule:
                        Ziel = (FeldZielSchule)value;
                        break;
                    case (int)FeldZielArt.BSchule:
                        Ziel = (FeldZielBSchule)value;
                        break;
                    case (int)FeldZielArt.Uni:
                        Ziel = (FeldZielUni)value;
                        break;
                    case (int)FeldZielArt.Bank:
                        Ziel = (FeldZielBankverbindung)value;
                        break;
                    case (int)FeldZielArt.Qualifikation:
                        Ziel = (FeldZielQualifikation)value;
                        break;
                    case (int)FeldZielArt.Ausbildung:
                        Ziel = (FeldZielAusbildung)value;
                        break;
                    case (int)FeldZielArt.Tätigkeit:
                        Ziel = (FeldZielTätigkeit)value;
                        break;
                    case (int)FeldZielArt.Praktika:
                        Ziel = (FeldZielPraktika)value;
                        break;
                    case (int)FeldZielArt.Adresse:
                        Ziel = (FeldZielAdresse)value;
                        break;
                    case (int)FeldZielArt.Staats:
                        Ziel = null;
                        break;
                    // Any other kind code resets the whole mapping: Ziel is cleared, the kind
                    // becomes Ignorieren, which raises its change notifications, and ZielNr goes
                    // back to 1. A stored code of 500 or more is therefore lost here.
                    default:
                        Ziel = null;
                        Zielart = FeldZielArt.Ignorieren;
                        ZielNr = 1;
                        break;
                }
            }
        }


        /// <summary>
        /// Raw access that stores any int, unlike Zielart, which maps codes from 500 up to
        /// Ignorieren. Both setters notify the table-bound properties and report "Zugeordnet" to
        /// the owning import.
        /// </summary>
        public override int ZielArtInt
        {
            get { return _Zielart; }
            set
            {
                _Zielart = value;
                RaisePropertiesChanged(TableBoundProperties);
                ImportObject?.Changed("Zugeordnet");
            }
        }

        public override string ZielArtString => Zielart.ToString();

        public FeldZielArt Zielart
        {
            get
            {
                // For example, _Zielart 3 is cast to its FeldZielArt member, while 512 reads as
                // Ignorieren, so IsIgnored is true and CanConnect false.
                if (_Zielart < 500) return (FeldZielArt)_Zielart;
                else return FeldZielArt.Ignorieren;
            }
            set
            {
                _Zielart = (int)value;
                RaisePropertiesChanged(TableBoundProperties);
                ImportObject?.Changed("Zugeordnet");
            }
        }

        /// <summary>
        /// Option list for the target field of the current kind, sorted by each entry's first item.
        /// Staats, Ignorieren and codes from 500 up get null, meaning there is no list to offer.
        /// </summary>
        public override IEnumerable Ziele
        {
            get
            {
                switch (_Zielart)
                {
                    case (int)FeldZielArt.Mitarbeiter:
                       return EnumFunctions.GetEnumDiscriptionIntList<FeldZielMitarbeiter>().OrderBy(x => x.Item1).ToArray();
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
                }
                return null;
            }
        }


        /// <summary>
        /// The check always uses the Mitarbeiter field set, whatever the kind. Ziel must be a
        /// FeldZielMitarbeiter value, because unboxing another enum type fails.
        /// </summary>
        public override bool LikeWithoutLev(Enum Ziel)
        {
            return FieldsWithoutLev.Contains((FeldZielMitarbeiter)Ziel);
        }

        /// <summary>
        /// Only the int is used: it is cast to FeldZielMitarbeiter, which succeeds for any number.
        /// ZielEnum is not read.
        /// </summary>
        public override bool IsZuordnungDate(int Ziel, Enum ZielEnum)
        {
            return FieldsForZuordnungDate.Contains((FeldZielMitarbeiter)Ziel);
        }

        /// <summary>
        /// The query passed in must be a query over Mitarbeiter for the cast to succeed. The
        /// filtered query replaces the caller's variable through ref.
        /// </summary>
        public override void Filter(ref IQueryable<CommonEntityBase> tid, string text, QlDataContext db)
        {
            tid = FilterTn((IQueryable<Mitarbeiter>)tid, text, db);
        }
    }
}
