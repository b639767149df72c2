/*
 * Copies one address book, meaning a contact filter and its linked contacts, from a source
 * database into a target client, either into a chosen target address book or as a new one. The
 * copy step is driven through bindable properties. Reading Adressbücher loads the source books and
 * preselects the first one. Setting AdressbuchID counts the records the copy would take along, and
 * ShowSubData loads the target books and reselects one by title. Copy then remaps client-specific
 * lookup keys by comparing trimmed, lower-cased titles, moves every contact to the target client
 * and registers it with the target book; it calls no save itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
namespace Priletra.life;

public class CopyAdressbuch :CopyMandantBase
{

    /// <summary>
    /// Cached source address books as (ID, title) pairs; it stays null until the first successful
    /// read.
    /// </summary>
    private IEnumerable<WritableTuple<int, string>> _Adressbücher;
    public IEnumerable<WritableTuple<int, string>> Adressbücher
    {
        get
        {
            // The list is loaded once. While sourcedb is null an empty array is returned without
            // being cached, so a later read after the source is set still loads.
            if (this._Adressbücher == null)
            {
                if (sourcedb != null)
                {
                    // Takes only undeleted books that are global (no client) or belong to the
                    // logged-in client. ToArray runs the query once, so the cache holds values
                    // rather than a deferred query.
                    _Adressbücher = sourcedb.Kontaktefilter.Where(m => !m.TechDaten.Geloescht && (m.MandantID == null || m.MandantID == Identity.IdentityManager.ClientId))
                        .Select(m => new WritableTuple<int, string>()
                        {
                            Item1 = m.ID,
                            Item2 = m.Bezeichnung
                        }).ToArray();
                    // Reading the list selects a book as a side effect, which runs the
                    // AdressbuchID setter and its count query. The field is assigned first, so the
                    // setter's TAdressbuchTitel notification reads the cache instead of reloading.
                    // With no books the selection is cleared, which turns NextEnabled false.
                    if (_Adressbücher.Any())
                    {
                        this.AdressbuchID = _Adressbücher.First().Item1;
                    }
                    else
                    {
                        this.AdressbuchID = null;

                    }
                }
                else
                {
                    return Array.Empty<WritableTuple<int, string>>();
                }
            }
            return this._Adressbücher;
        }

    }

    private int? _AdressbuchID;

    /// <summary>
    /// Next requires both the base conditions and a selected source book.
    /// </summary>
    public override bool NextEnabled
    {
        get
        {
            if (base.NextEnabled)
            {
                return this.AdressbuchID != null;
            }
            return false;
        }
    }

    public override bool AllowGlobal { get { return false; } }

    public int? AdressbuchID
    {
        get => _AdressbuchID;
        // Besides storing the ID, the setter refreshes the preview counts shown for the selected
        // book.
        set
        {
            // Clearing the selection leaves the five counts at their previous values.
            if (value == null)
            {
                _AdressbuchID = null;
            }
            else
            {
                // The counts are queried only when the ID really changes; setting the same value
                // again only re-raises the notifications below.
                if (_AdressbuchID == null || value != this._AdressbuchID)
                {
                    // One query computes five counts for the book: its linked undeleted contacts,
                    // bank accounts, contact persons, company addresses and contact-person
                    // addresses. Each count skips deleted rows and rows whose owning contact or
                    // company is deleted.
                    var adr = sourcedb.Kontaktefilter.Where(k => k.ID == value)
                        .Select(k => new
                        {
                            k = k.Kontakte.Where(a => !a.Kontakt.TechDaten.Geloescht).Count(),
                            bnk = sourcedb.Bankverbindungen.Where(b => !b.TechDaten.Geloescht && !b.Firma.TechDaten.Geloescht
                                && k.Kontakte.Where(a => a.KontaktID == b.FirmaID).Any()).Count(),
                            asp = sourcedb.KontakteAnsprechpartner.Where(b => !b.TechDaten.Geloescht && !b.Kontakt.TechDaten.Geloescht
                                && k.Kontakte.Where(a => a.KontaktID == b.KontakteId).Any()).Count(),
                            kadr = sourcedb.FirmenAdressen.Where(b => !b.TechDaten.Geloescht && !b.Firma.TechDaten.Geloescht
                                && k.Kontakte.Where(a => a.KontaktID == b.FirmaId).Any()).Count(),
                            adr = (from b in sourcedb.PersonenAdressen
                                   join p in sourcedb.KontakteAnsprechpartner on b.PersonID equals p.ID
                                   where !b.TechDaten.Geloescht && !p.TechDaten.Geloescht
                                       && k.Kontakte.Where(a => a.KontaktID == p.KontakteId).Any()
                                   select b).Count()

                        }).FirstOrDefault();
                    this._AdressbuchID = value;
                    KontakteCount = adr.k;
                    KAdressenCount = adr.kadr;
                    BankverbindungenCount = adr.bnk;
                    AnsprechpartnerCount = adr.asp;
                    APAdressenCount = adr.adr;
                    Changed(nameof(KontakteCount));
                    Changed(nameof(KAdressenCount));
                    Changed(nameof(BankverbindungenCount));
                    Changed(nameof(AnsprechpartnerCount));
                    Changed(nameof(APAdressenCount));
                }
            }
            // These three are raised for every assignment, null included, so the default target
            // title and the Next button follow the selection.
            Changed(nameof(AdressbuchID));
            Changed(nameof(TAdressbuchTitel));
            Changed(nameof(NextEnabled));
        }
    }

    /// <summary>
    /// These preview counts are set only by the AdressbuchID setter.
    /// </summary>
    public int KontakteCount { get; set; }
    public int KAdressenCount { get; set; }
    public int BankverbindungenCount { get; set; }
    public int AnsprechpartnerCount { get; set; }
    public int APAdressenCount { get; set; }

    /// <summary>
    /// Target books for the target client, filled by ShowSubData; empty until then.
    /// </summary>
    public IEnumerable<WritableTuple<int, string>> TAdressbücher { get; set; } = Array.Empty<WritableTuple<int, string>>();

    private int? _TAdressbuchID;
    /// <summary>
    /// Null here makes Copy create a new address book in the target.
    /// </summary>
    public int? TAdressbuchID
    {
        get => _TAdressbuchID;
        set
        {
            _TAdressbuchID = value;
            Changed(nameof(TAdressbuchID));
        }
    }

    private string _TAdressbuchTitel;
    public string TAdressbuchTitel
    {
        get
        {
            // Without a typed title, the title of the selected source book is used. For example,
            // source book 7 titled "Betriebe" yields "Betriebe" until the user enters another
            // title.
            if (string.IsNullOrWhiteSpace(_TAdressbuchTitel))
            {
                return Adressbücher
                .Where(a => a.Item1 == AdressbuchID)
                .Select(a => a.Item2).FirstOrDefault();
            }
            return _TAdressbuchTitel;
        }
        set
        {
            // Assigning the currently shown fallback stores nothing, so the title keeps following
            // the source selection. Any other value is stored, and null or whitespace brings the
            // fallback back.
            if (value == null || value != TAdressbuchTitel)
                this._TAdressbuchTitel = value;
            Changed(nameof(TAdressbuchTitel));
        }
    }

    public override string Bezeichnung => "Adressbuch";

    public override bool SeltaniaIntern => false;
    /// <summary>
    /// Reloads the target books and keeps the user's previous target choice by title where
    /// possible.
    /// </summary>
    public override void ShowSubData()
    {
        // The title of the current target choice is read before the list is replaced, because the
        // lookup needs the old list.
        var bez = TAdressbücher.Where(t => t.Item1 == TAdressbuchID)
            .Select(t => t.Item2).FirstOrDefault();
        // Filters by MandantID, the target client, not by the logged-in client as the source list
        // does.
        TAdressbücher = targetdb.Kontaktefilter.Where(m => !m.TechDaten.Geloescht && (m.MandantID == null || m.MandantID == MandantID))
            .Select(m => new WritableTuple<int, string>()
            {
                Item1 = m.ID,
                Item2 = m.Bezeichnung
            }).ToArray();
        if (string.IsNullOrWhiteSpace(bez))
        {
            TAdressbuchID = null;
        }
        else
        {
            // Titles match regardless of case and surrounding spaces, so "Firmen " matches
            // "firmen". An unmatched title yields 0 from FirstOrDefault. Copy finds no book with
            // ID 0 and so creates a new book.
            TAdressbuchID = TAdressbücher.Where(t => t.Item2.Trim().ToLower() == bez.Trim().ToLower()).Select(t => t.Item1).FirstOrDefault();
        }
        // Adressbücher is notified as well so the view re-reads the source list.
        Changed(nameof(Adressbücher));
        Changed(nameof(TAdressbücher));
    }

    /// <summary>
    /// Rewrites the tracked source entities in place for the target client and hands them to the
    /// target context, either linked into the chosen target book or inside a new book.
    /// </summary>
    public override void Copy()
    {
        // Stays null when no target book is chosen or the chosen ID is not found, and Copy then
        // creates a new book.
        Priletra.life.data.EntityClasses.Kontaktefilter targetKontaktefilter = null;
        if (TAdressbuchID != null)
        {
            targetKontaktefilter = targetdb.Kontaktefilter.Where(a => a.ID == TAdressbuchID).FirstOrDefault();
        }
        // Loads the tracked source book entity; its Kontakte links drive the loop below.
        var filter = sourcedb.Kontaktefilter.Where(f => f.ID == AdressbuchID).Select(f => new
        {
            f,
            k = f.Kontakte.Where(k => !k.Kontakt.TechDaten.Geloescht)
        }).FirstOrDefault().f;
        // These IDs include deleted contacts; the queries below exclude deleted rows themselves.
        var KontakteIds = filter.Kontakte.Select(k => k.KontaktID).ToList();
        // These queries load companies, addresses, contact persons, activities, training
        // occupations and bank accounts into the source context. EF Core relationship fixup then
        // fills the navigation properties that the loop walks and that travel with the contacts
        // into the target.
        var kontakte = sourcedb.Kontakte.Include("Betrieb").Where(a => !a.TechDaten.Geloescht && KontakteIds.Contains(a.ID)).ToArray();

        var firmenadressen = sourcedb.FirmenAdressen.Where(a => !a.TechDaten.Geloescht && KontakteIds.Contains(a.FirmaId)).Select(a => new
        {
            a,
            preg = a.PersonenFirmenadressenReg.Where(r => !r.Person.TechDaten.Geloescht)
        }).ToArray();
        var adressen = sourcedb.KontakteAnsprechpartner.Where(a => !a.TechDaten.Geloescht && KontakteIds.Contains(a.KontakteId)).Select(a => new
        {
            a,
            adr = a.Adressen.Where(ad => !ad.TechDaten.Geloescht)
        }).ToArray();


        var betriebeTätigkeiten = sourcedb.BetriebeTätigkeiten.OfType<BetriebeTätigkeiten>().Where(a => !a.TechDaten.Geloescht && KontakteIds.Contains(a.BetriebID)).ToArray();
        var betriebeAusbildungsberufe = (sourcedb.BetriebeAusbildungsberufe).Where(a => KontakteIds.Contains(a.BetriebID)).ToArray();
        var banken = sourcedb.Bankverbindungen.Where(a => !a.TechDaten.Geloescht && a.FirmaID != null && KontakteIds.Contains(a.FirmaID.Value)).ToArray();
        // posls maps a source position ID to a target position ID, or to null when there is no
        // title or a new position is needed. posls2 holds those new positions. Both live across
        // all contacts, so a missing position is created only once.
        Dictionary<int?, int?> posls = new();
        Dictionary<int?, Positionen> posls2 = new();
        foreach (var k in filter.Kontakte)
        {
            var kontakt = k.Kontakt;
            // These caches are recreated for each contact, so each contact repeats its own
            // lookups.
            Dictionary<int?, int?> betriebeBF = new();
            Dictionary<int?, int?> betriebeSS = new();

            // Different connection strings mean a copy between databases.
            bool isop = !(sourcedb.Database.GetConnectionString() == targetdb.Database.GetConnectionString());
            // Keys are remapped when the databases differ or the target client is not the
            // logged-in one. Within the same database and client, the IDs are kept unchanged.
            bool umschluesseln = isop || MandantID != Identity.IdentityManager.ClientId;
            if (kontakt.Betrieb != null)
            {
                if (umschluesseln)
                {
                    if (isop)
                    {
                        // Between databases, the responsible-employee link is dropped and its
                        // restriction flag reset.
                        kontakt.Betrieb.ZustaendigerMitarbeiter = null;
                        kontakt.Betrieb.KontaktNurZustaendigerMitarbeiter = false;
                    }
                    // Worked example: source field 12 titled " Handwerk " becomes "handwerk". A
                    // target field of this client with that title and ID 40 gives 40. Without a
                    // match the query returns 0, which is stored as null, so the company's field
                    // is cleared.
                    if (kontakt.Betrieb.BerufsfeldPrimaer is not null)
                    {
                        if (!betriebeBF.ContainsKey(kontakt.Betrieb.BerufsfeldPrimaer))
                        {
                            var basez = sourcedb.Berufsfelder.Where(a => a.ID == kontakt.Betrieb.BerufsfeldPrimaer && a.Bezeichnung != null)
                            .Select(s => s.Bezeichnung).FirstOrDefault()?.Trim()?.ToLower();
                            if (basez is not null)
                            {
                                var newid = targetdb.Berufsfelder.Where(s => s.MandantID == MandantID && s.Bezeichnung != null &&
          s.Bezeichnung.Trim().ToLower() == basez)
                                    .Select(s => s.ID).FirstOrDefault();
                                betriebeBF.Add(kontakt.Betrieb.BerufsfeldPrimaer.Value, newid == 0 ? null : newid);
                            }
                            else
                            {
                                betriebeBF.Add(kontakt.Betrieb.BerufsfeldPrimaer.Value, null);
                            }
                        }
                        kontakt.Betrieb.BerufsfeldPrimaer = betriebeBF[kontakt.Betrieb.BerufsfeldPrimaer.Value];
                    }

                    // Shares the cache with the primary field, so a field used in both slots is
                    // looked up only once per contact.
                    if (kontakt.Betrieb.BerufsfeldSekundaer is not null)
                    {
                        if (!betriebeBF.ContainsKey(kontakt.Betrieb.BerufsfeldSekundaer))
                        {
                            var sbez = sourcedb.Berufsfelder.Where(a => a.ID == kontakt.Betrieb.BerufsfeldSekundaer && a.Bezeichnung != null)
                            .Select(s => s.Bezeichnung).FirstOrDefault()?.Trim()?.ToLower();
                            if (sbez is not null)
                            {
                                var newid = targetdb.Berufsfelder.Where(s => s.MandantID == MandantID && s.Bezeichnung != null &&
          s.Bezeichnung.Trim().ToLower() == sbez)
                                    .Select(s => s.ID).FirstOrDefault();
                                betriebeBF.Add(kontakt.Betrieb.BerufsfeldSekundaer.Value, newid == 0 ? null : newid);
                            }
                            else
                            {
                                betriebeBF.Add(kontakt.Betrieb.BerufsfeldSekundaer.Value, null);
                            }
                        }
                        kontakt.Betrieb.BerufsfeldSekundaer = betriebeBF[kontakt.Betrieb.BerufsfeldSekundaer.Value];
                    }

                }

                // The minimum school degrees of training occupations and activities share the
                // betriebeSS cache and follow the same title rule. They are remapped only when
                // umschluesseln is set.
                foreach (var aus in kontakt.Betrieb.Ausbildungsberufe)
                {
                    if (aus.MinSchulabschluss != null && umschluesseln)
                    {
                        if (!betriebeSS.ContainsKey(aus.MinSchulabschluss.Value))
                        {
                            var basez = sourcedb.Schulabschluesse.Where(a => a.ID == aus.MinSchulabschluss && a.Bezeichnung != null)
                                       .Select(s => s.Bezeichnung).FirstOrDefault()?.Trim()?.ToLower();
                            if (basez is not null)
                            {
                                var newid = targetdb.Schulabschluesse.Where(s => s.MandantID == MandantID && s.Bezeichnung != null &&
                                          s.Bezeichnung.Trim().ToLower() == basez)
                                    .Select(s => s.ID).FirstOrDefault();
                                betriebeSS.Add(aus.MinSchulabschluss.Value, newid == 0 ? null : newid);
                            }
                            else
                            {
                                betriebeSS.Add(aus.MinSchulabschluss.Value, null);
                            }
                        }
                        aus.MinSchulabschluss = betriebeSS[aus.MinSchulabschluss.Value];
                    }
                }
                foreach (var tät in kontakt.Betrieb.Tätigkeiten)
                {
                    if (tät.MinSchulabschluss != null && umschluesseln)
                    {
                        if (!betriebeSS.ContainsKey(tät.MinSchulabschluss.Value))
                        {
                            var basez = sourcedb.Schulabschluesse.Where(a => a.ID == tät.MinSchulabschluss && a.Bezeichnung != null)
                                 .Select(s => s.Bezeichnung).FirstOrDefault()?.Trim()?.ToLower();
                            if (basez is not null)
                            {
                                var newid = targetdb.Schulabschluesse.Where(s => s.MandantID == MandantID && s.Bezeichnung != null &&
                                          s.Bezeichnung.Trim().ToLower() == basez)
                                    .Select(s => s.ID).FirstOrDefault();
                                betriebeSS.Add(tät.MinSchulabschluss.Value, newid == 0 ? null : newid);
                            }
                            else
                            {
                                betriebeSS.Add(tät.MinSchulabschluss.Value, null);
                            }
                        }
                        tät.MinSchulabschluss = betriebeSS[tät.MinSchulabschluss.Value];
                    }
                }

            }

            // Positions are remapped on every copy, even when umschluesseln is false.
            foreach (var ap in kontakt.Ansprechpartner)
            {
                if (ap.PositionID != null)
                {
                    if (!posls.ContainsKey(ap.PositionID))
                    {
                        var basez = sourcedb.Positionen.Where(a => a.ID == ap.PositionID && a.Bezeichnung != null)
                                 .Select(s => s.Bezeichnung).FirstOrDefault()?.Trim()?.ToLower();
                        if (basez is not null)
                        {
                            var newid = targetdb.Positionen.Where(s => s.MandantID == MandantID && s.Bezeichnung != null &&
                                         s.Bezeichnung.Trim().ToLower() == basez)
                                .Select(s => s.ID).FirstOrDefault();
                            // A title the target client lacks creates a new position. Its title is
                            // stored in the trimmed, lower-cased form used for matching.
                            if (newid == 0)
                            {
                                posls.Add(ap.PositionID.Value, null);
                                posls2.Add(ap.PositionID.Value, new Positionen()
                                {
                                    Bezeichnung = basez,
                                    MandantID = MandantID.Value,
                                    Beschreibung = "Angelegt durch kopiertes Adressbuch."
                                });
                            }
                            else
                            {
                                posls.Add(ap.PositionID.Value, newid);
                            }
                        }
                        else
                        {
                            posls.Add(ap.PositionID.Value, null);
                        }
                    }
                    // The old ID is kept as the key before PositionID is overwritten. For a new
                    // position PositionID becomes null and the navigation is set, so the insert
                    // creates the position and links to it.
                    var altePositionID = ap.PositionID.Value;
                    ap.PositionID = posls[altePositionID];
                    if (posls2 != null && posls2.ContainsKey(altePositionID))
                    {
                        ap.Position = posls2[altePositionID];
                    }
                }
            }
            // Every copied contact is moved to the target client; MandantID must be set here.
            kontakt.MandantenId = MandantID.Value;
            if (targetKontaktefilter != null)
            {
                // With a chosen target book, each contact gets a new link row in that book.
                targetKontaktefilter.Kontakte.Add(new KontaktefilterReg() { Kontakt = k.Kontakt });
            }
        }


        // Without a chosen target address book the source address book entity is reused and added
        // to the target as a new one with the next order number. Its key and those of its contact
        // links are cleared so the database assigns new ones.
        if (targetKontaktefilter == null)
        {
            targetKontaktefilter = filter;
            targetKontaktefilter.ID = 0;
            foreach (var reg in targetKontaktefilter.Kontakte)
                reg.ID = 0;
            targetKontaktefilter.MandantID = MandantID;
            // The new book goes after the highest order number among the target books the client
            // sees. For example, a highest value of 4 gives 5, and no books at all give 1.
            var adbr = targetdb.Kontaktefilter.Where(adbr => !adbr.TechDaten.Geloescht && (adbr.MandantID == null || adbr.MandantID == this.MandantID))
                        .OrderByDescending(adbr => adbr.Reihenfolge)
                        .Select(adbr => adbr.Reihenfolge).FirstOrDefault();
            if (adbr == null)
            {
                targetKontaktefilter.Reihenfolge = 1;
            }
            else
            {
                targetKontaktefilter.Reihenfolge = adbr + 1;
            }

            // Uses the typed title, or the source book's title as the fallback.
            targetKontaktefilter.Bezeichnung = this.TAdressbuchTitel;
            // Within one database, Update inserts the entities without a key and updates the loaded
            // contacts, as the save does with a chosen target.
            if (ParentViewModel.DbSelf)
                targetdb.FilterCategoriesBase.Update(targetKontaktefilter);
            else
                targetdb.FilterCategoriesBase.Add(targetKontaktefilter);
        }


    }

}
