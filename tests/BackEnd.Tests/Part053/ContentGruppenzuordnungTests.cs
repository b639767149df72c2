/*
 * Builds a fresh in-memory SQLite database for each test, holding one participant's five group
 * assignments. It then asks the manager for them with and without a registration and checks names,
 * periods and order. Database() seeds the data through its own context, disposes that context and
 * returns the still open connection. Each test then opens a new context on the connection, so the
 * queries read stored rows rather than entities tracked by the seeding context. Together the two
 * tests fix which seeded rows the manager keeps: the one on the registration and the general one.
 */
using BackEnd.Tests.Part050;
using Microsoft.Data.Sqlite;
using Priletra.life.Content.Gruppenzuordnung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Group assignment of a participant: assignments with the period the participant is in the group,
/// stored on the SQLite replacement of 050 and loaded by the group assignment page's manager for
/// the active registration.
/// </summary>
[Collection("connect.core statics")]
public class ContentGruppenzuordnungTests
{
    /// <summary>
    /// Tn is the person every assignment belongs to. Tv is the registration asked for, and OtherTv
    /// is a second registration whose assignment must not show up.
    /// </summary>
    private const int Tn = 5, Tv = 7, OtherTv = 8;

    private static SqliteConnection Database()
    {
        // assignments and bare registrations only: their foreign keys to person, order and the rest stay unchecked
        var connection = new SqliteConnection("Data Source=:memory:;Foreign Keys=False");
        // An in-memory SQLite database lives only while its connection is open. The connection is
        // therefore returned open, and the caller's using statement ends the database.
        connection.Open();
        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "TST" };
        db.Database.EnsureCreated();
        var kurs = new Teilnehmerfilter { Bezeichnung = "Deutschkurs A" };
        var allgemein = new Teilnehmerfilter { Bezeichnung = "Newsletter" };
        var geloescht = new Teilnehmerfilter { Bezeichnung = "Alt" };
        // A dynamic filter assigned on Tv. The first test's expected list leaves it out even
        // though it sits on the asked-for registration.
        var dynamisch = new Teilnehmerfilter { Bezeichnung = "Ab 25", IstDynamischerFilter = true };
        db.AddRange(new Teilnahmeverlauf { ID = Tv }, new Teilnahmeverlauf { ID = OtherTv });
        // Five assignments of the same person: on Tv from 5 Jan to 31 Mar 2026; general and
        // open-ended from 1 Jun 2025; on OtherTv in 2024; on Tv to a group deleted below; on Tv to
        // the dynamic filter. Only the first two are expected back.
        db.AddRange(
            new TeilnehmerfilterReg { Kategorie = kurs, PersonID = Tn, TeilnahmeverlaufID = Tv, Zeitraum = new ZeitraumType(new DateTime(2026, 1, 5), new DateTime(2026, 3, 31)) },
            new TeilnehmerfilterReg { Kategorie = allgemein, PersonID = Tn, Zeitraum = new ZeitraumType(new DateTime(2025, 6, 1)) },
            new TeilnehmerfilterReg { Kategorie = kurs, PersonID = Tn, TeilnahmeverlaufID = OtherTv, Zeitraum = new ZeitraumType(new DateTime(2024, 1, 1), new DateTime(2024, 2, 1)) },
            new TeilnehmerfilterReg { Kategorie = geloescht, PersonID = Tn, TeilnahmeverlaufID = Tv },
            new TeilnehmerfilterReg { Kategorie = dynamisch, PersonID = Tn, TeilnahmeverlaufID = Tv });
        db.SaveChanges();
        // The group is first stored and then marked deleted in a second save. Its assignment on Tv
        // must still not be listed.
        geloescht.TechDaten.Geloescht = true;
        db.SaveChanges();
        return connection;
    }

    [Fact]
    public async Task A_participant_in_a_group_from_one_date_to_another_is_listed_for_the_registration()
    {
        using var connection = Database();
        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection));

        // The registration is a new object with only its ID set, so the manager can only go by
        // Tv's ID.
        var assignments = await new GruppenzuordnungenManager().LoadAssignmentsAsync(db, new Teilnahmeverlauf { ID = Tv }, Tn);

        // The course group comes first, then the general one. Names are looked up through Find by
        // KategorieID, and the open end of the general assignment comes back as a null Bis.
        Assert.Equal<(string, DateTime, DateTime?)>([("Deutschkurs A", new DateTime(2026, 1, 5), (DateTime?)new DateTime(2026, 3, 31)), ("Newsletter", new DateTime(2025, 6, 1), null)],
            assignments.Select(x => (db.Teilnehmerfilter.Find(x.KategorieID)!.Bezeichnung, x.Zeitraum.Von!.Value, x.Zeitraum.Bis)));
        // 1 Feb 2026 lies inside 5 Jan–31 Mar 2026, while 1 Apr 2026 is the day after its end.
        Assert.True(assignments[0].Zeitraum.Contains(new DateTime(2026, 2, 1)));
        Assert.False(assignments[0].Zeitraum.Contains(new DateTime(2026, 4, 1)));
    }

    [Fact]
    public async Task Without_an_active_registration_only_the_persons_general_groups_are_listed()
    {
        using var connection = Database();
        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection));

        // With no registration, every assignment tied to one is dropped, Tv's included. Only the
        // one from 1 Jun 2025 is left.
        var assignments = await new GruppenzuordnungenManager().LoadAssignmentsAsync(db, null, Tn);

        Assert.Equal([new DateTime(2025, 6, 1)], assignments.Select(x => x.Zeitraum.Von!.Value));
    }
}
