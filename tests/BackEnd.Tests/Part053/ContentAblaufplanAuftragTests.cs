/*
 * Uses the shared SQLite connection manager to save a lesson plan and a course for order 4711. It
 * then reads them back through AufträgeManager's static async methods, which run after the seeding
 * context is closed. A theory checks that GetTnIds picks an order's live participants whose period
 * holds a given day.
 */
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Orders and their planning: the order's course names its lesson plan; the plan is read back with
/// its modules and teaching times, the course with its contents, both without deleted entries.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class ContentAblaufplanAuftragTests
{
    private static TechDatenType Tech(bool Deleted = false) => new() { Geloescht = Deleted };

    [Fact]
    public async Task An_orders_plan_is_read_back_with_its_two_modules_and_teaching_times()
    {
        using var database = new ConnectionManagerSqlite();
        var plan = new Lehrpläne
        {
            Bezeichnung = "Fachkraft Lagerlogistik", Zeitraum = new RelativerZeitraumType(), TechDaten = Tech(),
            Inhalte =
            [
                new() { Reihenfolge = 1, Thema = "Wareneingang", Zeitraum = new RelativerZeitraumType(1, 40), TechDaten = Tech() },
                new() { Reihenfolge = 2, Thema = "Kommissionierung", Zeitraum = new RelativerZeitraumType(1, 60), TechDaten = Tech() },
                new() { Reihenfolge = 3, Thema = "Alt", Zeitraum = new RelativerZeitraumType(1, 8), TechDaten = Tech(Deleted: true) },
            ]
        };
        // The order ID is only referenced by the course; no order row is saved.
        const int Auftrag = 4711;
        // The seeding context is disposed before the manager reads, so everything is already saved
        // when the manager's queries run.
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            db.Add(plan);
            // The plan is saved first so that plan.ID exists for the course's LehrplanID.
            db.SaveChanges();
            db.Add(new Unterrichte
            {
                AuftragID = Auftrag, LehrplanID = plan.ID, Bezeichnung = "Kurs Lager", Zeitraum = new ZeitraumType(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)), TechDaten = Tech(),
                Inhalte = [new() { Reihenfolge = 1, Thema = "Wareneingang", Zeitraum = new RelativerZeitraumType(), TechDaten = Tech() }, new() { Reihenfolge = 2, Thema = "Alt", Zeitraum = new RelativerZeitraumType(), TechDaten = Tech(Deleted: true) }]
            });
            db.SaveChanges();
        }

        var lehrplan = await AufträgeManager.GetLehrplanAsync(Auftrag);

        // The deleted module "Alt" is left out. The second arguments 40 and 60 come back as Wert,
        // and a null Wert would read as 0.
        Assert.Equal([("Wareneingang", 40d), ("Kommissionierung", 60d)], lehrplan.Inhalte.OrderBy(x => x.Reihenfolge).Select(x => (x.Thema, x.Zeitraum.Wert ?? 0)));
        // Of the course's two contents, only the live "Wareneingang" comes back.
        Assert.Equal(["Wareneingang"], (await AufträgeManager.GetUnterrichteInhalteAsync(Auftrag)).Select(x => x.Thema));
        // An order with no course gives no plan.
        Assert.Null(await AufträgeManager.GetLehrplanAsync(Auftrag + 1));
    }

    /// <summary>
    /// Participation 1 ends on 30 April and 2 is open. 3 is deleted and 4 belongs to order 4712. On
    /// 15 March both 1 and 2 count, on 1 May only 2, and on 31 December 2025 none.
    /// </summary>
    [Theory]
    [InlineData("2026-03-15", new[] { 1, 2 })]
    [InlineData("2026-05-01", new[] { 2 })]    // after the first participation ended
    [InlineData("2025-12-31", new int[0])]     // before any participation began
    public async Task An_orders_participants_on_a_day_are_those_whose_period_holds_it(string Day, int[] Expected)
    {
        using var database = new ConnectionManagerSqlite();
        Teilnahmeverlauf Teilnahme(int Id, DateTime? Bis, bool Deleted = false, int Auftrag = 4711) => new()
        {
            ID = Id, AuftragID = Auftrag, Eigenschaften = "", Bemerkungen = "", FoerderZeitraum = new(null, null),
            Zeitraum = new(new DateTime(2026, 1, 1), Bis), TechDaten = Tech(Deleted)
        };
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            db.AddRange(Teilnahme(1, new DateTime(2026, 4, 30)), Teilnahme(2, null), Teilnahme(3, null, Deleted: true), Teilnahme(4, null, Auftrag: 4712));
            db.SaveChanges();
        }

        // Order() makes the comparison independent of the order GetTnIds returns.
        Assert.Equal(Expected, (await AufträgeManager.GetTnIds(4711, DateTime.Parse(Day))).Order());
    }
}
