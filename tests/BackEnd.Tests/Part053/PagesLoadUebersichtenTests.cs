using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.data;
using Priletra.emaw.data.EntityClasses;
using Emaw = Priletra.emaw.data.ValueTypeClasses;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;
using static BackEnd.Tests.Part053.PagesLoadAuftragTests;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The overview pages' loads (issue 38): qualification log, action items, library overview,
/// activations, markings and the eM@w exchange server's messages, on the SQLite replacement of the
/// program's ConnectionManager (the exchange server's context on its own SQLite database). Pages
/// and their row view models are WPF types and cannot be created here: each test runs the queries
/// as the page's LoadDataAsync runs them and checks the rows it builds its partial data from.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class PagesLoadUebersichtenTests
{
    // saving stamps the audit dates with the clock: an entry's own dates are written past it
    private static void Datieren(Priletra.life.data.QlDataContext db, object Entity, DateTime Erstellt, DateTime? Geaendert = null)
    {
        var TechDaten = db.Entry(Entity).Reference("TechDaten").TargetEntry!.Metadata;
        string Spalte(string Name) => TechDaten.FindProperty(Name)!.GetTableColumnMappings().First().Column.Name;
        string Tabelle = TechDaten.FindProperty("ErstelltDatum")!.GetTableColumnMappings().First().TableMapping.Table.Name;
        db.Database.ExecuteSqlRaw($"UPDATE \"{Tabelle}\" SET \"{Spalte("ErstelltDatum")}\" = {{0}}, \"{Spalte("GeaendertDatum")}\" = {{1}} WHERE ID = {{2}}",
            Erstellt, Geaendert, db.Entry(Entity).Property("ID").CurrentValue!);
    }

    [Fact]
    public void The_qualification_log_gives_the_entries_of_the_orders_registrations_made_or_changed_in_the_period()
    {
        using var database = new ConnectionManagerSqlite();
        int[] TvIDs;
        using (var db = Db())
        {
            var auftrag = Auftrag("BvB");
            var person = new Mitglieder { Name = new NameType { Vorname = "Erika", Nachname = "Muster" }, TechDaten = new TechDatenType() };
            Teilnahmeverlauf tv = new() { Teilnehmer = person, Auftrag = auftrag, Zeitraum = new ZeitraumType(), FoerderZeitraum = new ZeitraumType(), TechDaten = new TechDatenType() },
                             andere = new() { Teilnehmer = person, Zeitraum = new ZeitraumType(), FoerderZeitraum = new ZeitraumType(), TechDaten = new TechDatenType() };
            EintraegeGespraechsnotizen Gespräch(Teilnahmeverlauf Verlauf, string Thema, string Dauer = null) => new()
            {
                Teilnahmeverlauf = Verlauf, Thema = Thema, Eintrag = "", Dauer = Dauer, Datum = new DateTime(2026, 3, 2), Handlungsbedarf = new HandlungsbedarfType(), TechDaten = new TechDatenType()
            };
            Testergebnisse Test(string Bezeichnung, bool Geloescht = false) => new()
            {
                Teilnahmeverlauf = tv, Bezeichnung = Bezeichnung, Kategorie = "Deutsch", Datum = new DateTime(2026, 3, 9), Handlungsbedarf = new HandlungsbedarfType(), TechDaten = new TechDatenType { Geloescht = Geloescht }
            };
            var entries = new object[] { Gespräch(tv, "Erstgespräch", "30 min"), Gespräch(tv, "Alt"), Gespräch(andere, "Andere Teilnahme"), Test("Lesetest"), Test("Gelöscht", Geloescht: true) };
            db.AddRange(tv, andere);
            db.AddRange(entries);
            db.SaveChanges();
            Datieren(db, entries[0], new DateTime(2026, 1, 5), new DateTime(2026, 3, 2));
            Datieren(db, entries[1], new DateTime(2026, 1, 5));
            foreach (var entry in entries.Skip(2))
                Datieren(db, entry, new DateTime(2026, 3, 9));
            TvIDs = [tv.ID];
        }

        // ChangesOverviewPage.LoadDataAsync for March 2026 (its conversation notes and test results)
        using var context = Db();
        DateTime Von = new(2026, 3, 1), Bis = new(2026, 4, 1);
        var Gespräche = context.EintraegeGespraechsnotizen.AsNoTracking()
            .Where(e => e.TechDaten.Geloescht == false && TvIDs.Contains(e.TeilnahmeverlaufID) &&
                        (e.TechDaten.GeaendertDatum ?? e.TechDaten.ErstelltDatum) >= Von && (e.TechDaten.GeaendertDatum ?? e.TechDaten.ErstelltDatum) < Bis)
            .Select(e => new { e.ID, TVID = e.TeilnahmeverlaufID, TnName = e.Teilnahmeverlauf.Teilnehmer.Name, e.TechDaten, e.Handlungsbedarf, Von = e.Datum, Bezeichnung = e.Thema, Bemerkungen = e.Dauer }).ToArray();
        var Tests = context.Testergebnisse.AsNoTracking()
            .Where(e => e.TechDaten.Geloescht == false && (e.TechDaten.GeaendertDatum ?? e.TechDaten.ErstelltDatum) >= Von && (e.TechDaten.GeaendertDatum ?? e.TechDaten.ErstelltDatum) < Bis)
            .Where(e => TvIDs.Contains(e.TeilnahmeverlaufID))
            .Select(e => new { e.ID, TVID = e.TeilnahmeverlaufID, TnName = e.Teilnahmeverlauf.Teilnehmer.Name, e.TechDaten, Von = e.Datum, e.Bezeichnung, Bemerkungen = e.Kategorie }).ToArray();

        Assert.Equal(("Erstgespräch", "30 min", "Erika Muster"), (Assert.Single(Gespräche).Bezeichnung, Gespräche[0].Bemerkungen, Gespräche[0].TnName.ToString(NameType.NameFormat.VornameNachname)));
        Assert.Equal(("Lesetest", "Deutsch"), (Assert.Single(Tests).Bezeichnung, Tests[0].Bemerkungen));
    }

    [Fact]
    public void The_action_items_page_gives_the_pending_items_due_by_the_date_of_which_the_user_is_in_charge()
    {
        using var database = new ConnectionManagerSqlite();
        const int User = 5, Beratung = 3;
        DateTime Bis = new(2026, 3, 31);
        using (var db = Db())
        {
            Teilnahmeverlauf tv = new() { Zeitraum = new ZeitraumType(), FoerderZeitraum = new ZeitraumType(), TechDaten = new TechDatenType() };
            EintraegeVerlaufsErfolgskontrolle Eintrag(string Thema, int Status, DateTime Datum, int Art, int? UserID = null) => new()
            {
                Teilnahmeverlauf = tv, Thema = Thema, Eintrag = "", Datum = Datum, TechDaten = new TechDatenType(),
                Handlungsbedarf = new HandlungsbedarfType { Status = Status, Datum = Datum, ZustaendigkeitArt = Art, ZustaendigkeitUser = UserID }
            };
            int offen = (int)HandlungsbedarfStatus.BedarfBesteht;
            db.AddRange(Eintrag("Selbst", offen, new DateTime(2026, 3, 20), 0, User), Eintrag("Als Beratung", offen, new DateTime(2026, 3, 10), Beratung),
                Eintrag("Erledigt", (int)HandlungsbedarfStatus.Erledigt, new DateTime(2026, 3, 1), 0, User), Eintrag("Andere Person", offen, new DateTime(2026, 3, 1), 0, 9),
                Eintrag("Später", offen, new DateTime(2026, 4, 2), 0, User), Eintrag("Fremde Zuständigkeit", offen, new DateTime(2026, 3, 1), 8),
                new TeilnehmerZustaendigkeiten { Teilnahmeverlauf = tv, ZustaendigkeitID = Beratung, MitarbeiterID = User, Zeitraum = new ZeitraumType(), TechDaten = new TechDatenType() });
            db.SaveChanges();
        }

        // HandlungsbedarfOverviewPage.LoadDataAsync (its progress checks)
        using var context = Db();
        int Offen = (int)HandlungsbedarfStatus.BedarfBesteht;
        var Fällig = context.EintraegeVerlaufsErfolgskontrolle.AsNoTracking().Where(e => e.TechDaten.Geloescht == false && e.Handlungsbedarf.Status == Offen &&
                (e.Handlungsbedarf.Datum <= Bis) &&
                ((e.Handlungsbedarf.ZustaendigkeitArt == 0 && e.Handlungsbedarf.ZustaendigkeitUser == User) ||
                 (e.Handlungsbedarf.ZustaendigkeitArt > 0 && context.TeilnehmerZustaendigkeiten.Any(z => z.TeilnahmeverlaufID == e.TeilnahmeverlaufID &&
                    z.ZustaendigkeitID == e.Handlungsbedarf.ZustaendigkeitArt && z.MitarbeiterID == User && z.TechDaten.Geloescht == false))))
            .OrderBy(e => e.Handlungsbedarf.Datum).ToArray();

        Assert.Equal(["Als Beratung", "Selbst"], Fällig.Select(e => e.Thema));
    }

    [Fact]
    public void The_library_overview_gives_every_live_version_of_the_clients_files_with_its_folder_and_category()
    {
        using var database = new ConnectionManagerSqlite();
        using (var db = Db())
        {
            Dokumentkategorien Kategorie(string Name, int Mandant) => new() { Bezeichnung = Name, Beschreibung = "", MandantenId = Mandant, TechDaten = new TechDatenType() };
            Dokumente Datei(string Name, Dokumentkategorien Kategorie) => new()
            {
                Bezeichnung = Name, StatusText = "", Tags = "", Beschreibung = "", TechDaten = new TechDatenType(),
                Pfad = new DokumentPfade { Bezeichnung = Kategorie.Bezeichnung, Dokumentkategorien = Kategorie, L = 1, R = 2, TechDaten = new TechDatenType() }
            };
            DokumenteMeta Version(Dokumente Datei, int Nr, int Groesse, bool Geloescht = false) => new()
            {
                Dokument = Datei, Version = Nr, Groesse = Groesse, Daten = new DokumenteDaten { Daten = [] }, ArbeitsbereichDomain = "", ArbeitsbereichFilename = "",
                ArbeitsbereichHost = "", ArbeitsbereichPath = "", ArbeitsbereichUsername = "", TechDaten = new TechDatenType { Geloescht = Geloescht }
            };
            var datei = Datei("Mietvertrag.pdf", Kategorie("Verträge", 0));
            db.AddRange(Version(datei, 1, 100), Version(datei, 2, 120), Version(datei, 3, 130, Geloescht: true), Version(Datei("Anderer.pdf", Kategorie("Fremd", 4)), 1, 50));
            db.SaveChanges();
        }

        // BibliothekenOverviewPage.LoadDataAsync (ShowAll off)
        using var context = Db();
        var Versionen = context.DokumenteMeta
            .Where(m => m.TechDaten.Geloescht == false && m.Dokument.TechDaten.Geloescht == false && m.Dokument.Pfad.TechDaten.Geloescht == false &&
                        m.Dokument.Pfad.Dokumentkategorien.TechDaten.Geloescht == false && m.Dokument.Pfad.Dokumentkategorien.MandantenId == 0)
            .OrderBy(m => m.ID).Skip(0).Take(100)
            .Select(m => new { Meta = m, m.Dokument, m.Dokument.Pfad, m.Dokument.Pfad.Dokumentkategorien }).ToArray();

        Assert.Equal([(1, 100), (2, 120)], Versionen.Select(v => (v.Meta.Version, v.Meta.Groesse)));
        Assert.All(Versionen, v => Assert.Equal(("Verträge", "Mietvertrag.pdf", true), (v.Dokumentkategorien.Bezeichnung, v.Dokument.Bezeichnung, v.Pfad.L == 1)));
    }

    [Fact]
    public void The_activations_page_gives_the_live_activations_with_their_live_database_registrations()
    {
        using var database = new ConnectionManagerSqlite();
        using (var db = Db())
        {
            PriletraAktivierungsnummern Nummer(string Nr, bool Geloescht = false) => new() { Aktivierungsnummer = Nr, AktivierungsSec = "geheim", Aktivierungszeitraum = new ZeitraumType(), TechDaten = new TechDatenType { Geloescht = Geloescht } };
            var datenbank = new PriletraVerträgeDatenbanken { Bezeichnung = "Kunde 4711", DbName = "kunde4711", TechDaten = new TechDatenType() };
            PriletraAktivierungsnummernDbReg Reg(PriletraAktivierungsnummern Nummer, string Name, bool Geloescht = false) => new() { Aktivierungsnummer = Nummer, Datenbank = datenbank, Bezeichnung = Name, Anzeigename = Name, TechDaten = new TechDatenType { Geloescht = Geloescht } };
            PriletraAktivierungsnummern a = Nummer("A-1"), b = Nummer("B-2");
            db.AddRange(Reg(a, "Hauptdatenbank"), Reg(a, "Alt", Geloescht: true), Reg(b, "Schulung"), Nummer("Gelöscht", Geloescht: true));
            db.SaveChanges();
        }

        // AktivierungenPage.LoadDataAsync, first batch
        using var context = Db();
        var Nummern = context.PriletraAktivierungsnummern.Where(x => x.TechDaten.Geloescht == false).OrderBy(x => x.ID).Skip(0).Take(100)
            .Select(x => new { Nummer = x, Kunde = context.Verträge.Where(v => v.VertragsNr == x.VertragsNr && v.Version == x.VertragVersion).Select(v => v.Kunde.Anzeigename).FirstOrDefault() }).ToArray();
        int[] IDs = Nummern.Select(x => x.Nummer.ID).ToArray();
        var Regs = context.PriletraAktivierungsnummernDbReg.Include(x => x.Datenbank).Where(x => IDs.Contains(x.AktivierungsnummerID) && x.TechDaten.Geloescht == false).ToArray();

        Assert.Equal([("A-1", "Hauptdatenbank"), ("B-2", "Schulung")],
            Nummern.Select(x => (x.Nummer.Aktivierungsnummer, Assert.Single(Regs, r => r.AktivierungsnummerID == x.Nummer.ID).Bezeichnung)));
        Assert.All(Nummern, x => Assert.Null(x.Kunde));
    }

    [Fact]
    public void The_markings_page_gives_the_clients_live_markings_usable_everywhere_when_they_name_no_use()
    {
        using var database = new ConnectionManagerSqlite();
        using (var db = Db())
        {
            EntryCategories Kategorie(string Name, int Mandant = 0, long? Nutzung = null, bool Geloescht = false) => new() { Bezeichnung = Name, MandantID = Mandant, Nutzung = Nutzung, Farbe = "", TechDaten = new TechDatenType { Geloescht = Geloescht } };
            db.AddRange(Kategorie("Wichtig", Nutzung: 1), Kategorie("Alt"), Kategorie("Fremd", Mandant: 2), Kategorie("Gelöscht", Geloescht: true));
            db.SaveChanges();
        }

        // CategoryEditPage.LoadDataAsync (first commit): the client's markings, an unset use taken as all
        using var context = Db();
        var data = context.EntryCategories.OfType<EntryCategories>().Where(cat => cat.MandantID == 0 && cat.TechDaten.Geloescht == false).OrderBy(x => x.ID).ToArray();
        foreach (var entry in data)
            entry.Nutzung ??= 0xFFFF;

        Assert.Equal([("Wichtig", 1L), ("Alt", 0xFFFFL)], data.Select(x => (x.Bezeichnung, x.Nutzung!.Value)));
    }

    [Fact]
    public void The_exchange_servers_messages_page_gives_the_providers_and_the_messages_the_search_selects_newest_first()
    {
        using var connection = new SqliteConnection("DataSource=:memory:");
        connection.Open();
        QualliemawdataDataContext Emaw() => new(new DbContextOptionsBuilder<QualliemawdataDataContext>().UseSqlite(connection).Options);
        using (var db = Emaw())
        {
            db.Database.EnsureCreated();
            var quelle = new QuellProvider { Provider = "seltania", APAnrede = "", APName = "", APVorname = "", Connector = "ftp", Bezeichnung = "seltania" };
            var ziel = new ZielProvider { Provider = "seltania", APAnrede = "", APName = "", APVorname = "", Connector = "ftp", Bezeichnung = "seltania" };
            Metadaten Nachricht(string Name, DateTime Datum, int Status) => new()
            {
                Datum = Datum, Ereignisart = "Teilnehmerdaten", Dateiname = Name + ".xml", MimeType = "text/xml", EreignisID = Guid.NewGuid().ToString(), Status = Status,
                QuellProvider = quelle, ZielProvider = ziel, Kunde = new Emaw.KundeTyp { Kundennummer = "123A456789", Name = Name, Vorname = "Erika" },
                Massnahme = new Emaw.MassnahmeTyp { Bezeichnung = "Kurs", Massnahmenummer = new Emaw.MRF("123/4567/24") },
                Traeger = new Emaw.TraegerTyp { Teilverfahren = "1", Traegernummer = new Emaw.TRF("123/45/1"), Bezeichnung = new Emaw.BezeichnungTyp { Name = "Träger" } }
            };
            db.Metadaten.AddRange(Nachricht("Muster", new DateTime(2026, 3, 1), 2), Nachricht("Mustermann", new DateTime(2026, 3, 5), 8),
                Nachricht("Muster", new DateTime(2026, 3, 6), 99), Nachricht("Schmidt", new DateTime(2026, 3, 7), 2));
            db.SaveChanges();
        }

        // EreignissePage.LoadDataAsync with a search for "muster" in the checked statuses
        var Search = new MessageViewModel.SearchClass { Count = 5000, Status = [2, 8], Zeitraum = new(), SearchTXT = ["muster"] };
        using var context = Emaw();
        var Provider = context.ExterneProvider.AsNoTracking().ToArray();
        var Status = Search.Status.ToArray();
        IQueryable<Metadaten> Query = context.Metadaten.Include(m => m.Dateilog).Include(m => m.QuellProvider).Include(m => m.ZielProvider).Where(m => Status.Contains(m.Status));
        foreach (var Wort in Search.SearchTXT)
            Query = Query.Where(m => m.Kunde.Name.ToLower().Contains(Wort) || m.Kunde.Vorname.ToLower().Contains(Wort) ||
                                     m.Massnahme.Bezeichnung.ToLower().Contains(Wort) || m.Ereignisart.ToLower().Contains(Wort) || m.Dateiname.ToLower().Contains(Wort));
        var Messages = Query.OrderByDescending(m => m.Datum).AsSplitQuery().AsEnumerable().Take(Search.Count).ToArray();

        Assert.Equal(2, Provider.Length);
        Assert.Equal(["Mustermann", "Muster"], Messages.Select(m => m.Kunde.Name));
        Assert.All(Messages, m => Assert.Equal("seltania", m.QuellProvider.Provider));
    }
}
