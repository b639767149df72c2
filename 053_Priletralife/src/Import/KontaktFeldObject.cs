/*
 * Maps one import column onto part of a contact record. The chosen target kind (Zielart) decides
 * what GetObject returns: either the contact itself, loaded by Id or newly created, or a child
 * attached to the parent contact such as an activity, training entry, address, contact person,
 * person address, bank account or filter field. ZielInt converts between a boxed value and the
 * target enum that matches the current kind, so Zielart must be set before ZielInt is assigned.
 * Changing the kind raises change notifications for the table-bound properties and for the owning
 * import object's "Zugeordnet", while Ziele lists the targets selectable for that kind.
 */
#nullable enable

using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Raldero.Infrastructure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Import

{
    public partial class KontaktFeldObject : FeldObject, ISupportsMerkmalImport
    {
        public static Dictionary<int, string> Old_Positionen = null;
        private FeldZielArt _Zielart;

        /// <summary>
        /// Filter category that every new contact is registered with, and that an existing contact
        /// must already be registered with to be found by Id.
        /// </summary>
        public int StdKategorie
        {
            get; set;
        }

        /// <summary>
        /// Child kinds cast ParentEntity to Kontakte or FirmenBase, so the parent must be such an
        /// entity or the cast throws InvalidCastException; kinds not handled below return null.
        /// </summary>
        internal override CommonEntityBase GetObject(QlDataContext db, CommonEntityBase ParentEntity, int? Id = null)
        {
            switch (this.Zielart)
            {
                case FeldZielArt.Kontakt:
                    if (!Id.HasValue)
                    {
                        // A missing Id means a new contact for the current client, given a
                        // placeholder display name and one filter registration for StdKategorie.
                        return new Kontakte() { MandantenId = IdentityManager.ClientId, Anzeigename = "Kontakt", FilterkategorienReg = {  new KontaktefilterReg() { KategorieID=this.StdKategorie } }  };
                        
                    }
                    else
                    {
                        // Finds the contact only if it is not deleted, belongs to the current
                        // client and has a filter registration for StdKategorie; otherwise null is
                        // returned and no extra rows are loaded.
                        var kontakt = db.Kontakte.Include("Betrieb").FirstOrDefault(t => t.TechDaten.Geloescht == false && t.MandantenId == IdentityManager.ClientId && t.ID == Id && db.KontaktefilterReg.Any(k => k.KategorieID == this.StdKategorie && k.KontaktID==t.ID));
                        
                        // Zusatzdatensätze (Fehlendend)
                        if (kontakt != null)
                        {
                            // These queries load the contact's filter fields and undeleted
                            // addresses into the tracking context, where EF Core links them into
                            // the contact's navigation collections; the Merkmale case later
                            // searches Filterfelder for an existing entry.
                            var filterfelder = db.FilterfelderKontakte.Where(x => x.KontaktID == kontakt.ID).ToArray();
                            var adressen = db.FirmenAdressen.Where(x => x.FirmaId == kontakt.ID && x.TechDaten.Geloescht == false).ToArray();
                        }

                        return kontakt;
                    }
                case FeldZielArt.Tätigkeit:
                    // An activity needs a Betrieb, so one is created on the parent contact if it
                    // has none; ZielNr 2 gives the name "Tätigkeit 2".
                    var k = (Kontakte)ParentEntity;
                    if (k.Betrieb == null)
                    {
                        k.Betrieb = CreateNewBetrieb();
                    }
                    return new BetriebeTätigkeiten()
                    {
                        Betrieb = ((Kontakte)ParentEntity).Betrieb,
                        Tätigkeit = "Tätigkeit " + ZielNr
                    };
                case FeldZielArt.Ausbildung:
                    // Same pattern as Tätigkeit: ensure a Betrieb exists, then name the entry by
                    // ZielNr, e.g. "Ausbildung 1".
                    k = (Kontakte)ParentEntity;
                    if (k.Betrieb == null)
                    {
                        k.Betrieb = CreateNewBetrieb();
                    }
                    return new BetriebeAusbildungsberufe()
                    {
                        Betrieb = ((Kontakte)ParentEntity).Betrieb,
                        Berufsbezeichnung = "Ausbildung " + ZielNr
                    };
                case FeldZielArt.Adresse:
                    FirmenAdressen ret;
                    // Only address 1 of a firm not yet saved (ID <= 0) becomes main and
                    // correspondence address; for an existing firm, or ZielNr 3, the else branch
                    // gives "Import Adresse 3" with both flags false.
                    if (((FirmenBase)ParentEntity).ID <= 0 && this.ZielNr == 1)
                    {
                        ret = new FirmenAdressen() { Firma = (FirmenBase)ParentEntity, Anzeigename = "Hauptanschrift", IstHauptanschrift = true, IstKorrespondenzanschrift = true };
                    }
                    else
                    {
                        ret = new FirmenAdressen() { Firma = (FirmenBase)ParentEntity, Anzeigename = "Import Adresse " + this.ZielNr, IstHauptanschrift = false, IstKorrespondenzanschrift = false };
                    }
                    // Adding the address to the firm's collection ties it to the parent, so it is
                    // saved together with it.
                    ret.Firma.Adressen.Add(ret);
                    return ret;
                case FeldZielArt.Ansprechpartner:
                    var ansp = new KontakteAnsprechpartner()
                    {
                        Kontakt = (Kontakte)ParentEntity
                    };
                    ansp.Kontakt.Ansprechpartner.Add(ansp);
                    return ansp;
                case FeldZielArt.AnsprechpartnerAdresse:
                    // The address attaches to the last contact person in the parent's list, so an
                    // Ansprechpartner column must have created one first; on an empty list Last()
                    // throws InvalidOperationException.
                    var adr = new PersonenAdressen()
                    {
                        Person = ((Kontakte)ParentEntity).Ansprechpartner.Last(),
                        Anzeigename = "Adresse " + this.ZielNr,
                        IstHauptanschrift = true,
                        IstKorrespondenzanschrift = true
                    };
                    adr.Person.Adressen.Add(adr);
                    return adr;
                case FeldZielArt.Bank:
                    var bank = new Bankverbindungen()
                    {
                        Firma = (FirmenBase)ParentEntity,
                        Bezeichnung = "Bankverbindung " + ZielNr
                    };
                    bank.Firma.Bankverbindungen.Add(bank);
                    return bank;
                case FeldZielArt.Merkmale:
                    // Reuses the contact's existing entry for FilterFeldID if present; otherwise a
                    // new one is created, with a null FilterFeldID stored as 0.
                    var filter = ((Kontakte)ParentEntity).Filterfelder.FirstOrDefault(f => f.FilterfeldID == this.FilterFeldID);
                    if (filter == null)
                    {
                        filter = new FilterfelderKontakte();
                        filter.Kontakt = (Kontakte)ParentEntity;
                        filter.FilterfeldID = this.FilterFeldID ?? 0;
                    }
                    return filter;



                default: return null;
            }
        }


        /// <summary>
        /// Only columns targeting the contact itself can link to an existing record.
        /// </summary>
        public override bool CanConnect
        {
            get => this.Zielart == FeldZielArt.Kontakt;
        }

        public override bool IsIgnored
        {
            get => this.Zielart == FeldZielArt.Ignorieren;
        }

        /// <summary>
        /// Always false for contact columns.
        /// </summary>
        public bool TargetIsCustomPage
        {
            get
            {
                return false;
            }
        }


        public override bool NeedsZiel
        {
            get => true;
        }

        public override object ZielInt
        {
            get
            {
                // Without a Ziel the value is 0; Merkmale yields the filter field id instead of an
                // enum value, and kinds not listed fall through to 0.
                if (Ziel == null) return 0;
                switch (this._Zielart)
                {
                    case FeldZielArt.Kontakt: return (int)((FeldZielKontakt)this.Ziel);
                    case FeldZielArt.Tätigkeit: return (int)((FeldZielTätigkeit)this.Ziel);
                    case FeldZielArt.Bank: return (int)((FeldZielBankverbindung)this.Ziel);
                    case FeldZielArt.Ausbildung: return (int)((FeldZielAusbildung)this.Ziel);
                    case FeldZielArt.Ansprechpartner: return (int)((FeldZielAnsprechpartner)this.Ziel);
                    case FeldZielArt.AnsprechpartnerAdresse: return (int)((FeldZielAnsprechpartnerAdresse)this.Ziel);
                    case FeldZielArt.Adresse: return (int)((FeldZielAdresse)this.Ziel);
                    case FeldZielArt.Merkmale: return this.FilterFeldID ?? 0;
                }
                return 0;
            }
            set
            {
                // Null clears the target regardless of the current kind.
                if (value == null)
                {
                    this.Ziel = null;
                    return;
                }
                switch (this._Zielart)
                {
                    case FeldZielArt.Kontakt: this.Ziel = (FeldZielKontakt)value; break;
                    case FeldZielArt.Tätigkeit: this.Ziel = (FeldZielTätigkeit)value; break;
                    case FeldZielArt.Bank: this.Ziel = (FeldZielBankverbindung)value; break;
                    case FeldZielArt.Ausbildung: this.Ziel = (FeldZielAusbildung)value; break;
                    case FeldZielArt.Ansprechpartner: this.Ziel = (FeldZielAnsprechpartner)value; break;
                    case FeldZielArt.AnsprechpartnerAdresse: this.Ziel = (FeldZielAnsprechpartnerAdresse)value; break;
                    case FeldZielArt.Adresse: this.Ziel = (FeldZielAdresse)value; break;
                    // FilterFeldID changes only if value is the ID of a contact filter in
                    // Listings.Filterfelder, otherwise it keeps its previous value; Ziel then
                    // holds FeldZielArt.Merkmale itself as a marker, and a value that is not a
                    // boxed int makes the cast throw.
                    case FeldZielArt.Merkmale: if (Listings.Filterfelder.Where(f => f.IstKontaktefilter && f.ID == (int)value).Any()) { this.FilterFeldID = (int?)(int)value; } this.Ziel = FeldZielArt.Merkmale; break;
                    default: this.Ziel = null; break;
                }
            }
        }

        /// <summary>
        /// The number input is shown only for kinds that can occur several times per record, that
        /// is, not ignored, not the contact itself and not a filter field.
        /// </summary>
        public override bool ZielNrVisible => !this.IsIgnored && !(this.CanConnect || this.Zielart == FeldZielArt.Merkmale);

        public override int ZielNr
        {
            get 
            {
                // For Merkmale the number is the filter field id taken from ZielInt, ignored and
                // contact columns always report 1, and every other kind returns the stored
                // _ZielNr.
                if (this.Zielart == FeldZielArt.Merkmale) return (int)this.ZielInt;
                return (this.IsIgnored || this.CanConnect) ? 1 : this._ZielNr; 
            }
            // The stored value is kept even while the getter overrides it, so switching back to a
            // numbered kind restores it.
            set { this._ZielNr = value; this.Changed("ZielNr"); }
        }

        public override int ZielArtInt
        {
            get => (int)this._Zielart;
            // Integer form of the Zielart setter, with the same notifications.
            set { this._Zielart = (FeldZielArt)value; this.RaisePropertiesChanged(TableBoundProperties); ImportObject?.Changed("Zugeordnet"); }
        }

        public override string ZielArtString
        {
            get => this._Zielart.ToString();
        }

        public FeldZielArt Zielart
        {
            get => this._Zielart;
            set 
            { 
                this._Zielart = value;
                this.RaisePropertiesChanged(TableBoundProperties);
                ImportObject?.Changed("Zugeordnet");
            }
        }



        public override IEnumerable Ziele
        {
            get
            {
                switch (this._Zielart)
                {
                    // Each enum kind returns its description/value pairs sorted by Item1.
                    case FeldZielArt.Kontakt: return EnumFunctions.GetEnumDiscriptionIntList<FeldZielKontakt>().OrderBy((x) => x.Item1).ToArray();
                    case FeldZielArt.Tätigkeit: return EnumFunctions.GetEnumDiscriptionIntList<FeldZielTätigkeit>().OrderBy((x) => x.Item1).ToArray();
                    case FeldZielArt.Bank: return EnumFunctions.GetEnumDiscriptionIntList<FeldZielBankverbindung>().OrderBy((x) => x.Item1).ToArray();
                    case FeldZielArt.Ausbildung: return EnumFunctions.GetEnumDiscriptionIntList<FeldZielAusbildung>().OrderBy((x) => x.Item1).ToArray();
                    case FeldZielArt.Ansprechpartner: return EnumFunctions.GetEnumDiscriptionIntList<FeldZielAnsprechpartner>().OrderBy(x => x.Item1).ToArray();
                    case FeldZielArt.AnsprechpartnerAdresse: return EnumFunctions.GetEnumDiscriptionIntList<FeldZielAnsprechpartnerAdresse>().OrderBy(x => x.Item1).ToArray();
                    case FeldZielArt.Adresse: return EnumFunctions.GetEnumDiscriptionIntList<FeldZielAdresse>().OrderBy(x => x.Item1).ToArray();
                    // Filter field targets show Feldname, falling back to Bezeichnung, paired with
                    // the field ID and sorted by that text; kinds not listed return null.
                    case FeldZielArt.Merkmale: return Listings.Filterfelder.Where(f => f.IstKontaktefilter).Select(f => new WritableTuple<string, int> { Item1 = f.Feldname ?? f.Bezeichnung, Item2 = f.ID }).OrderBy(x => x.Item1).ToArray();
                }
                return null;
            }
        }

        /// <summary>
        /// Bestimmt, ob die Levensteindistanz auf diese Eigenschaft angewendet werden sollte.
        /// </summary>
        /// <remarks>Für bestimmte Felder macht es keinen Sinn, diese auf andere Felder zu reflektieren und eine Unterscheidung aufgrund von Attributen bzw. Enum sinnvoller ist.</remarks>
        public override bool LikeWithoutLev(Enum Ziel)
        {
            // True only for the two flags IstAusbildungsbetrieb and IstPraktikumsbetrieb; a Ziel
            // of another enum type fails the unboxing cast with InvalidCastException.
            return new object[] { FeldZielKontakt.IstAusbildungsbetrieb, FeldZielKontakt.IstPraktikumsbetrieb }.Contains((FeldZielKontakt)Ziel);
        }

        /// <summary>
        /// Always false, so no contact target is treated as a date.
        /// </summary>
        public override bool IsZuordnungDate(int Ziel, Enum ZielEnum)
        {
            return false;
        }
    }
}
