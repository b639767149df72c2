/*
 * Seeds deadlines under one deadline type through ConnectionManager's data context. It then calls
 * FristenManager.GetFristen in the participant page mode with the key Tv and checks which
 * deadlines come back and in what order. In the first test, two of four deadlines are dated in
 * March 2026 for key 7. The second test checks that a deadline referenced as Tn rather than
 * Teilnahme is still listed when no period is given.
 */
using Priletra.life;
using Priletra.life.Fristen;
using Priletra.life.Managers.Fristen;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Deadlines (src/Fristen): the deadline page lists what FristenManager loads through the program's
/// ConnectionManager for a participation and a period, including the deadlines that page makes.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class FristenManagerTests
{
    /// <summary>
    /// A string because ReferenceEntityKey is compared as text.
    /// </summary>
    private const string Tv = "7";

    /// <summary>
    /// Builds a deadline for the given key and reference type, due on Datum and ending 14 days
    /// later; for example 2026-03-20 ends on 2026-04-03.
    /// </summary>
    private static Frist Frist(string Bezeichnung, DateOnly Datum, string Key = Tv, FristenReferenceEntity Type = FristenReferenceEntity.Teilnahme) => new()
    {
        Bezeichnung = Bezeichnung, ReferenceEntityKey = Key, ReferenceEntityType = Type,
        FristDatum = Datum, FristendeDatum = Datum.AddDays(14), TechDaten = new TechDatenType()
    };

    [Fact]
    public async Task A_deadline_falling_due_in_the_period_is_listed_for_its_participation()
    {
        using var database = new ConnectionManagerSqlite();
        using (var db = ConnectionManager.NewDataContext())
        {
            var art = new Fristenart { Bezeichnung = "Wiedervorlage", TechDaten = new TechDatenType() };
            foreach (var frist in new[] { Frist("Zeugnis anfordern", new(2026, 3, 20)), Frist("Bericht", new(2026, 3, 5)),
                Frist("Später", new(2026, 5, 1)), Frist("Andere Tn", new(2026, 3, 10), Key: "8") })
                art.Fristen.Add(frist);
            db.UserAcronym = "TST";
            db.Add(art);
            db.SaveChanges();
        }

        // Traced: Bericht (5 March) and Zeugnis anfordern (20 March) lie in the period, and the
        // latter is listed even though its end date of 3 April falls after End. Später (1 May) is
        // outside the period, and Andere Tn has key 8.
        var fristen = await FristenManager.GetFristen(FristenPageModes.Tn, TnId: Tv, Begin: new DateTime(2026, 3, 1), End: new DateTime(2026, 3, 31));

        // Expected in date order: 5 March before 20 March, which is not the order they were seeded
        // in.
        Assert.Equal(["Bericht", "Zeugnis anfordern"], fristen.Select(x => x.Bezeichnung));
        // Each deadline comes back with its type loaded.
        Assert.All(fristen, x => Assert.Equal("Wiedervorlage", x.Art.Bezeichnung));
    }

    [Fact]
    public async Task A_deadline_the_participants_page_makes_is_listed_on_that_page()
    {
        using var database = new ConnectionManagerSqlite();
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            // CreateDefaultFrist refers a deadline made on the participant's page to FristenReferenceEntity.Tn
            db.Add(new Fristenart { Bezeichnung = "Wiedervorlage", TechDaten = new TechDatenType(), Fristen = [Frist("Zeugnis anfordern", DateOnly.FromDateTime(DateTime.Today), Type: FristenReferenceEntity.Tn)] });
            db.SaveChanges();
        }

        // No Begin or End is given; the deadline dated today is still listed.
        var fristen = await FristenManager.GetFristen(FristenPageModes.Tn, TnId: Tv);

        Assert.Equal("Zeugnis anfordern", Assert.Single(fristen).Bezeichnung);
    }
}
