/*
 * Tests report sections against an in-memory SQLite database. Open stores the given rows, and
 * Section builds a report whose private TvID is set by reflection and adds a new section to its
 * first group. GetData then reads the rows of that participation with the section's switches and
 * filters applied. The rows of OtherTv check that another participation never shows up. The last
 * test round-trips a social analysis section's settings through Serialize and the private
 * DeSerializePropertys.
 */
using System.Collections;
using System.Reflection;
using BackEnd.Tests.Part050;
using Microsoft.Data.Sqlite;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The report's sections read their rows from the participation the report is about: the report page sets the
/// report's participation (TvID) and asks each section of a group for its rows (GetData), here on the SQLite
/// replacement of 050.
/// </summary>
[Collection("connect.core statics")]
public class BerichtModuleTests
{
    private const int Tv = 7, OtherTv = 8;

    private static QlDataContext Db(SqliteConnection Connection) => new(QlDataContextTests.SqliteOptions(Connection)) { UserAcronym = "TST" };

    // rows of one participation only: the foreign keys to the participation's other tables stay unchecked
    private static SqliteConnection Open(params object[] Rows)
    {
        var connection = new SqliteConnection("Data Source=:memory:;Foreign Keys=False");
        connection.Open();
        using var db = Db(connection);
        db.Database.EnsureCreated();
        foreach (var row in Rows) db.Add(row);
        db.SaveChanges();
        return connection;
    }

    /// <summary>
    /// TvID is a private field, so reflection sets it to Tv. The section is added to the group it
    /// was built with, and then returned for the test to set switches and filters on.
    /// </summary>
    private static T Section<T>(Func<BerichtsmodulGruppe, T> Make) where T : Berichtsmodul
    {
        var report = new BerichtObject();
        typeof(BerichtObject).GetField("TvID", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(report, Tv);
        var gruppe = report.Modulgruppen.First();
        var section = Make(gruppe);
        gruppe.Add(section);
        return section;
    }

    /// <summary>
    /// Casts the untyped rows from GetData to the section's row class.
    /// </summary>
    private static List<T> Rows<T>(IEnumerable Data) => Data.Cast<T>().ToList();

    [Fact]
    public void Placement_results_of_the_participation_show_what_their_kind_switches_on()
    {
        using var connection = Open(
            new Massnahmeergebnisse { TeilnahmeverlaufID = Tv, Vermittlungsart = 1, VermittlungDatum = new DateTime(2025, 6, 2), Taetigkeit = "Lagerlogistik", VermittlungWirksamAb = new DateTime(2025, 7, 1), VermittlungBegruendung = "Praktikum übernommen" },
            new Massnahmeergebnisse { TeilnahmeverlaufID = Tv, Vermittlungsart = 0, VermittlungDatum = new DateTime(2025, 6, 3), AussagenVerbleib = "Schule" },
            new Massnahmeergebnisse { TeilnahmeverlaufID = OtherTv, Vermittlungsart = 1, Taetigkeit = "anderer Teilnehmer" });
        // The switches for the activity and the start of the first kind are on.
        var section = Section(g => new BerichtVermittlungsergebnisModule(g) { IsTätigkeitSichtbarAV = true, IsBeginnSichtbarAV = true });

        using var db = Db(connection);
        // Sorted by date, so rows[0] is the kind-1 result of 2 June.
        var rows = Rows<BerichtVermittlungsergebnisModule.DataClass>(section.GetData(db)).OrderBy(r => r.Vermittlungsdatum).ToList();

        Assert.Equal(2, rows.Count);
        Assert.Equal(("Lagerlogistik", true, true), (rows[0].Tätigkeit, rows[0].Show_Tätigkeit, rows[0].Show_Beginn));
        Assert.Equal("Praktikum übernommen", rows[0].Begründung);
        // the NV kind's whereabouts stay hidden while its switch is off
        Assert.Equal(("Schule", false, 0), (rows[1].Verbleib, rows[1].Show_Verbleib, rows[1].VermittlungsartInt));
    }

    [Fact]
    public void A_deleted_placement_result_is_left_out()
    {
        var deleted = new Massnahmeergebnisse { TeilnahmeverlaufID = Tv, Vermittlungsart = 2 };
        using var connection = Open(deleted);
        using (var db = Db(connection))
        {
            var row = db.Massnahmeergebnisse.Single();
            // Marked deleted after the first save, so the stored row carries the flag.
            row.TechDaten.Geloescht = true;
            db.SaveChanges();
        }
        var section = Section(g => new BerichtVermittlungsergebnisModule(g));

        using var check = Db(connection);
        Assert.Empty(Rows<BerichtVermittlungsergebnisModule.DataClass>(section.GetData(check)));
    }

    [Fact]
    public void Notes_section_lists_the_standard_entries_of_the_participation_oldest_first()
    {
        using var connection = Open(
            new EintraegeNotizen { TeilnahmeverlaufID = Tv, Datum = new DateTime(2025, 3, 4), Thema = "Bewerbung", Eintrag = "Anschreiben geübt" },
            new EintraegeNotizen { TeilnahmeverlaufID = Tv, Datum = new DateTime(2025, 3, 1), Thema = "Start", Eintrag = "Erstgespräch" },
            new EintraegeNotizen { TeilnahmeverlaufID = Tv, Datum = new DateTime(2025, 3, 2), Thema = "Privat", Eintrag = "nur für mich", Sichtbarkeit = (int)Raldero.Types.Enums.Sichtbarkeit.Privat },
            new EintraegeNotizen { TeilnahmeverlaufID = OtherTv, Datum = new DateTime(2025, 3, 3), Thema = "Andere", Eintrag = "anderer Teilnehmer" });
        var section = Section(g => new BerichtNotizenModule(g));

        using var db = Db(connection);
        var rows = Rows<BerichtEintraegeModule.DataClass>(section.GetData(db));

        // Oldest first: 1 March, then 4 March. The private entry of 2 March and the other
        // participation's entry are missing.
        Assert.Equal(["Start", "Bewerbung"], rows.Select(r => r.Thema));
        Assert.Equal("Erstgespräch", rows[0].Inhalt);
    }

    [Fact]
    public void Notes_outside_the_chosen_period_and_topics_are_left_out()
    {
        using var connection = Open(
            new EintraegeNotizen { TeilnahmeverlaufID = Tv, Datum = new DateTime(2025, 2, 27), Thema = "Bewerbung", Eintrag = "vor dem Zeitraum" },
            new EintraegeNotizen { TeilnahmeverlaufID = Tv, Datum = new DateTime(2025, 3, 10), Thema = "Bewerbung", Eintrag = "im Zeitraum" },
            new EintraegeNotizen { TeilnahmeverlaufID = Tv, Datum = new DateTime(2025, 3, 11), Thema = "Start", Eintrag = "anderes Thema" });
        // Private entries are switched on, so only the period and the topic can exclude anything
        // here.
        var section = Section(g => new BerichtNotizenModule(g) { IsPrivateEintraegeSichtbar = true });
        // the user adds a period of this section only (not the report's shared one) and a topic
        var zeitraum = (BerichtsmodulZeitraumfilter)section.Add(section.GetPossibleFilter.Single(f => f.Bezeichnung == "Zeitraum"));
        zeitraum.Gemeinsammerfilter = false;
        zeitraum.Zeitraum = new ZeitraumType(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));
        var thema = (BerichtsmodulTextAuswahlFilter)section.Add(section.GetPossibleFilter.Single(f => f.Bezeichnung == "Thema"));
        thema.Selected = "Bewerbung";

        using var db = Db(connection);

        // 27 February is outside the period and 11 March has another topic, so only the entry of
        // 10 March is left.
        Assert.Equal(["im Zeitraum"], Rows<BerichtEintraegeModule.DataClass>(section.GetData(db)).Select(r => r.Inhalt));
    }

    [Fact]
    public void A_profile_for_all_clients_whose_tags_were_deleted_still_loads_the_social_analysis_settings()
    {
        using var connection = Open();
        using var db = Db(connection);
        // The report has the context and a new profile, the state DeSerializePropertys reads while
        // loading.
        var report = new BerichtObject { db = db, Profil = new Berichtsprofile() };
        var section = new BerichtSozialanalyseModule(report.Modulgruppen.First()) { AnalyseID = 3, IsPrivateEintraegeSichtbar = true };
        // a tag whose category no longer exists
        section.TagLinks.Add(new EntryBaseCategoryLinks { CategoryID = 99 });
        // the section's own settings, between the first two record separators (the filters' part needs WPF)
        var einstellungen = section.Serialize().Split('\u001E')[1];

        var loaded = new BerichtSozialanalyseModule(report.Modulgruppen.First());
        // DeSerializePropertys is private, so it is invoked by reflection on a new section of the
        // same group.
        typeof(BerichtSozialanalyseModule).GetMethod("DeSerializePropertys", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(loaded, [einstellungen]);

        Assert.Equal(((long?)3, true, false, true), (loaded.AnalyseID, loaded.IsStandartEintraegeSichtbar, loaded.IsInterneEintraegeSichtbar, loaded.IsPrivateEintraegeSichtbar));
        // Category 99 does not exist in the empty database, so its tag link is dropped while
        // loading.
        Assert.Empty(loaded.TagLinks);
    }
}
