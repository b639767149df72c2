/*
 * Each database test opens a ConnectionManagerSqlite for its whole body, seeds rows through one
 * context from ConnectionManager.NewDataContext and reads or acts through another, so the code
 * under test sees only saved rows. The grouping test feeds four services to ApplyLeistungsgruppe
 * and checks, in a fresh context, how they were spread over groups and summed. The working-time
 * test needs no database: a SQL Server context whose reader commands are answered by
 * ServerStandIn, which counts the record lookups that reach it. The voucher test builds its view
 * models with FinanzenReisekostenTests.ViewModel and links them through SetChildren.
 */
using DataTable = System.Data.DataTable;
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Priletra.life;
using Priletra.life.Aw;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Managers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Documentation entries and services (Content/Doku): LeistungenManager files the services of
/// participants under their service group, refuses a service without its mandatory fields and
/// freezes billed months; an entry whose days overlap another entry's attendance is found
/// (Anwesenheiten.HasAnwesenheitExcept, as the entry's edit model checks before syncing); the working
/// times that entries and services take over are cached per date (ArbeitszeitenContainer); a
/// voucher group passes its voucher to its services only while it has one (GsLeistungGroupViewModel).
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class LeistungenManagerTests
{
    /// <summary>
    /// Auftrag ties the two Teilnahmeverlauf rows to the order configuration in the freeze test;
    /// TvA and TvB are the two participations the services belong to.
    /// </summary>
    private const int Auftrag = 3, TvA = 11, TvB = 12;

    /// <summary>
    /// Every service built here has PersonID 5, LbrAnzahl "1" and a duration of 90 minutes; Von and
    /// Bis stay null unless given, so the period may be open at either end.
    /// </summary>
    private static Leistungen Leistung(string Bezeichnung, int? Tv, Leistungsart Art = Leistungsart.Leistung, DateTime? Von = null, DateTime? Bis = null) => new()
    {
        Art = (int)Art, Bezeichnung = Bezeichnung, TeilnahmeverlaufID = Tv, PersonID = 5, LbrAnzahl = "1",
        Dauer = new RelativerZeitraumType((int)ZeitraumEinheiten.Minuten, 90), Zeitraum = new ZeitraumType(Von, Bis), TechDaten = new TechDatenType()
    };

    [Fact]
    public void Services_of_two_participants_are_filed_under_their_group_and_summed()
    {
        using var database = new ConnectionManagerSqlite();
        using (var seed = ConnectionManager.NewDataContext())
        {
            seed.UserAcronym = "TST";
            // Two groups of the same name for TvA, one over the first half of 2026 and one over
            // the first half of 2025; the March 2026 dates below fall only in the first.
            seed.AddRange(Leistung("Bewerbungstraining", TvA, Leistungsart.Leistungsgruppe, new DateTime(2026, 1, 1), new DateTime(2026, 7, 1)),
                Leistung("Bewerbungstraining", TvA, Leistungsart.Leistungsgruppe, new DateTime(2025, 1, 1), new DateTime(2025, 7, 1)));
            seed.SaveChanges();
        }
        var gruppe = Leistung("Bewerbungstraining", null, Leistungsart.Leistungsgruppe, new DateTime(2026, 1, 1), new DateTime(2026, 7, 1));
        var vorlage = Leistung("Anschreiben üben", null);

        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            // The same list goes to all four ApplyLeistungsgruppe calls, so a group made for an
            // earlier date is visible to later ones.
            var neueGruppen = new List<Leistungen>();
            foreach (var tv in new[] { TvA, TvB })
                foreach (var tag in new[] { new DateTime(2026, 3, 3), new DateTime(2026, 3, 10) })
                {
                    // Each pass copies the template, so the four services are separate entities.
                    var leistung = LeistungenManager.Instance.Duplicate(vorlage);
                    leistung.TeilnahmeverlaufID = tv;
                    leistung.Zeitraum = new ZeitraumType(tag, tag);
                    // What gets added is whatever ApplyLeistungsgruppe returns for the service.
                    db.Add(LeistungenManager.Instance.ApplyLeistungsgruppe(db, tv, gruppe, leistung, neueGruppen, tag));
                }
            db.SaveChanges();
        }

        using var check = ConnectionManager.NewDataContext();
        var leistungen = check.Leistungen.Where(x => x.Art == (int)Leistungsart.Leistung).ToArray();
        var gruppen = check.Leistungen.Where(x => x.Art == (int)Leistungsart.Leistungsgruppe).ToDictionary(x => x.ID);
        // Keys each group's services by its participation and start, with their count and summed
        // minutes; two services of 90 give (2, 180). GruppeId! throws if any service was left
        // without a group.
        var summen = leistungen.GroupBy(x => x.GruppeId!.Value).ToDictionary(g => (gruppen[g.Key].TeilnahmeverlaufID, gruppen[g.Key].Zeitraum.Von), g => (g.Count(), g.Sum(x => x.Dauer.Wert)));
        // Exactly two groups hold services, one per participant; the 2025 group holds none.
        Assert.Equal(2, summen.Count);
        Assert.Equal((2, (double?)180), summen[(TvA, new DateTime(2026, 1, 1))]);
        Assert.Equal((2, (double?)180), summen[(TvB, new DateTime(2026, 1, 1))]);
    }

    /// <summary>
    /// Each row leaves one field empty or blank and names the field expected in the exception; in
    /// the last row, setting Quelle to 8 makes the otherwise valid name be refused as Bezeichnung.
    /// </summary>
    [Theory]
    [InlineData(null, 5, "Anschreiben üben", null, "TeilnahmeverlaufID")]
    [InlineData(TvA, null, "Anschreiben üben", null, "PersonID")]
    [InlineData(TvA, 5, " ", null, "Bezeichnung")]
    [InlineData(TvA, 5, "Anschreiben üben", 8, "Bezeichnung")]
    public void A_service_missing_a_mandatory_field_is_refused(int? Tv, int? Person, string Bezeichnung, int? Quelle, string Field)
    {
        var leistung = Leistung(Bezeichnung, Tv);
        leistung.PersonID = Person;
        leistung.Quelle = Quelle;

        Assert.Equal(Field, Assert.Throws<ArgumentNullException>(() => LeistungenManager.ValidateDbItem(leistung)).ParamName);
    }

    [Fact]
    public void Services_ending_before_the_open_months_of_a_freezing_order_are_frozen()
    {
        using var database = new ConnectionManagerSqlite();
        using (var seed = ConnectionManager.NewDataContext())
        {
            seed.UserAcronym = "TST";
            // The order freezes services, with day 10 of the month as its setting.
            seed.Add(new AuftraegeKonfig { AuftragID = Auftrag, FreezeLeistungen = true, FreezeLeistungenDay = 10 });
            seed.AddRange(new Teilnahmeverlauf { ID = TvA, AuftragID = Auftrag, Eigenschaften = "", Bemerkungen = "", Zeitraum = new(null, null), FoerderZeitraum = new(null, null) },
                new Teilnahmeverlauf { ID = TvB, AuftragID = Auftrag, Eigenschaften = "", Bemerkungen = "", Zeitraum = new(null, null), FoerderZeitraum = new(null, null) });
            seed.SaveChanges();
        }
        // Seventy days back lies at least two calendar months before today, so this holds whatever
        // today's day is against the freeze day.
        var alt = Leistung("Alt", TvA, Bis: DateTime.Today.AddDays(-70));
        var offen = Leistung("Offen", TvB, Bis: DateTime.Today);
        var gruppe = Leistung("Gruppe", TvB, Leistungsart.Leistungsgruppe, Bis: DateTime.Today.AddDays(-70));

        // Only the old service is frozen: the one ending today is not, nor is the old group.
        Assert.Equal([alt], LeistungenManager.Instance.GetFrozenTnEntries([alt, offen, gruppe]));
    }

    /// <summary>
    /// Id is the certificate being edited; the seeded days carry HerkunftID 1, so Id 1 excludes
    /// them. Worked case: 5 to 6 March shares the 5th and overlaps, 6 to 7 shares nothing.
    /// </summary>
    [Theory]
    // another certificate of the participant already covers 3 to 5 March
    [InlineData(TvA, 2, 5, 6, true)]
    [InlineData(TvA, 2, 6, 7, false)]
    // the certificate's own days and another participant's days do not count
    [InlineData(TvA, 1, 3, 5, false)]
    [InlineData(TvB, 2, 3, 5, false)]
    public void An_entry_whose_days_another_entry_already_holds_overlaps_it(int Tv, long Id, int Von, int Bis, bool Overlaps)
    {
        using var database = new ConnectionManagerSqlite();
        using (var seed = ConnectionManager.NewDataContext())
        {
            seed.UserAcronym = "TST";
            foreach (var tag in new[] { 3, 4, 5 })
                seed.Add(new AnwesenheitTn { TeilnahmeverlaufID = TvA, Datum = new DateTime(2026, 3, tag), Herkunft = (int)AwHerkunft.AUBescheinigung, HerkunftID = 1 });
            seed.SaveChanges();
        }

        Assert.Equal(Overlaps, Anwesenheiten.HasAnwesenheitExcept(Tv, new DateTime(2026, 3, Von), new DateTime(2026, 3, Bis), (int)AwHerkunft.AUBescheinigung, Id));
    }

    /// <summary>
    /// Stands for the SQL Server in the working-time lookups: answers each record query with a record valid on
    /// just the asked date (@p1), and the weekday query with no rows.
    /// </summary>
    private sealed class ServerStandIn : DbCommandInterceptor
    {
        /// <summary>
        /// Counts only record lookups; weekday queries are not counted.
        /// </summary>
        public int Queries;

        public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result, CancellationToken cancellationToken = default)
        {
            var answer = new DataTable();
            // The weekday query gets the column layout with no rows.
            if (command.CommandText.Contains("FROM [QBASE].[ArbeitszeitenTage]"))
            {
                foreach (var (name, type) in new[] { ("IstAusnahme", typeof(bool)), ("Ausnahmedatum", typeof(DateTime)), ("Wochentag", typeof(int)), ("Von", typeof(DateTime)), ("Bis", typeof(DateTime)), ("PauseDauer", typeof(int)) })
                    answer.Columns.Add(name, type);
            }
            else
            {
                Queries++;
                // The asked date comes from parameter p1, with or without its @; Single throws if
                // it is missing.
                var datum = (DateTime)command.Parameters.Cast<DbParameter>().Single(p => p.ParameterName.TrimStart('@') == "p1").Value;
                foreach (var (name, type) in new[] { ("ID", typeof(int)), ("GültigVon", typeof(DateTime)), ("GültigBis", typeof(DateTime)), ("OrderIndex", typeof(int)) })
                    answer.Columns.Add(name, type);
                // ID is the day of the month, so the caller can tell which date's answer came
                // back, and GültigVon equals GültigBis, so the record is valid on that date alone.
                answer.Rows.Add(datum.Day, datum, datum, 0);
            }
            // Suppressing with a result means the command never reaches a server.
            return ValueTask.FromResult(InterceptionResult<DbDataReader>.SuppressWithResult(answer.CreateDataReader()));
        }
    }

    [Fact]
    public void More_dates_than_the_first_buffer_holds_and_dates_between_cached_ones_are_each_kept()
    {
        var server = new ServerStandIn();
        // Both interceptors are attached; ServerStandIn answers every reader command, so the
        // address is never queried.
        using var db = new Priletra.life.data.QlDataContext(new DbContextOptionsBuilder<Priletra.life.data.QlDataContext>()
            .UseSqlServer("Server=127.0.0.1;Database=Priletra").AddInterceptors(server, new Part050.ZottelOrmTests.NoConnect()).Options);
        var container = new ArbeitszeitenContainer(7);
        // Twelve dates in order fill the ten places and make the buffer grow; the odd days then go between.
        var tage = Enumerable.Range(1, 12).Select(d => new DateTime(2026, 3, d * 2))
            .Concat(Enumerable.Range(1, 5).Select(d => new DateTime(2026, 3, d * 2 + 1))).ToArray();

        // Every first lookup must return the record of its own date.
        foreach (var tag in tage)
            Assert.Equal(tag.Day, container.GetArbeitszeit(db, tag).ID);

        // Seventeen dates, seventeen queries: each date reached the server exactly once.
        Assert.Equal(tage.Length, server.Queries);
        Assert.All(tage, tag => Assert.Equal(tag.Day, container.GetArbeitszeit(db, tag).ID));
        // A second pass over all seventeen dates adds no query, so each answer was kept in the
        // cache.
        Assert.Equal(tage.Length, server.Queries);
    }

    [Fact]
    public void A_voucher_taken_off_a_group_is_no_longer_passed_to_its_services()
    {
        var gutschein = Guid.NewGuid();
        var gruppe = FinanzenReisekostenTests.ViewModel<GsLeistungGroupViewModel>();
        gruppe.Id = 7;
        gruppe.GutscheinId = gutschein;
        var leistung = FinanzenReisekostenTests.ViewModel<GsLeistungPersonViewModel>();
        leistung.GruppeId = 7;
        // The child is matched to the group by GruppeId 7 against the group's Id, and the voucher
        // is passed on when children are set.
        gruppe.SetChildren([leistung]);
        Assert.Equal(gutschein, leistung.GutscheinIdInherited);

        // Setting the children again after the voucher is cleared must clear what both group and
        // child inherit.
        gruppe.GutscheinId = null;
        gruppe.SetChildren([leistung]);

        Assert.Null(gruppe.GutscheinIdInherited);
        Assert.Null(leistung.GutscheinIdInherited);
    }
}
