/*
 * Loads a client's master record and brings that client's stored data up to the versions this code
 * expects, then offers two small read helpers. LoadAndUpgradeClient compares three counters in
 * App.ClientDbSettings with their targets. If any is behind, it takes a lock on the client through
 * DataManager and runs the numbered data steps, the responsibility reconciliation and the
 * school-qualification copy, all on one context. If the lock returned is fake, it instead waits
 * for the lock to clear and returns without changing anything. GetBankverbindung and
 * LoadKompetenzenAsync each open their own context, filter by IdentityManager.ClientId and dispose
 * the context in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Files;
using Priletra.life.Managers.Permissions;
using Priletra.Navigator;

// ReSharper disable once CheckNamespace
namespace Priletra.life.Managers;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Code", "UF_UNNECESSARY_CAST_EXPRESSION", Justification = "Changes syntax tree")]
public class ClientManager
{
    /// <summary>
    /// Order-type short codes. In step 3, an order whose type has one of these codes gets
    /// IsInGeActive set on its configuration.
    /// </summary>
    private static readonly string[] InGeKürzel = ["IntK", "DTZ", "LiD"];
    /// <summary>
    /// Tax rates are doubles, so step 6 matches 0.19 and 0.07 within this distance rather than
    /// exactly. For example, a stored 0.1900000001 still counts as 0.19.
    /// </summary>
    private const double DoubleRoundTolerance = 0.0001;
    /// <summary>
    /// Target value for App.ClientDbSettings.Version. Each "dbVer &lt; n" block runs once for a
    /// client whose stored version is below n, and the stored version is set to this value only
    /// after the final save succeeds. A new step needs its own block and a higher value here.
    /// </summary>
    private const int DbVersion = 11;
    /// <summary>
    /// Codes written to Steuerarten.Funktion: this one for VAT-free rows, the next for the normal
    /// rate and the third for the reduced rate. Step 6 derives them again from Satz.
    /// </summary>
    private const int STEUERART_FUNKTION_OHNE_MWST = 0;
    private const int STEUERART_FUNKTION_MWST = 1;
    private const int STEUERART_FUNKTION_MWST_ERM = 2;

    /// <summary>
    /// Returns the client loaded by ClientId, untracked, as it was before any step ran. The rows
    /// seeded or changed here take their client id from IdentityManager.ClientId, while the load
    /// and the step-2 category lookup use the ClientId argument.
    /// </summary>
    internal static Mandanten LoadAndUpgradeClient(int ClientId)
    {
        // One context serves every step. Its change tracker gathers edits until each SaveChanges
        // call, and it is disposed when the method returns.
        using var db = ConnectionManager.NewDataContext();
        // The filtered Includes bring back only addresses and reference numbers that are not
        // marked deleted. AsSplitQuery sends each Include as its own SQL query. Single throws if
        // no client, or more than one, has this ID.
        var c = db.Mandanten.AsNoTracking().AsSplitQuery().Include(x => x.Adressen.Where(a => a.TechDaten.Geloescht == false))
            .Include(x => x.Referenznummern.Where(a => a.TechDaten.Geloescht == false)).Single(m => m.ID == ClientId);
        // Club data is loaded only when the club module is licensed; otherwise that collection is
        // not loaded here.
        if (Licensing.IsLicensed(Licensing.Modules.club)) db.Entry(c).Collection(x => x.Vereinsdaten).Load();

        Log.Debug("Client data loaded");

        // The three checks are independent, so an up-to-date main version can still leave the
        // responsibility or school-qualification work to do.
        var clientUpgradeRequired = App.ClientDbSettings.Version < DbVersion;
        var zustIsUpgradeRequired =
            App.ClientDbSettings.VersionZuständigkeitsarten < ZuständigkeitenEinstellungen.Version;
        var schlIsUpgradeRequired = App.ClientDbSettings.VersionSchulabschlüsse < 1;

        // When none of the three is behind, no lock is taken and the client is returned at once.
        if (clientUpgradeRequired || zustIsUpgradeRequired || schlIsUpgradeRequired)
        {
            // Disposal of this lock happens at the end of this if block, after all three upgrades
            // and the final settings save.
            using var trLock = DataManager.Lock(c,
                $"Mandant-Id {c.ID} Datenbankstruktur-Anpassung");

            // With a fake lock, this session runs no step itself. It blocks until DataManager no
            // longer reports a lock on the client and then returns.
            if (trLock.IsFakeLock)
            {
                WaitUntilUnlock(c);

                return c;
            }

            if (clientUpgradeRequired)
            {
                Log.Warn($"OpenClientAsync: Datenanpassung erforderlich (Mandant-Version: {App.ClientDbSettings.Version}; DbVersion: {DbVersion}");

                // dbVer is read once, and every step block tests this copy. Step 1 writing Version
                // = 1 therefore does not stop later blocks from running. For example, a client at
                // 0 runs steps 1 through 11 in one call, while a client at 7 runs only 8, 9 and
                // 11.
                var dbVer = App.ClientDbSettings.Version;
                MainModule.ActivateSplashScreen(dbVer == 0
                    ? "Mandant wird für erste Verwendung vorbereitet..."
                    : "Mandant wird an die neue Datenbankstruktur angepasst...");

                // Step 1 seeds a new client: one standard contact filter category per
                // FilterKategorieArten value, health-insurer contacts, tax types, attendance keys,
                // entry categories, document types and document libraries. It saves these and
                // stores Version = 1 straight away, so a failure in a later step does not repeat
                // the seeding on the next open.
                if (dbVer < 1)
                {
                    // Index starts at 0 and is raised before use, so Reihenfolge runs 1, 2, 3 in
                    // enum declaration order.
                    var Index = 0;
                    foreach (var r in Enum.GetValues(typeof(FilterKategorieArten)))
                    {
                        Index++;

                        // The category name is the DescriptionAttribute on the enum field, found
                        // by the value's name through reflection.
                        var description = (DescriptionAttribute?) Attribute.GetCustomAttribute(
                            typeof(FilterKategorieArten).GetField(r.ToString())!,
                            typeof(DescriptionAttribute));
                        var kat = new Kontaktefilter
                        {
                            Reihenfolge = Index,
                            IstStandard = true,
                            Bezeichnung = description.Description,
                            KategorieArt = Convert.ToInt32(r), 
                        };

                        // Only the health-insurer category gets contacts here: one per insurer
                        // returned by QueryKrankenkassen for the current time. Each contact has
                        // one address that is both main and correspondence address, plus a
                        // Betriebsnummer reference number.
                        if (kat.KategorieArt == (int) FilterKategorieArten.KrankenkassenInternExtern)

                        {
                            var kontakte = new List<Kontakte>();
                            // ToArray reads the whole query result before new entities are added
                            // to the same context.
                            foreach (var e in MainModule.Queries.QueryKrankenkassen(db, DateTime.Now)
                                         .ToArray())
                            {
                                // The display name is Kurznahme, followed by a space and Name2
                                // when Name2 is not blank, passed through TrimString(255). For
                                // example, "ABC" with Name2 "Nord" gives "ABC Nord", and with a
                                // blank Name2 it gives "ABC".
                                var kon = new Kontakte
                                {
                                    MandantenId = IdentityManager.ClientId, 
                                    Anzeigename = $"{e.Kurznahme}{(string.IsNullOrWhiteSpace(e.Name2) ? "" : " " + e.Name2)}".TrimString(255),
                                    Firmenname = new FirmennameType
                                    {
                                        Name1 = e.Name1,
                                        Name2 = e.Name2
                                    }
                                };
                                var ani = new FirmenAdressen
                                {
                                    Anzeigename = "Betriebsanschrift",
                                    Anschrift = new AdressenType
                                    {
                                        Plz = e.AdressePlz,
                                        Ort = e.AdresseOrt,
                                        Strasse = e.AdresseAnschrift
                                    },
                                    Kommunikation =   
                                    {
                                        EMail1 = e.EMail, 
                                    },
                                    IstHauptanschrift = true,
                                    IstKorrespondenzanschrift = true
                                };

                                // Attaches the insurer's Betriebsnummer, as text, to the contact
                                // as a reference number of kind Kostenträger_Betriebsnummer.
                                MainModule.SetClientReferenzNr(IdentityManager.ClientId, RefNrArten.Kostenträger_Betriebsnummer,
                                    kon, null, e.Betriebsnummer.ToString());
                                kon.Adressen.Add(ani);
                                kontakte.Add(kon);
                            }

                            // The link points to the category object rather than to an ID, because
                            // the category has no key until it is saved. EF Core fills the foreign
                            // key during SaveChanges.
                            foreach (var kon in kontakte) kon.FilterkategorienReg.Add(new KontaktefilterReg {Kategorie = kat});

                            foreach (var kon in kontakte) db.FirmenBase.Add(kon);
                        }

                        // These values apply to every category, whatever its kind and whether or
                        // not contacts were built for it.
                        kat.MandantID = IdentityManager.ClientId;
                        kat.TechDaten = new TechDatenType();
                        kat.Schriftfarbe = "#FF000000";

                        // Background colour by kind: the seven kinds listed share one colour,
                        // Einstufungssysteme has its own, and every other kind gets the default.
                        switch ((FilterKategorieArten) r)
                        {
                            case FilterKategorieArten.UnternehmensProfile:
                            case FilterKategorieArten.WirtschaftLiches:
                            case FilterKategorieArten.GesetzLiches:
                            case FilterKategorieArten.Lieferanten:
                            case FilterKategorieArten.Sachbearbeiter:
                            case FilterKategorieArten.Kampagnen:
                            case FilterKategorieArten.Flexspezifisches:
                                kat.Farbe = "#FF9ACCFF";

                                break;

                            case FilterKategorieArten.Einstufungssysteme:
                                kat.Farbe = "#FFFF9B98";

                                break;

                            default:
                                kat.Farbe = "#FF92B250";

                                break;
                        }

                        // The same monitor on the context object is used when the responsibility
                        // step queries categories.
                        lock (db)
                        {
                            db.FilterCategoriesBase.Add(kat);
                        }
                    }

                    // Three normal-rate rows with back-to-back validity ranges (the last one
                    // open-ended), an open-ended reduced rate, and a VAT-free row with no bounds.
                    // Each carries the matching Funktion code.
                    var steuerarten = new[]
                    {
                        new Steuerarten
                            {Bezeichnung = "Mehrwertsteuer, normal", Kuerzel = "MwSt. 15%", Gueltigkeit = new ZeitraumType {Von = new DateTime(1993, 1, 1), Bis = new DateTime(1998, 3, 31)}, Satz = 0.15, MandantID = IdentityManager.ClientId, Funktion = STEUERART_FUNKTION_MWST},
                        new Steuerarten
                            {Bezeichnung = "Mehrwertsteuer, normal", Kuerzel = "MwSt. 16%", Gueltigkeit = new ZeitraumType {Von = new DateTime(1998, 4, 1), Bis = new DateTime(2006, 12, 31)}, Satz = 0.16, MandantID = IdentityManager.ClientId, Funktion = STEUERART_FUNKTION_MWST},
                        new Steuerarten
                            {Bezeichnung = "Mehrwertsteuer, normal", Kuerzel = "MwSt. 19%", Gueltigkeit = new ZeitraumType {Von = new DateTime(2007, 1, 1), Bis = null}, Satz = 0.19, MandantID = IdentityManager.ClientId, Funktion = STEUERART_FUNKTION_MWST},
                        new Steuerarten
                            {Bezeichnung = "Mehrwertsteuer, ermäßigt", Kuerzel = "MwSt. 7%", Gueltigkeit = new ZeitraumType {Von = new DateTime(1983, 7, 1), Bis = null}, Satz = 0.07, MandantID = IdentityManager.ClientId, Funktion = STEUERART_FUNKTION_MWST_ERM},
                        new Steuerarten
                            {Bezeichnung = "Mehrwertsteuerfrei", Kuerzel = "ohne MwSt.", Gueltigkeit = new ZeitraumType {Von = null, Bis = null}, Satz = 0, MandantID = IdentityManager.ClientId, Funktion = STEUERART_FUNKTION_OHNE_MWST}
                    };

                    foreach (var e in steuerarten) db.Steuerarten.Add(e);

                    // Eight attendance keys ordered 1 to 8. Only the two sick keys are not
                    // planning keys, the four shift keys sit in a submenu, "U" is the vacation key
                    // and "KE" carries all three AUB flags.
                    var anwesenheitsSchlüssel = new[]
                    {
                        new AnwesenheitsschluesselMandanten
                            {MandantID = IdentityManager.ClientId, IstEmawRelevant = false, FarbeHintergrund = "#FFFFFF", FarbeVordergrund = "#000000", Reihenfolge = 1, IstPlanung = true, Untermenue = false, Symbol = "A", Bezeichnung="Arbeitet"},
                        new AnwesenheitsschluesselMandanten
                            {MandantID = IdentityManager.ClientId, IstEmawRelevant = false, FarbeHintergrund = "#98fb98", FarbeVordergrund = "#000000", Reihenfolge = 2, IstPlanung = true, Untermenue = false, Symbol = "U", Bezeichnung="Urlaub", IstUrlaubSchlüssel = true},
                        new AnwesenheitsschluesselMandanten
                            {MandantID = IdentityManager.ClientId, IstEmawRelevant = false, FarbeHintergrund = "#f08080", FarbeVordergrund = "#000000", Reihenfolge = 3, IstPlanung = false, Untermenue = false, Symbol = "KU", Bezeichnung="Krank - Unentschuldigt"},
                        new AnwesenheitsschluesselMandanten
                            {MandantID = IdentityManager.ClientId, IstEmawRelevant = false, FarbeHintergrund = "#f08080", FarbeVordergrund = "#000000", Reihenfolge = 4, IstPlanung = false, Untermenue = false, Symbol = "KE", Bezeichnung="Krank - Entschuldigt", IstAUBSchlüssel = true, IstAUBFolgeSchlüssel=true, IstAUBKindkrankSchlüssel=true},
                        new AnwesenheitsschluesselMandanten
                            {MandantID = IdentityManager.ClientId, IstEmawRelevant = false, FarbeHintergrund = "#90ee90", FarbeVordergrund = "#000000", Reihenfolge = 5, IstPlanung = true, Untermenue = true, Symbol = "F", Bezeichnung="Frühschicht"},
                        new AnwesenheitsschluesselMandanten
                            {MandantID = IdentityManager.ClientId, IstEmawRelevant = false, FarbeHintergrund = "#90ee90", FarbeVordergrund = "#000000", Reihenfolge = 6, IstPlanung = true, Untermenue = true, Symbol = "S", Bezeichnung="Spätschicht"},
                        new AnwesenheitsschluesselMandanten
                            {MandantID = IdentityManager.ClientId, IstEmawRelevant = false, FarbeHintergrund = "#90ee90", FarbeVordergrund = "#000000", Reihenfolge = 7, IstPlanung = true, Untermenue = true, Symbol = "N", Bezeichnung="Nachtschicht"},
                        new AnwesenheitsschluesselMandanten
                            {MandantID = IdentityManager.ClientId, IstEmawRelevant = false, FarbeHintergrund = "#90ee90", FarbeVordergrund = "#000000", Reihenfolge = 8, IstPlanung = true, Untermenue = true, Symbol = "B", Bezeichnung="Bereitschaftsdienst"}
                    };
                    foreach (var e in anwesenheitsSchlüssel) db.Anwesenheitsschluessel.Add(e);

                    // Four default entry categories, each with its own colour.
                    var entryCategories = new[]
                    {
                        new EntryCategories
                            {MandantID = IdentityManager.ClientId, Farbe = "#FFFF00FF", Bezeichnung = "Ausgangslage / Bericht"},
                        new EntryCategories
                            {MandantID = IdentityManager.ClientId, Farbe = "#FF87A845", Bezeichnung = "Eingliederungsaktivität"},
                        new EntryCategories
                            {MandantID = IdentityManager.ClientId, Farbe = "#FF0000FF", Bezeichnung = "Bewerbungsaktivität"},
                        new EntryCategories
                            {MandantID = IdentityManager.ClientId, Farbe = "#FFFFFF00", Bezeichnung = "Zielgefährdendes Ereignis"}
                    };
                    foreach (var c1 in entryCategories) db.EntryCategories.Add(c1);

                    // Dateierweiterungen holds several extensions separated by "; ". Icon is
                    // stored as given.
                    var DokumentTypen = new[]
                    {
                        new Dokumententypen
                            {MandantenId = IdentityManager.ClientId, Dateierweiterungen = ".pdf",  Bezeichnung = "Adobe PDF - Dokument", Icon = 1},
                        new Dokumententypen
                            {MandantenId = IdentityManager.ClientId, Dateierweiterungen = ".txt; .rtf",Bezeichnung = "Text-Dokument", Icon = 3},
                        new Dokumententypen
                            {MandantenId = IdentityManager.ClientId, Dateierweiterungen = ".doc; .docx; .dot; .dotx; .docm; .dotm", Bezeichnung = "Microsoft Word - Dokument", Icon = 2},
                        new Dokumententypen
                            {MandantenId = IdentityManager.ClientId, Dateierweiterungen = ".xls; .xlsx; .xlt", Bezeichnung = "Microsoft Excel - Arbeitsmappe", Icon = 5 }
                    };
                    foreach (var dtyp in DokumentTypen) db.Dokumententypen.Add(dtyp);

                    // Document libraries get Reihenfolge 1 to 4 in array order and are shown in
                    // the ribbon.
                    var rihenfolge = 0;
                    foreach (var kat in new[] {"Schriftverkehr", "Lehrpläne", "QM-Dokumente", "Gesetze/Vorschriften"})
                    {
                        rihenfolge++;
                        db.Dokumentkategorien.Add(new Dokumentkategorien
                            {MandantenId = IdentityManager.ClientId, Bezeichnung = kat, RibbonAnzeige = true, Reihenfolge = rihenfolge, Beschreibung = "Diese Bibliothek wurde von Priletra.life automatisch angelegt.",});
                    }

                    // All seeded rows are written in a single SaveChanges before the version is
                    // raised.
                    db.SaveChanges();

                    App.ClientDbSettings.Version = 1;
                    App.ClientDbSettings.Save();
                }

                // Step 2 adds insurer contacts only when the client's standard insurer category
                // has no links to undeleted contacts. First throws if this client has no such
                // category. For a client at version 0, step 1 has just saved linked contacts, so
                // this check finds them and adds nothing.
                if (dbVer < 2)
                {
                    var cat = db.Kontaktefilter.First(x =>
                        x.IstStandard &&
                        x.KategorieArt == (int) FilterKategorieArten.KrankenkassenInternExtern &&
                        x.MandantID == ClientId && true);

                    if (!db.KontaktefilterReg.Where(x =>
                        x.KategorieID == cat.ID && x.Kontakt.TechDaten.Geloescht == false).Any())
                    {
                        // Insurers are fetched in pages of 500 with Skip/Take until a page comes
                        // back short. For example, 1203 insurers give pages of 500, 500 and 203
                        // and the loop stops with i = 1203. Exactly 1000 gives a third, empty page
                        // and then stops.
                        var i = 0;
                        int added;
                        var l = new List<Kontakte>();
                        do
                        {
                            var kks = MainModule.Queries.QueryKrankenkassen(db, DateTime.Now).Skip(i).Take(500).ToArray();
                            foreach (var e in kks)
                            {
                                var kon = new Kontakte
                                {
                                    MandantenId = IdentityManager.ClientId,
                                    Anzeigename = $"{e.Kurznahme}{(string.IsNullOrWhiteSpace(e.Name2) ? "" : " " + e.Name2)}".TrimString(255),
                                    Firmenname = new FirmennameType
                                    {
                                        Name1 = e.Name1,
                                        Name2 = e.Name2
                                    }
                                };
                                var ani = new FirmenAdressen
                                {
                                    Anzeigename = "Betriebsanschrift",
                                    Anschrift = new AdressenType
                                    {
                                        Plz = e.AdressePlz,
                                        Ort = e.AdresseOrt,
                                        Strasse = e.AdresseAnschrift
                                    },
                                    Kommunikation =
                                    {
                                        EMail1 = e.EMail, 
                                    },
                                    IstHauptanschrift = true,
                                    IstKorrespondenzanschrift = true
                                };

                                MainModule.SetClientReferenzNr(IdentityManager.ClientId, RefNrArten.Kostenträger_Betriebsnummer,
                                    kon, null, e.Betriebsnummer.ToString());
                                kon.Adressen.Add(ani);
                                // Each new contact is linked to the existing category, so a later
                                // run of step 2 finds links and skips.
                                kon.FilterkategorienReg.Add(new KontaktefilterReg
                                {
                                    Kategorie = cat
                                });
                                l.Add(kon);
                            }

                            added = kks.Length;
                            i += added;
                        } while (added == 500);

                        // All contacts from every page are added together and saved in one call.
                        db.AddRange(l);
                        db.SaveChanges();
                    }
                }

                if (dbVer < 3)
                {
                    // Step 3 copies the EMAW active flag from EmawDaten into the order
                    // configuration. It also sets IsInGeActive when the type code is in
                    // InGeKürzel. Orders missing a configuration, EMAW data or type are left alone
                    // for the part that needs it. These changes, like those of steps 4 to 11, are
                    // saved by the single SaveChanges after step 11.
                    var aufträge =
                        db.Auftraege.Include(a => a.Typ).Include(a => a.Konfig).Include(a => a.EmawDaten).Where(d => d.MandantenID == IdentityManager.ClientId).ToArray();
                    foreach (var auftrag in aufträge)
                    {
                        if (auftrag.Konfig != null && auftrag.EmawDaten != null)
                            auftrag.Konfig.IsEmawActive = auftrag.EmawDaten.EmawAktiv;

                        if (auftrag.Konfig != null && auftrag.Typ != null && InGeKürzel.Contains(auftrag.Typ.Kuerzel))
                            auftrag.Konfig.IsInGeActive = true;
                    }
                }

                if (dbVer < 4)
                {
                    // Step 4 adds the psbEM bit to Nutzung on undeleted entry categories that have
                    // a value. The OR keeps all existing bits, and categories with no Nutzung
                    // value are not touched.
                    var kategorien = db.EntryCategories
                        .Where(cat => cat.MandantID == IdentityManager.ClientId && cat.TechDaten.Geloescht == false).ToArray();
                    foreach (var cat in kategorien)
                        if (cat.Nutzung.HasValue && !((CategoryNutzung) cat.Nutzung.Value).HasFlag(CategoryNutzung.psbEM))
                            cat.Nutzung |= (long) CategoryNutzung.psbEM;
                }

                if (dbVer < 5)
                {
                    // Step 5 calls MerkmaleManager.CheckOrCreateBamfKursortkennung only if some
                    // order row has InGe data.
                    if (db.Auftraege.Any(d => d.InGeDaten != null))
                        MerkmaleManager.CheckOrCreateBamfKursortkennung(db, IdentityManager.ClientId);
                }

                if (dbVer < 6)
                {
                    // Step 6 closes the existing normal and reduced rates at a fixed end date and
                    // recomputes Funktion from Satz for all the client's tax rows. It then adds
                    // two short-term rows and two open-ended follow-on rows.
                    var msg = "Anpassung Mandantenstammdaten: Mehrwertsteueränderungen 6-12/2020";
                    Log.Info(msg);

                    var steuerarten = db.Steuerarten.Where(x => x.MandantID == IdentityManager.ClientId).ToArray();

                    foreach (var s in steuerarten.Where(x =>
                        Math.Abs(x.Satz - 0.19) < DoubleRoundTolerance || Math.Abs(x.Satz - 0.07) < DoubleRoundTolerance))
                        s.Gueltigkeit.Bis = DateTime.Parse("2020-06-30");
                    // Switching on a double compares the constants exactly, unlike the tolerance
                    // test above. A rate not listed here, such as 0.05, keeps its current
                    // Funktion.
                    foreach (var s in steuerarten)
                        switch (s.Satz)
                        {
                            case 0:
                                s.Funktion = STEUERART_FUNKTION_OHNE_MWST;

                                break;

                            case 0.07:
                                s.Funktion = STEUERART_FUNKTION_MWST_ERM;

                                break;

                            case 0.15:
                            case 0.16:
                            case 0.19:
                                s.Funktion = STEUERART_FUNKTION_MWST;

                                break;
                        }

                    // Reassigning the variable does not detach the rows loaded earlier. They stay
                    // tracked, so their end dates and Funktion codes are still saved.
                    steuerarten = new[]
                    {
                        new Steuerarten
                        {
                            Bezeichnung = "Mehrwertsteuer, normal",
                            Kuerzel = "MwSt. 16% (2020)",
                            Gueltigkeit = new ZeitraumType
                                {Von = DateTime.Parse("2020-07-01"), Bis = DateTime.Parse("2020-12-31")},
                            Satz = 0.16,
                            MandantID = IdentityManager.ClientId,
                            Funktion = STEUERART_FUNKTION_MWST
                        },
                        new Steuerarten
                        {
                            Bezeichnung = "Mehrwertsteuer, normal",
                            Kuerzel = "MwSt. 19% (ab 2021)",
                            Gueltigkeit = new ZeitraumType {Von = DateTime.Parse("2021-01-01")},
                            Satz = 0.19,
                            MandantID = IdentityManager.ClientId,
                            Funktion = STEUERART_FUNKTION_MWST
                        },
                        new Steuerarten
                        {
                            Bezeichnung = "Mehrwertsteuer, ermäßigt",
                            Kuerzel = "MwSt. 5% (2020)",
                            Gueltigkeit = new ZeitraumType
                                {Von = DateTime.Parse("2020-07-01"), Bis = DateTime.Parse("2020-12-31")},
                            Satz = 0.05,
                            MandantID = IdentityManager.ClientId,
                            Funktion = STEUERART_FUNKTION_MWST_ERM
                        },
                        new Steuerarten
                        {
                            Bezeichnung = "Mehrwertsteuer, ermäßigt",
                            Kuerzel = "MwSt. 7% (ab 2021)",
                            Gueltigkeit = new ZeitraumType {Von = DateTime.Parse("2021-01-01")},
                            Satz = 0.07,
                            MandantID = IdentityManager.ClientId,
                            Funktion = STEUERART_FUNKTION_MWST_ERM
                        }
                    };
                    foreach (var s in steuerarten) db.Steuerarten.Add(s);
                }

                if (dbVer < 7)
                {
                    // Step 7 moves undeleted entries with a positive effort in either minute unit
                    // to the hour unit and stamps them as changed by "SYS". Only the unit field
                    // and the change stamp are written; Aufwand keeps its number.
                    var urls = db.EintraegeBase.Where(x => x.Aufwand.HasValue && x.Aufwand.Value > 0 &&
                                                           (x.AufwandEinheit == (int) AufwandEinheiten.Minuten ||
                                                            x.AufwandEinheit == (int) AufwandEinheiten.Minuten_4) &&
                                                           !x.TechDaten.Geloescht).ToArray();

                    foreach (var url in urls)
                    {
                        url.AufwandEinheit = (int) AufwandEinheiten.Stunden;
                        url.TechDaten.GeaendertDatum = DateTime.Now;
                        url.TechDaten.GeaendertUser = "SYS"; 
                    }
                }

                if (dbVer < 8)
                {
                    // Step 8 turns on FreezeLeistungen, with day 10, for every order configuration
                    // whose order type code is "AsAflex".
                    var ks = db.AuftraegeKonfig.Where(x => x.Auftrag.Typ.Kuerzel == "AsAflex").ToArray();
                    foreach (var k in ks)
                    {
                        k.FreezeLeistungen = true;
                        k.FreezeLeistungenDay = 10;
                    }
                }


                if (dbVer < 9)
                {
                    // Step 9, like step 5, acts only if some order row has InGe data, here by
                    // calling MerkmaleManager.CheckOrCreateBamfLidFelder.
                    if (db.Auftraege.Any(d => d.InGeDaten != null))
                        MerkmaleManager.CheckOrCreateBamfLidFelder(db, IdentityManager.ClientId);
                }


                if (dbVer < 11)
                {
                    // Step 11 goes through PermissionManager's singleton and does not receive this
                    // context.
                    PermissionManager.Instance.EnsureDefaultPermissions();
                }

                // A single SaveChanges stores all pending changes from steps 3 to 11, which EF
                // Core wraps in one transaction. If it throws, the version is not raised, and the
                // next open runs again from the old dbVer. Steps 1 and 2 were already saved.
                db.SaveChanges();

                var msg1 = "Anpassung Mandantenstammdaten: erfolgreich";
                Log.Info(msg1);

                // The version is stored only after the save above succeeds.
                App.ClientDbSettings.Version = DbVersion;
                App.ClientDbSettings.Save();

                MainModule.DeactivateSplashScreen();
            }

            // Responsibility reconciliation matches the client's internal Zustaendigkeiten rows to
            // the Zuständigkeitsarten values. A missing row is created, a single row has its name
            // and flags corrected, and duplicates are merged. The pass repeats until it changes
            // nothing.
            if (zustIsUpgradeRequired)
            {
                var msg = "BeginOpenMandant: Zuständigkeiten werden eingespielt...";
                Log.Info(msg);

                bool isModified;
                do
                {
                    // Categories are fetched lazily, at most once per pass, the first time a new
                    // responsibility needs one.
                    Kontaktefilter[]? cats = null;
                    // The query runs again on every pass, so it sees rows saved by the pass
                    // before.
                    var zuständigkeiten = db.Zustaendigkeiten.Where(m =>
                        m.MandantID == IdentityManager.ClientId & m.TechDaten.Geloescht == false &
                        m.IstIntern == true).OrderBy(m => m.Bezeichnung).ToArray();

                    isModified = false;

                    // Enum values are taken as integers. The range tests below work on these
                    // numbers.
                    foreach (int ZustInt in Enum.GetValues(typeof(Zuständigkeitsarten)))
                    {
                        var zeAr = (Zuständigkeitsarten) ZustInt;

                        var zustLst = zuständigkeiten.Where(a => a.InternArt == ZustInt)
                            .ToList();

                        if (!zustLst.Any())
                        {

                            FilterKategorieArten? KategorieArt;
                            var newZust = new Zustaendigkeiten
                            {
                                MandantID = IdentityManager.ClientId,
                                IstIntern = true,
                                InternArt = ZustInt,
                                TechDaten = new TechDatenType()
                            };
                            newZust.Bezeichnung =
                                EnumFunctions.GetEnumDescription((Zuständigkeitsarten) ZustInt, true);

                            // Ap maps to Sachbearbeiter, BA and BAF map to Lieferanten, and every
                            // other kind maps to ZustaendigkeitenNichtAPBA.
                            KategorieArt = zeAr switch
                            {
                                Zuständigkeitsarten.Ap => FilterKategorieArten.Sachbearbeiter,
                                Zuständigkeitsarten.BA or Zuständigkeitsarten.BAF => FilterKategorieArten.Lieferanten,
                                _ => FilterKategorieArten.ZustaendigkeitenNichtAPBA
                            };

                            // Party type by value, first matching case wins. For example, 5
                            // becomes a user, 21 and 40 become contacts, 250 becomes a contact
                            // person, and 100 falls to the default and becomes a user.
                            switch (ZustInt)
                            {
                                case < 21:
                                    newZust.IstBenutzer = true;

                                    break;

                                case 21:
                                    newZust.IstKontakt = true;

                                    break;

                                case < 60:
                                    newZust.IstKontakt = true;

                                    break;

                                case >= 200 and <= 300:
                                    newZust.IstKontaktAp = true;

                                    break;

                                default:
                                    newZust.IstBenutzer = true;

                                    break;
                            }

                            // Exactly one scope flag is set for values below 300: under 21
                            // measure, under 60 rehabilitation, under 150 order, under 200 group,
                            // under 300 contract. For example, 170 gets IstGruppenZust. Values of
                            // 300 or more get no scope flag.
                            switch (ZustInt)
                            {
                                case < 21:
                                    newZust.IstMaßnahmeZust = true;

                                    break;

                                case < 60:
                                    newZust.IstRehaZust = true;

                                    break;

                                case < 150:
                                    newZust.IstAuftragZust = true;

                                    break;

                                case < 200:
                                    newZust.IstGruppenZust = true;

                                    break;

                                case < 300:
                                    newZust.IstVertragZust = true;

                                    break;
                            }

                            if (KategorieArt != FilterKategorieArten.KeineListe)
                            {
                                if (cats == null)
                                {
                                    lock (db)
                                    {
                                        // Standard, undeleted categories with a positive kind that
                                        // are global or belong to this client, sorted by MandantID
                                        // descending. FirstOrDefault below takes the first row of
                                        // the wanted kind in this order.
                                        cats = db.Kontaktefilter.Where(k => (k.MandantID == null || k.MandantID == IdentityManager.ClientId) && k.IstStandard == true && k.KategorieArt > 0 && k.TechDaten.Geloescht == false).OrderByDescending(k => k.MandantID).ToArray();
                                    }
                                }

                                var cat = cats.Where(k => k.KategorieArt == (int) KategorieArt).FirstOrDefault();
                                // If no category of that kind exists, KontaktkategorieID is left
                                // unset.
                                if (cat != null) newZust.KontaktkategorieID = cat.ID;
                            }

                            db.Zustaendigkeiten.Add(newZust);
                            // A set isModified makes the loop save and then run another pass.
                            isModified = true;
                        }
                        else if (zustLst.Count == 1)
                        {
                            var z = zustLst.First();
                            // The stored name is compared with the enum description from the WPF
                            // converter and overwritten when they differ.
                            if (z.Bezeichnung !=
                                seltania.controlsWPF.ValueConverter.EnumToDiscriptionAttributeConverter.Instance.Convert(
                                    zeAr, null, typeof(Zuständigkeitsarten), null).ToString())
                            {
                                z.Bezeichnung = seltania.controlsWPF.ValueConverter.EnumToDiscriptionAttributeConverter
                                    .Instance.Convert(zeAr, null, typeof(Zuständigkeitsarten), null).ToString();
                                isModified = true;
                            }

                            // Counts how many scope flags are set. More than one triggers a reset
                            // to the single flag that matches InternArt, using the same ranges as
                            // for new rows.
                            var zustAnzahl = 0;
                            if (z.IstMaßnahmeZust) zustAnzahl++;
                            if (z.IstRehaZust) zustAnzahl++;
                            if (z.IstAuftragZust) zustAnzahl++;
                            if (z.IstGruppenZust) zustAnzahl++;
                            if (z.IstVertragZust) zustAnzahl++;

                            if (zustAnzahl > 1)
                            {
                                isModified = true;
                                switch (z.InternArt)
                                {
                                    case < 21:
                                        z.IstMaßnahmeZust = true;
                                        z.IstRehaZust = false;
                                        z.IstAuftragZust = false;
                                        z.IstGruppenZust = false;
                                        z.IstVertragZust = false;

                                        break;

                                    case < 60:
                                        z.IstMaßnahmeZust = false;
                                        z.IstRehaZust = true;
                                        z.IstAuftragZust = false;
                                        z.IstGruppenZust = false;
                                        z.IstVertragZust = false;

                                        break;

                                    case < 150:
                                        z.IstMaßnahmeZust = false;
                                        z.IstRehaZust = false;
                                        z.IstAuftragZust = true;
                                        z.IstGruppenZust = false;
                                        z.IstVertragZust = false;

                                        break;

                                    case < 200:
                                        z.IstMaßnahmeZust = false;
                                        z.IstRehaZust = false;
                                        z.IstAuftragZust = false;
                                        z.IstGruppenZust = true;
                                        z.IstVertragZust = false;

                                        break;

                                    case < 300:
                                        z.IstMaßnahmeZust = false;
                                        z.IstRehaZust = false;
                                        z.IstAuftragZust = false;
                                        z.IstGruppenZust = false;
                                        z.IstVertragZust = true;

                                        break;
                                }
                            }

                            // A row marked as both user and contact has its party flags reset by
                            // value. For example, value 30 becomes a contact only, and value 10
                            // becomes a user only.
                            if (z.IstBenutzer & z.IstKontakt)
                            {
                                isModified = true;
                                switch (ZustInt)
                                {
                                    case < 21:
                                        z.IstKontaktAp = false;
                                        z.IstKontakt = false;
                                        z.IstBenutzer = true;

                                        break;

                                    case 21:
                                        z.IstKontaktAp = false;
                                        z.IstKontakt = true;
                                        z.IstBenutzer = false;

                                        break;

                                    case < 60:
                                        z.IstKontaktAp = false;
                                        z.IstKontakt = true;
                                        z.IstBenutzer = false;

                                        break;

                                    case > 200 and < 300:
                                        z.IstKontaktAp = true;
                                        z.IstKontakt = false;
                                        z.IstBenutzer = false;

                                        break;

                                    default:
                                        z.IstKontaktAp = false;
                                        z.IstKontakt = false;
                                        z.IstBenutzer = true;

                                        break;
                                }
                            }
                        }
                        else
                        {
                            // Duplicates are merged into the row with the lowest ID. For example,
                            // with IDs 7, 12 and 15, ZustaendigkeitenBase rows pointing at 12 or
                            // 15 are repointed to 7, and rows 12 and 15 are deleted.
                            var z = zustLst.OrderBy(x => x.ID).First();
                            zustLst.Remove(z);
                            var ToRemoveIDs = zustLst.Select(x => x.ID).ToList();
                            var towUpdate = db.ZustaendigkeitenBase.Where(zb => ToRemoveIDs.Contains(zb.ZustaendigkeitID)).ToArray();
                            foreach (var zb in towUpdate) zb.ZustaendigkeitID = z.ID;

                            foreach (var zToRemove in zustLst)
                            {
                                db.Remove(zToRemove);
                                isModified = true;
                            }
                        }
                    }

                    // Saving only on change keeps a clean pass from writing anything. The loop
                    // then ends because isModified is false.
                    if (isModified) db.SaveChanges();

                    // Set in memory on every pass; it is written to storage by the settings save
                    // at the end.
                    App.ClientDbSettings.VersionZuständigkeitsarten = ZuständigkeitenEinstellungen.Version;
                } while (isModified);
            }


            // School qualifications are copied only when the client has none of its own. Each
            // global, internal, undeleted row gets a client-owned copy, and the cached list is
            // cleared so it loads again.
            if (schlIsUpgradeRequired)
            {
                var msg = "BeginOpenMandant: Schulabschlüsse werden  eingespielt...";
                Log.Info(msg);
                var isModified = false;

                if (!db.Schulabschluesse.Where(sa => sa.MandantID == IdentityManager.ClientId).Any())
                {
                    foreach (var Schul in db.Schulabschluesse.Where(sa =>
                        sa.MandantID == null && sa.IstIntern && sa.TechDaten.Geloescht == false).ToArray())
                    {
                        var SchulNeu = new Schulabschluesse
                        {
                            MandantID = IdentityManager.ClientId,
                            EmawBildungsabschluss = Schul.EmawBildungsabschluss,
                            Reihenfolge = Schul.Reihenfolge,
                            Bezeichnung = Schul.Bezeichnung
                        };
                        db.Schulabschluesse.Add(SchulNeu);
                    }

                    isModified = true;
                    Listings.ClearCache(CachedListToClear.Schulabschlüsse);
                }

                if (isModified) db.SaveChanges();

                // Set to 1 even when the client already had rows and nothing was copied, so the
                // check does not run again.
                App.ClientDbSettings.VersionSchulabschlüsse = 1;
            }

            // Stores the responsibility and school-qualification versions. The main version was
            // already stored inside its own block.
            App.ClientDbSettings.Save();
        }

        return c;
    }

    /// <summary>
    /// Blocks the calling thread behind a splash screen, checking every five seconds whether
    /// DataManager still reports a lock on the client, and hides the splash once the lock is gone.
    /// </summary>
    private static void WaitUntilUnlock(Mandanten ActMandant)
    {
        MainModule.ActivateSplashScreen(
            "Der Mandant ist aufgrund einer Datenbankstruktur-Anpassung temporär gesperrt. Bitte warten...");
        do
        {
            Thread.Sleep(5000);
            Thread.Yield();
        } while (DataManager.HasLock(ActMandant));

        MainModule.DeactivateSplashScreen();
    }

    /// <summary>
    /// Reads all undeleted bank accounts of the client that have a usage value. It returns the
    /// first whose usage flags include every bit of the requested usage, otherwise the first with
    /// the Haupt flag, otherwise null. There is no OrderBy, so "first" follows the order the
    /// database returns.
    /// </summary>
    public static async Task<Bankverbindungen?> GetBankverbindung(BankverbindungNutzungsart Nutzungsart)
    {
        // The context is disposed asynchronously in the finally block, whether the query succeeds
        // or throws.
        var db = ConnectionManager.NewDataContext();

        try
        {
            var banken = await db.Bankverbindungen.Where(x =>
                x.FirmaID == IdentityManager.ClientId && x.NutzungsartID.HasValue && x.TechDaten.Geloescht == false)
                .ToArrayAsync();
            // HasFlag needs all bits of the argument. A request made of two flags matches only
            // accounts carrying both.
            var bank = banken.FirstOrDefault(x =>
                ((BankverbindungNutzungsart) x.NutzungsartID.Value).HasFlag(Nutzungsart));
            return bank ?? banken.FirstOrDefault(x => ((BankverbindungNutzungsart) x.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Haupt));
        } finally
        {
            if (db != null) await db.DisposeAsync();
        }
    }

    /// <summary>
    /// Loads competences that are global or belong to the client, sorted by name, and wraps each in
    /// a KompetenzModel for the given order type, which defaults to Unbekannt.
    /// </summary>
    public static async Task<KompetenzModel[]> LoadKompetenzenAsync(Auftragstyp auftragsTyp = Auftragstyp.Unbekannt)
    {
        var db = ConnectionManager.NewDataContext();

        try
        {
            // A row is kept if it is global and has an EnumID, even when marked deleted, or if it
            // is not marked deleted. For example, a deleted global row with an EnumID stays in the
            // result, while a deleted client row is dropped.
            var k = await db.Kompetenzen.AsNoTracking().Where(x =>
                    (x.MandantID == null || x.MandantID == IdentityManager.ClientId) &&
                    ((x.EnumID.HasValue && x.MandantID == null) ||
                     !x.TechDaten.Geloescht)).OrderBy(x => x.Bezeichnung)
                .ToArrayAsync();
            // Only the query runs asynchronously; the models are built in memory after it returns.
            return k.Select(x => new KompetenzModel(x, auftragsTyp)).ToArray();
        } finally
        {
            if (db != null) await db.DisposeAsync();
        }
    }
}
