/*
 * Builds an in-memory SQLite database with two participations and drives a report the way the page
 * does. It sets the participation through the private TvID field, calls LoadNewData on every
 * section, then calls GetData on each shown section in Reihenfolge order. Open seeds the shared
 * rows plus any extra entities a test passes in. Report wires three sections into the first group,
 * and Print collects each section's rows and checks their exact type. The tests add and set
 * filters only after loading, then compare the printed rows.
 */
using System.Reflection;
using BackEnd.Tests.Part050;
using Microsoft.Data.Sqlite;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// A report over one participation, as the report page (BerichtCreatePage) builds it: loading hands the report the
/// participation and lets every section load its choices (LoadNewData), printing asks each shown section of each
/// group, in its order, for its rows (GetData) and writes them into a table of the section's row type; here on the
/// SQLite replacement of 050, with sections for the lower-secondary certificate, test results and lessons held.
/// (The master data section reads the reference number kinds through MainModule, which needs WPF, on creation.)
/// </summary>
[Collection("connect.core statics")]
public class BerichtSectionsTests
{
    /// <summary>
    /// Tv is the participation the report is about; OtherTv holds look-alike rows that must never
    /// appear, which proves that every section filters by participation.
    /// </summary>
    private const int Tv = 7, OtherTv = 8;

    /// <summary>
    /// Each call opens a new context on the same open connection, so rows saved through one context
    /// are seen by the next; the in-memory database lives only as long as that connection stays
    /// open.
    /// </summary>
    private static QlDataContext Db(SqliteConnection Connection) => new(QlDataContextTests.SqliteOptions(Connection)) { UserAcronym = "TST" };

    // one participation and what it holds; another participation's rows and a deleted row
    private static SqliteConnection Open(params object[] More)
    {
        // Foreign keys are off so that rows can name participants, clients and staff that are
        // never inserted.
        var connection = new SqliteConnection("Data Source=:memory:;Foreign Keys=False");
        connection.Open();
        using var db = Db(connection);
        // A fresh in-memory database is empty, so the schema is built from the context's model
        // first.
        db.Database.EnsureCreated();
        // an order of the client logged in (none here: client 0), whose test categories the section offers
        var auftrag = new Auftraege { Anzeigename = "BvB", Leistungstitel = "BvB", Eigenschaften = "", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "" };
        db.Add(auftrag);
        // The order is saved on its own first so that its generated ID exists before the
        // participations refer to it.
        db.SaveChanges();
        // For Tv, the certificate section finds a failed first exam (4.7) and a passed repeat
        // (3.4). The test section finds two live tests in Deutsch and Mathe plus a deleted Mathe
        // test. The lesson section finds one lesson. OtherTv gets one row of each kind.
        db.AddRange(
            new Teilnahmeverlauf { ID = Tv, AuftragID = auftrag.ID },
            new Teilnahmeverlauf { ID = OtherTv, AuftragID = auftrag.ID },
            new Massnahmeziele { TeilnahmeverlaufID = Tv, HSAvorgesehen = true },
            new Pruefungsergebnisse { TeilnahmeverlaufID = Tv, Pruefungsart = (int)Prüfungsarten.HSAPrüfung, Datum = new DateTime(2025, 6, 2), Note = 4.7, Status = (int)Prüfungsstatus.nichtBestanden },
            new Pruefungsergebnisse { TeilnahmeverlaufID = Tv, Pruefungsart = (int)Prüfungsarten.HSAPrüfungWdh, Datum = new DateTime(2025, 9, 1), Note = 3.4, Status = (int)Prüfungsstatus.bestanden },
            new Pruefungsergebnisse { TeilnahmeverlaufID = Tv, Pruefungsart = (int)Prüfungsarten.Zwischenprüfung, Datum = new DateTime(2025, 10, 1), Note = 1.0 },
            new Pruefungsergebnisse { TeilnahmeverlaufID = OtherTv, Pruefungsart = (int)Prüfungsarten.HSAPrüfung, Datum = new DateTime(2025, 7, 1), Note = 2.0 },
            new Testergebnisse { TeilnahmeverlaufID = Tv, Datum = new DateTime(2025, 3, 5), Bezeichnung = "Lesetest", Kategorie = "Deutsch", Testwert = 70 },
            new Testergebnisse { TeilnahmeverlaufID = Tv, Datum = new DateTime(2025, 3, 1), Bezeichnung = "Rechentest", Kategorie = "Mathe", Testwert = 80, Testurteil = "gut" },
            new Testergebnisse { TeilnahmeverlaufID = Tv, Datum = new DateTime(2025, 3, 9), Bezeichnung = "Gelöscht", Kategorie = "Mathe", TechDaten = new TechDatenType { Geloescht = true } },
            new Testergebnisse { TeilnahmeverlaufID = OtherTv, Datum = new DateTime(2025, 3, 2), Bezeichnung = "Anderer", Kategorie = "Mathe" },
            new Unterrichtsdurchführung { TeilnahmeverlaufID = Tv, Thema = "Bruchrechnung", LehrkraftQL5 = "Frau Sommer", Lerninhalte = "Kürzen", UE = new UnterrichtszeitType { UE = 2, Zeitraum = new ZeitraumType(new DateTime(2025, 3, 3, 8, 0, 0), new DateTime(2025, 3, 3, 9, 30, 0)) } },
            new Unterrichtsdurchführung { TeilnahmeverlaufID = OtherTv, Thema = "Anderer Unterricht", UE = new UnterrichtszeitType { UE = 1, Zeitraum = new ZeitraumType(new DateTime(2025, 3, 4, 8, 0, 0), null) } });
        // A test's extra rows, such as placements or planned measures, are saved together with the
        // base rows.
        db.AddRange(More);
        db.SaveChanges();
        // The connection is returned open; disposing it in the test drops the whole database.
        return connection;
    }

    private static (BerichtObject Report, BerichtHauptschulabschlussModule Hauptschulabschluss, BerichtTestergebnisseModule Tests, BerichtUnterrichteModule Unterrichte) Report(QlDataContext db)
    {
        // The same context is given to the report here and later to LoadNewData and GetData.
        var report = new BerichtObject { db = db };
        // A new report already has at least one group; all three sections go into it, so Print
        // walks them in one group.
        var gruppe = report.Modulgruppen.First();
        // The repeat exam is hidden, so the first test expects Show_WdhPruefung false while
        // WdhNote is still filled with 3.4.
        var hsa = new BerichtHauptschulabschlussModule(gruppe) { IsWdhPruefungSichtbar = false };
        // Category and test value are shown; the first test expects "Mathe" and 80 in the row.
        var tests = new BerichtTestergebnisseModule(gruppe) { IsKategorieSichtbar = true, IsTestwertSichtbar = true };
        var unterrichte = new BerichtUnterrichteModule(gruppe);
        // A section is constructed with its group but is only part of it once Add is called.
        gruppe.Add(hsa);
        gruppe.Add(tests);
        gruppe.Add(unterrichte);

        // the page's load: the participation, then every section's choices
        typeof(BerichtObject).GetField("TvID", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(report, Tv);
        // Loading fills each section's choices, for example the category list that the test
        // section offers.
        foreach (var modul in report.Modulgruppen.SelectMany(g => g.Children))
            modul.LoadNewData(db);
        return (report, hsa, tests, unterrichte);
    }

    // the page's print: each shown section of each group in its order, its rows checked against its row type
    private static Dictionary<Berichtsmodul, object[]> Print(BerichtObject Report, QlDataContext db)
    {
        // Only sections whose Anzeigen is true print, in Reihenfolge order. Keying the dictionary
        // by section instance lets tests look up rows through the sections that Report returned.
        // Cast to object lets sections with different row types share one dictionary.
        var rows = Report.Modulgruppen.SelectMany(g => g.Children.Where(x => x.Anzeigen).OrderBy(x => x.Reihenfolge))
            .ToDictionary(m => m, m => m.GetData(db).Cast<object>().ToArray());
        foreach (var (modul, data) in rows)
            Assert.All(data, row => Assert.IsType(modul.GetDataType, row));
        return rows;
    }

    [Fact]
    public void Each_section_gives_the_rows_of_the_reports_participation_and_the_chosen_category_only()
    {
        using var connection = Open();
        using var db = Db(connection);
        var (report, hsa, tests, unterrichte) = Report(db);
        // the user picks one of the categories the section loaded
        var kategorie = (BerichtsmodulTextAuswahlFilter)tests.Add(tests.GetPossibleFilter.Single(f => f.Bezeichnung == "Kategorie"));
        // Three Mathe rows exist, yet the list holds each name once; Order() makes the check
        // independent of load order.
        Assert.Equal(["Deutsch", "Mathe"], kategorie.AuswahlListe.Order());
        kategorie.Selected = "Mathe";

        var rows = Print(report, db);

        var abschluss = Assert.IsType<BerichtHauptschulabschlussModule.DataClass>(Assert.Single(rows[hsa]));
        // PrfNote and the "nicht bestanden" status come from the failed first exam. ErwerbHSA
        // matches the goal row seeded with HSAvorgesehen true.
        Assert.Equal((true, 4.7, "nicht bestanden", true, true), (abschluss.ErwerbHSA, abschluss.PrfNote, abschluss.PrfStatusString, abschluss.Show_Pruefung, abschluss.PrfVorhanden));
        // The repeat exam's grade and status are still read even though IsWdhPruefungSichtbar
        // hides it.
        Assert.Equal((3.4, "bestanden", false), (abschluss.WdhNote, abschluss.WdhStatusString, abschluss.Show_WdhPruefung));
        var test = Assert.IsType<BerichtTestergebnisseModule.DataClass>(Assert.Single(rows[tests]));
        // Rechentest is Tv's only live Mathe test. Lesetest drops out by category, the deleted
        // test by its flag, and the other participation's test by its ID.
        Assert.Equal(("Rechentest", "Mathe", 80.0, null, false), (test.Bezeichnung, test.Kategorie, test.Testwert, test.Ergebnis, test.Show_Ergebnis));
        var unterricht = Assert.IsType<BerichtUnterrichteModule.DataClass>(Assert.Single(rows[unterrichte]));
        // The lesson's topic arrives as Bezeichnung, and its UE of 2 arrives as a double.
        Assert.Equal(("Bruchrechnung", "Frau Sommer", "Kürzen", 2.0), (unterricht.Bezeichnung, unterricht.Lehrkraft, unterricht.Lerninhalt, unterricht.UE));
        Assert.Equal(new DateTime(2025, 3, 3, 8, 0, 0), unterricht._Zeitraum.Von);
    }

    [Fact]
    public void A_report_period_that_holds_none_of_the_rows_gives_none()
    {
        using var connection = Open();
        using var db = Db(connection);
        var (report, hsa, tests, unterrichte) = Report(db);
        // both sections take the report's shared period, which the page links as it shows the shared filters
        tests.Add(tests.GetPossibleFilter.Single(f => f.Bezeichnung == "Zeitraum"));
        unterrichte.Add(unterrichte.GetPossibleFilter.Single(f => f.Bezeichnung == "Zeitraum"));
        var berichtszeitraum = Assert.IsType<GlobalModulZeitraumFilter>(Assert.Single(report.Globalfilter));
        // From 3 to 5 March at midnight: Lesetest (5 March) is kept, so the end day counts;
        // Rechentest (1 March) drops out. The lesson on 3 March is kept.
        berichtszeitraum.Von = new DateTime(2025, 3, 3);
        berichtszeitraum.Bis = new DateTime(2025, 3, 5);

        var rows = Print(report, db);
        Assert.Equal(["Lesetest"], rows[tests].Cast<BerichtTestergebnisseModule.DataClass>().Select(r => r.Bezeichnung));
        Assert.Single(rows[unterrichte]);

        // No test or lesson of Tv falls in 2024, so both sections become empty when printed again
        // with the same report.
        berichtszeitraum.Von = new DateTime(2024, 1, 1);
        berichtszeitraum.Bis = new DateTime(2024, 12, 31);
        rows = Print(report, db);

        Assert.Empty(rows[tests]);
        Assert.Empty(rows[unterrichte]);
        // the certificate section knows no period
        Assert.Single(rows[hsa]);
    }

    /// <summary>
    /// A placement of Tv; a null Bis gives an open-ended period.
    /// </summary>
    private static Praktika Praktikum(string Bezeichnung, DateTime Von, DateTime? Bis) => new() { TeilnahmeverlaufID = Tv, Bezeichnung = Bezeichnung, Zeitraum = new ZeitraumType(Von, Bis) };

    /// <summary>
    /// Kinds 0 to 3 pick placements that begin in, end in, overlap or lie wholly within February.
    /// In every expected list the rows are in order of their start dates.
    /// </summary>
    [Theory]
    [InlineData(0, new[] { "beginnt im Februar", "reicht hinaus" })]
    [InlineData(1, new[] { "reicht hinein", "beginnt im Februar" })]
    [InlineData(2, new[] { "reicht hinein", "offen", "beginnt im Februar", "reicht hinaus" })]
    [InlineData(3, new[] { "beginnt im Februar" })]
    public void The_date_kind_decides_whether_a_placement_begins_ends_overlaps_or_lies_wholly_in_the_period(int Datumsfilterart, string[] Erwartet)
    {
        // Five placements around February 2025: one runs into it, one lies within it, one starts
        // in it and runs beyond, one starts in January with no end, and one lies wholly in March.
        using var connection = Open(
            Praktikum("reicht hinein", new DateTime(2025, 1, 10), new DateTime(2025, 2, 10)),
            Praktikum("beginnt im Februar", new DateTime(2025, 2, 5), new DateTime(2025, 2, 28)),
            Praktikum("reicht hinaus", new DateTime(2025, 2, 20), new DateTime(2025, 3, 20)),
            Praktikum("offen", new DateTime(2025, 1, 15), null),
            Praktikum("danach", new DateTime(2025, 3, 1), new DateTime(2025, 3, 10)));
        using var db = Db(connection);
        // Same wiring as Report, but with a single placement section in the first group.
        var report = new BerichtObject { db = db };
        var taetigkeiten = new BerichtTaetigkeitenModule(report.Modulgruppen.First());
        report.Modulgruppen.First().Add(taetigkeiten);
        typeof(BerichtObject).GetField("TvID", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(report, Tv);
        taetigkeiten.LoadNewData(db);
        // February, in this section only, and the chosen date kind
        var zeitraum = (BerichtsmodulZeitraumfilter)taetigkeiten.Add(taetigkeiten.GetPossibleFilter.Single(f => f.Bezeichnung == "Zeitraum"));
        // With Gemeinsammerfilter false the period stays local to this section instead of joining
        // the report-wide period.
        zeitraum.Gemeinsammerfilter = false;
        // The period ends on 28 February at midnight; "beginnt im Februar" also ends that day and
        // still counts as ending inside under kind 1.
        zeitraum.Zeitraum = new ZeitraumType(new DateTime(2025, 2, 1), new DateTime(2025, 2, 28));
        ((BerichtsmodulAuswahlFilter)taetigkeiten.Add(taetigkeiten.GetPossibleFilter.Single(f => f.Bezeichnung == "Datumsfilterart"))).Selected = Datumsfilterart;

        // Assert.Equal on the sequences checks the order of the rows as well as their set.
        Assert.Equal(Erwartet, Print(report, db)[taetigkeiten].Cast<BerichtTaetigkeitenModule.DataClass>().Select(p => p.Bezeichnung));
    }

    [Fact]
    public void Planned_measures_partly_in_the_period_are_kept()
    {
        // A planned measure of Tv with a closed period.
        MassnahmeplanungTn Massnahme(string Thema, DateTime Von, DateTime Bis) => new() { TeilnahmeverlaufID = Tv, Thema = Thema, Zeitraum = new ZeitraumType(Von, Bis) };
        // Three measures around March: one runs into it, one starts in it and runs into April, and
        // one lies wholly in April.
        using var connection = Open(
            Massnahme("reicht hinein", new DateTime(2025, 2, 15), new DateTime(2025, 3, 10)),
            Massnahme("reicht hinaus", new DateTime(2025, 3, 20), new DateTime(2025, 4, 15)),
            Massnahme("danach", new DateTime(2025, 4, 1), new DateTime(2025, 4, 30)));
        using var db = Db(connection);
        var report = new BerichtObject { db = db };
        var planung = new BerichtMassnahmeplanungModule(report.Modulgruppen.First());
        report.Modulgruppen.First().Add(planung);
        typeof(BerichtObject).GetField("TvID", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(report, Tv);
        planung.LoadNewData(db);
        // March, and "Teilweise im Zeitraum"
        var zeitraum = (BerichtsmodulZeitraumfilter)planung.Add(planung.GetPossibleFilter.Single(f => f.Bezeichnung == "Zeitraum"));
        zeitraum.Gemeinsammerfilter = false;
        zeitraum.Zeitraum = new ZeitraumType(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));
        ((BerichtsmodulAuswahlFilter)planung.Add(planung.GetPossibleFilter.Single(f => f.Bezeichnung == "Datumsfilterart"))).Selected = 2;

        // The measure starting on 20 March comes before the one starting on 15 February, so the
        // expected order here is not by ascending start.
        Assert.Equal(["reicht hinaus", "reicht hinein"], Print(report, db)[planung].Cast<BerichtMassnahmeplanungModule.DataClass>().Select(m => m.Thema));
    }
}
