/*
 * Checks the queries behind the statistics and mailbox pages against small SQLite databases. Each
 * test seeds rows through the Database helper, opens a new context with Db, calls one static load
 * method and compares the result. The statistics loads take a list of participation IDs and a
 * period whose end is the first day after it, such as 2026-01-01 to 2027-01-01 for the year 2026.
 * Only rows that overlap that period come back. The routing test builds its own in-memory context,
 * because it works on the eM@w data model.
 */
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
using static BackEnd.Tests.Part053.PageLoadsAdministrationTests;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The loads of the statistics pages (status statistics, origin map, participant numbers) and the mailboxes (the eM@w
/// folders of the mailbox page, the exchange server's routes) on the SQLite replacements of 050 and 041, as the pages'
/// LoadDataAsync call them. The pages and their row view models need WPF.
/// </summary>
public class PageLoadsStatisticsTests
{
    /// <summary>
    /// Builds a participation whose person gets ten times its ID, so participation 1 belongs to
    /// person 10; the origin map test relies on this mapping. The status is stored as its int
    /// value.
    /// </summary>
    private static Teilnahmeverlauf Teilnahme(int ID, string Nachname, Teilnahmestatus Status, DateTime? Von, DateTime? Bis, Auftraege Auftrag = null) => new()
    {
        ID = ID, Teilnehmer = new Teilnehmer { ID = ID * 10, Name = new NameType { Vorname = "Tn", Nachname = Nachname } }, Status = (int)Status, Zeitraum = new ZeitraumType(Von, Bis), Auftrag = Auftrag
    };

    [Fact]
    public void Status_statistics_count_the_participations_of_the_period_with_their_latest_result()
    {
        using var connection = Database(db =>
        {
            var kurs = Auftrag("Kurs");
            // The type's Bezeichnung BvB is what the summary reports as AuftragTyp, and the
            // order's name Kurs is what it reports as Auftrag.
            kurs.Typ.Bezeichnung = "BvB";
            // Only Dorn's 2025 participation lies outside 2026, so three of the four IDs reach the
            // summary. Abel has two results, and the one added second (reason 7, placement Arbeit)
            // is the one the summary must show.
            db.AddRange(
                Teilnahme(1, "Abel", Teilnahmestatus.Beendet, new DateTime(2026, 1, 5), new DateTime(2026, 2, 27), kurs),
                Teilnahme(2, "Bauer", Teilnahmestatus.Abgebrochen, new DateTime(2026, 1, 5), new DateTime(2026, 1, 20), kurs),
                Teilnahme(3, "Cramer", Teilnahmestatus.Beendet, new DateTime(2026, 5, 1), new DateTime(2026, 5, 2), kurs),
                Teilnahme(4, "Dorn", Teilnahmestatus.Aktiv, new DateTime(2025, 1, 5), new DateTime(2025, 3, 1), kurs),
                new Massnahmeergebnisse { TeilnahmeverlaufID = 1, BeendigungsgrundID = 4 },
                new Massnahmeergebnisse { TeilnahmeverlaufID = 1, BeendigungsgrundID = 7, Vermittlungsart = (int)Vermittlungsarten.Arbeit });
        });
        using var db = Db(connection);

        var summary = StatistikPageViewModel.LoadSummary(db, [1, 2, 3, 4], new DateTime(2026, 1, 1), new DateTime(2027, 1, 1), new DateTime(2026, 3, 1));

        Assert.Equal(["Abel", "Bauer", "Cramer"], summary.Gesamt.Select(x => x.Name.Nachname));
        // Five counts are compared at once as a tuple: 3 in total, 1 pre-finished, 2 active, 1
        // finished and 1 aborted.
        Assert.Equal((3, 1, 2, 1, 1), (summary.GesamtAnzahl, summary.PreBeendetAnzahl, summary.AktivAnzahl, summary.BeendetAnzahl, summary.AbgebrochenAnzahl));
        var abel = summary.Gesamt.First();
        // BeendigungsgrundID is nullable and read through Value, so a missing result would throw
        // instead of merely failing the comparison.
        Assert.Equal((7, (int?)Vermittlungsarten.Arbeit, "Kurs", "BvB"), (abel.BeendigungsgrundID.Value, abel.VermittlungsArt, abel.Auftrag, abel.AuftragTyp));
    }

    [Fact]
    public void Status_statistics_give_the_finished_and_aborted_shares_of_the_total_when_none_is_active()
    {
        // With no one active, the shares are taken of the whole total: 4 finished of 20 gives 20.0
        // and 2 aborted of 20 gives 10.0.
        var summary = new StatisticTnStatusSummaryViewModel { GesamtAnzahl = 20, AktivAnzahl = 0, BeendetAnzahl = 4, AbgebrochenAnzahl = 2 };

        Assert.Equal((20.0, 10.0), (summary.BeendetAnteil, summary.AbgebrochenAnteil));
    }

    [Fact]
    public void Origin_map_gives_each_person_of_the_period_once_with_the_country_of_the_nationality()
    {
        using var connection = Database(db =>
        {
            var polen = new Laender { Kurzname = "Polen", Code3 = "POL" };
            var a = Teilnahme(1, "Abel", Teilnahmestatus.Aktiv, new DateTime(2026, 1, 5), null);
            var b = Teilnahme(2, "Bauer", Teilnahmestatus.Aktiv, new DateTime(2026, 2, 1), null);
            // Cramer's 2024 participation ends before the period. Participation 4 is a second one
            // of Abel's person inside the period and must not list that person again. Bauer's
            // Turkish nationality ended on 2025-01-01, before the period starts.
            db.AddRange(a, b, Teilnahme(3, "Cramer", Teilnahmestatus.Aktiv, new DateTime(2024, 1, 1), new DateTime(2024, 6, 1)),
                new Teilnahmeverlauf { ID = 4, Teilnehmer = a.Teilnehmer, Zeitraum = new ZeitraumType(new DateTime(2026, 2, 1), null) },
                new Staatsangehörigkeiten { Person = a.Teilnehmer, Land = polen },
                new Staatsangehörigkeiten { Person = b.Teilnehmer, Land = new Laender { Kurzname = "Türkei", Code3 = "TUR" }, Zeitraum = new ZeitraumType(null, new DateTime(2025, 1, 1)) });
        });
        using var db = Db(connection);

        var herkunft = StatistikMapManager.LoadHerkunft(db, [1, 2, 3, 4], new DateTime(2026, 1, 1), new DateTime(2027, 1, 1));

        // Person 10 appears once, with participation 1 and Poland's code. Person 20 comes with no
        // country, since its only nationality had lapsed.
        Assert.Equal([(10, 1, "POL"), (20, 2, null)], herkunft.Select(x => (x.PersonID, x.TvID, x.Land?.Code3)));
    }

    [Theory]
    [InlineData(StatistikFilterEnum.AktuellesKalenderjahr, "2026-01-01", "2027-01-01")]
    [InlineData(StatistikFilterEnum.LetzterMonat, "2026-04-01", "2026-05-01")]
    [InlineData(StatistikFilterEnum.AktuellesQuartal, "2026-04-01", "2026-07-01")]
    [InlineData(StatistikFilterEnum.GenauerZeitraum, "2026-05-02", "2026-05-11")]
    public void Participant_numbers_take_the_period_of_the_filter(StatistikFilterEnum Filter, string Von, string Bis)
    {
        // All three dates lie in May 2026. So the year gives 2026, the last month gives April and
        // the current quarter gives April to June. The exact period runs from the second argument
        // to the day after the third, and each end is the first day after the period.
        Assert.Equal((DateTime.Parse(Von), DateTime.Parse(Bis)),
            TeilnehmerzahlenManager.Zeitraum(Filter, new DateTime(2026, 5, 2), new DateTime(2026, 5, 10), new DateTime(2026, 5, 20)));
    }

    [Fact]
    public void Participant_numbers_count_each_step_by_kind()
    {
        // the waiting participation has no dates: it counts from its creation on
        var cramer = Teilnahme(3, "Cramer", Teilnahmestatus.Wartet, null, null);
        using var connection = Database(db => db.AddRange(
            Teilnahme(1, "Abel", Teilnahmestatus.Aktiv, new DateTime(2026, 3, 2), null),
            Teilnahme(2, "Bauer", Teilnahmestatus.Abgebrochen, new DateTime(2026, 2, 1), new DateTime(2026, 3, 4)),
            cramer), db => cramer.TechDaten.ErstelltDatum = new DateTime(2026, 2, 1));
        using var db = Db(connection);

        // The period from 03-01 to 03-05, cut into steps of 2 days, gives two steps that start on
        // 03-01 and 03-03.
        var schritte = TeilnehmerzahlenManager.Zählen(db, [1, 2, 3], new DateTime(2026, 3, 1), new DateTime(2026, 3, 5), 2);

        Assert.Equal([new DateTime(2026, 3, 1), new DateTime(2026, 3, 3)], schritte.Select(x => x.Von));
        int[] Ids(IEnumerable<Teilnahmeverlauf> Teilnahmen) => Teilnahmen.Select(x => x.ID).Order().ToArray();
        var (erster, zweiter) = (schritte[0], schritte[1]);
        Assert.Equal([1, 2, 3], Ids(erster.Gesamt));
        Assert.Equal([3], Ids(erster.Waiting));
        // Abel starts on 03-02, inside the first step, so he is its only beginner. Bauer is still
        // active then, and Cramer, created 02-01 without dates, only waits.
        Assert.Equal([1], Ids(erster.Beginn));
        Assert.Equal([1, 2], Ids(erster.Aktiv));
        Assert.Empty(erster.AbortDelta);
        // Bauer's end on 03-04 falls in the second step, so his abort shows up there both as the
        // change and in the aborted total.
        Assert.Equal([2], Ids(zweiter.AbortDelta));
        Assert.Equal([2], Ids(zweiter.Abort));
    }

    [Fact]
    public void The_emaw_mailbox_folders_hold_the_clients_received_and_outgoing_events_of_the_period()
    {
        Ereignisse archived = null;
        Ereignisse Ereignis(string Art, EreignisStatus Status, DateTime Datum, int Mandant = 1) =>
            new() { EreignisID = Guid.NewGuid(), MandantID = Mandant, EreignisArt = Art, Status = (int)Status, EreignisDatum = Datum };
        using var connection = Database(db =>
        {
            // The archived flag is set in the second callback, on an event that otherwise fits the
            // received folder, so only that flag keeps it out.
            archived = Ereignis("Archiviert", EreignisStatus.Recieved, new DateTime(2026, 3, 6));
            db.AddRange(Ereignis("Anmeldung", EreignisStatus.Recieved, new DateTime(2026, 3, 2)), Ereignis("Rückmeldung", EreignisStatus.Readed, new DateTime(2026, 3, 5)),
                Ereignis("Eintrittsmeldung", EreignisStatus.SENT, new DateTime(2026, 3, 3)), Ereignis("Fremd", EreignisStatus.Recieved, new DateTime(2026, 3, 4), 2),
                Ereignis("Vorher", EreignisStatus.Recieved, new DateTime(2026, 1, 1)), archived);
        }, db => archived.TechDaten.Archiviert = true);
        using var db = Db(connection);
        var zeitraum = new ZeitraumType(new DateTime(2026, 2, 15), new DateTime(2026, 3, 31));

        // The received folder takes client 1's received and read events in the period, newest
        // first: Rückmeldung of 03-05 comes before Anmeldung of 03-02. Fremd belongs to client 2,
        // and Vorher lies before 2026-02-15.
        Assert.Equal(["Rückmeldung", "Anmeldung"], PostfachManager.EmawEreignisse(db, 1, zeitraum, true).Select(x => x.EreignisArt));
        // Passing false selects the outgoing folder, which here holds only the sent event.
        Assert.Equal(["Eintrittsmeldung"], PostfachManager.EmawEreignisse(db, 1, zeitraum, false).Select(x => x.EreignisArt));
    }

    [Fact]
    public void Routing_page_loads_the_providers_and_the_routes_with_their_measures_and_customer_numbers()
    {
        // An in-memory SQLite database lives only as long as its open connection, so the
        // connection is opened once and shared by both contexts.
        using var connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        QualliemawdataDataContext Context() => new(new DbContextOptionsBuilder<QualliemawdataDataContext>().UseSqlite(connection).Options);
        using (var db = Context())
        {
            // EnsureCreated builds the schema from the model on the empty database.
            db.Database.EnsureCreated();
            var quelle = new QuellProvider { Provider = "seltania", APAnrede = "", APName = "", APVorname = "", Connector = "ftp", Bezeichnung = "seltania" };
            var ziel = new ZielProvider { Provider = "seltania", APAnrede = "", APName = "", APVorname = "", Connector = "ftp", Bezeichnung = "seltania" };
            var massnahme = new TraegerMassnahmen { Massnahme = new Emaw.MassnahmeTyp { Bezeichnung = "Kurs", Massnahmenummer = new Emaw.MRF("123/4567/24") }, AnmeldungDurch = "TST", Bemerkungen = "" };
            massnahme.Teilnehmer.Add(new TraegerMassnahmenTeilnehmer { BAKundenNr = "123A456789", AnmeldungDurch = "TST", Bemerkung = "" });
            var traeger = new Traeger { Traegerdaten = new Emaw.TraegerTyp { Teilverfahren = "1", Traegernummer = new Emaw.TRF("123/45/1"), Bezeichnung = new Emaw.BezeichnungTyp { Name = "Träger", Zusatz = "" } }, QuellProvider = quelle, ZielProvider = ziel, KundenNr = "", Bemerkung = "" };
            traeger.Massnahmen.Add(massnahme);
            db.AddRange(quelle, ziel, traeger);
            db.SaveChanges();
        }
        // A new context reads the data back, so the routes and their lists come from the database
        // and not from entities still tracked by the seeding context.
        using var context = Context();

        // Both kinds of provider come back in one list, source before destination.
        Assert.Equal(["QuellProvider", "ZielProvider"], RoutingViewModel.LoadProvider(context).Select(x => x.GetType().Name));
        var route = Assert.Single(RoutingViewModel.LoadTraeger(context));
        // The route's single measure carries its single participant, and that participant holds
        // the customer number.
        Assert.Equal("123A456789", Assert.Single(Assert.Single(route.Massnahmen).Teilnehmer).BAKundenNr);
    }
}
