using System.Reflection;
using BackEnd.Tests.Part050;
using Microsoft.Data.Sqlite;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The measure result section of a report reads the result of the report's participation (TvID) as a whole,
/// with the parts the user switched on (goal reached, termination reason, whereabouts), here on the SQLite
/// replacement of 050. A result of one section of the participation is not the measure's result.
/// </summary>
[Collection("connect.core statics")]
public class BerichtMassnahmeergebnisTests
{
    private const int Tv = 7;

    private static QlDataContext Db(SqliteConnection Connection) => new(QlDataContextTests.SqliteOptions(Connection)) { UserAcronym = "TST" };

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

    private static BerichtMassnahmeergebnisModule Section(bool Ziel, bool Beendigung)
    {
        var report = new BerichtObject();
        typeof(BerichtObject).GetField("TvID", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(report, Tv);
        var gruppe = report.Modulgruppen.First();
        var section = new BerichtMassnahmeergebnisModule(gruppe) { IsZielerreichungSichtbar = Ziel, IsBeendigungsgrundSichtbar = Beendigung };
        gruppe.Add(section);
        return section;
    }

    [Fact]
    public void The_participations_result_shows_goal_and_termination_reason_not_a_sections_result()
    {
        using var connection = Open(
            new Beendigungsgruende { ID = 3, Bezeichnung = "Regulär beendet", Kuerzel = "RB" },
            new Massnahmeergebnisse { TeilnahmeverlaufID = Tv, TeilnahmeverlaufAbschnittID = 11, MassnahmzielErreicht = false },
            new Massnahmeergebnisse { TeilnahmeverlaufID = Tv, MassnahmzielErreicht = true, BeendigungsgrundID = 3 });

        using var db = Db(connection);
        var row = Assert.Single(Section(true, true).GetData(db).Cast<BerichtMassnahmeergebnisModule.DataClass>());

        Assert.Equal(("Maßnahmeziel erreicht", "Regulär beendet"), (row.Zielerreichung, row.Beendigungsgrund));
        Assert.False(row.Show_Verbleibsgrund);
    }

    [Fact]
    public void Without_the_goal_a_result_with_no_termination_reason_gives_no_row()
    {
        using var connection = Open(new Massnahmeergebnisse { TeilnahmeverlaufID = Tv, MassnahmzielErreicht = true });

        using var db = Db(connection);

        Assert.Empty(Section(false, true).GetData(db));
        // the same result with the goal switched on
        Assert.Single(Section(true, false).GetData(db).Cast<object>());
    }
}
