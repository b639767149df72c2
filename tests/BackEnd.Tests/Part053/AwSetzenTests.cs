/*
 * Covers Anwesenheiten on an in-memory SQLite database: recording an attendance key over a range
 * of days, checking whether a range's weekend days carry entries, and refusing a reason the order
 * has no key for. Open creates the schema, one attendance key for order 3 and two participations
 * running through March, then sets the static user. Each test builds its own contexts on that one
 * open connection.
 */
using BackEnd.Tests.Part050;
using Microsoft.Data.Sqlite;
using Raldero.connect.core.Identity;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life;
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Attendance is recorded with the order's key for an eM@w attendance type (SetPrimäreAnwesenheit), one row a day and
/// participation, on the SQLite replacement of 050.
/// </summary>
[Collection("connect.core statics")]
public class AwSetzenTests
{
    private const int Auftrag = 3, TvA = 11, TvB = 12;

    /// <summary>
    /// Every context gets the acronym TST and shares the caller's connection.
    /// </summary>
    private static QlDataContext Db(SqliteConnection Connection) => new(QlDataContextTests.SqliteOptions(Connection)) { UserAcronym = "TST" };

    private static SqliteConnection Open()
    {
        // An in-memory database lives only while this connection is open, so it is returned open.
        // Foreign keys are off because order 3 itself is never stored.
        var connection = new SqliteConnection("Data Source=:memory:;Foreign Keys=False");
        connection.Open();
        using var db = Db(connection);
        db.Database.EnsureCreated();
        // The only key of order 3. The first test expects every recorded entry to carry its ID.
        db.Add(new AnwesenheitsschluesselMassnahmen { AuftragID = Auftrag, Bezeichnung = "Präsenz", Symbol = "P", Eigenschaften = "", FarbeHintergrund = "", FarbeVordergrund = "", emawName = "Anwesenheit - Praesenz", emawNamePlanung = "" });
        // the participations run through March: the days outside them are frozen
        foreach (var tv in new[] { TvA, TvB })
            db.Add(new Teilnahmeverlauf { ID = tv, AuftragID = Auftrag, Eigenschaften = "", Bemerkungen = "", Zeitraum = new(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31)), FoerderZeitraum = new(null, null) });
        db.SaveChanges();
        typeof(IdentityManager).GetProperty(nameof(IdentityManager.User))!.SetValue(null, new QlUser { UserId = 5 });
        return connection;
    }

    [Fact]
    public void Attendance_of_two_participants_over_a_week_is_recorded_and_summed()
    {
        using var connection = Open();
        using (var db = Db(connection))
        {
            foreach (var tv in new[] { TvA, TvB })
            {
                // 3 to 7 March 2025 is Monday to Friday: five days at 360 minutes each, 1800 per
                // participant.
                var result = Anwesenheiten.SetPrimäreAnwesenheit(db, tv, Auftrag, AnwesendEmawSchluessel.AnwesenheitPraesenz,
                    new DateTime(2025, 3, 3), new DateTime(2025, 3, 7), AwHerkunft.User, 0, new AwData { AwMinuten = 360 });
                Assert.Null(result.Exception);
            }
            // Saved once for both participants, then read back through a fresh context.
            db.SaveChanges();
        }

        using var check = Db(connection);
        var key = check.AnwesenheitsschluesselMassnahmen.Single().ID;
        var sums = check.AnwesenheitTn.GroupBy(a => a.TeilnahmeverlaufID).ToDictionary(g => g.Key, g => (Days: g.Count(), Minutes: g.Sum(a => a.AwMinuten)));
        Assert.Equal((5, 1800), sums[TvA]);
        Assert.Equal((5, 1800), sums[TvB]);
        Assert.All(check.AnwesenheitTn, a => Assert.Equal(key, a.AnwesenheitsschluesselID));
    }

    [Fact]
    public void With_an_order_the_free_days_count_as_covered_only_when_each_has_an_entry()
    {
        using var connection = Open();
        using var db = Db(connection);
        // Herkunft and HerkunftID match the arguments of the check below, which are User and 7.
        AnwesenheitTn Entry(int Day) => new() { TeilnahmeverlaufID = TvA, Datum = new DateTime(2025, 3, Day), Herkunft = (int)AwHerkunft.User, HerkunftID = 7 };
        // two weeks with the weekends 8/9 and 15/16 March: only one Saturday has an entry
        db.Add(Entry(8));
        db.SaveChanges();
        // An entry exists in the range, so the first value is true. Only 8 March of the four
        // weekend days has one, so the second is false.
        Assert.Equal((true, false), Anwesenheiten.HasAnwesenheitAndWeekEnd(db, TvA, new DateTime(2025, 3, 3), new DateTime(2025, 3, 16), AwHerkunft.User, 7, Auftrag));

        db.AddRange(Entry(9), Entry(15), Entry(16));
        db.SaveChanges();
        // Once 8, 9, 15 and 16 March all have entries, the weekend counts as covered.
        Assert.Equal((true, true), Anwesenheiten.HasAnwesenheitAndWeekEnd(db, TvA, new DateTime(2025, 3, 3), new DateTime(2025, 3, 16), AwHerkunft.User, 7, Auftrag));
    }

    [Fact]
    public void An_absence_reason_the_order_has_no_key_for_is_refused()
    {
        using var connection = Open();
        using var db = Db(connection);

        // Order 3 has no key for FehlzeitKind, so the call throws before anything is added to the
        // context's local set.
        Assert.Throws<ArgumentException>(() => Anwesenheiten.SetPrimäreAnwesenheit(db, TvA, Auftrag, AnwesendEmawSchluessel.FehlzeitKind,
            new DateTime(2025, 3, 3), new DateTime(2025, 3, 3), AwHerkunft.User, 0));
        Assert.Empty(db.AnwesenheitTn.Local);
    }
}
