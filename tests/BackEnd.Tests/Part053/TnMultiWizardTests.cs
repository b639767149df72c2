using BackEnd.Tests.Part050;
using Microsoft.Data.Sqlite;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The participation wizard for several participants runs the single wizard's step (Execute) for each registration,
/// each with its own active stage and overall result, into which the exit values of the batch's result page go
/// (WizardOperations.GetRegistrierung). The wizard window, its result page and Execute's refresh of the shown
/// participant need WPF; the registrations are loaded and given the exit reason here on SQLite.
/// </summary>
public class TnMultiWizardTests
{
    private const int Grund = 7, Verbleib = 3;

    /// <summary>The result page's change: only the exit reason was ticked.</summary>
    private sealed class Beendigungsgrund : IErgebnisChange
    {
        public bool HasChanges() => true;
        public void SetChanges(Massnahmeergebnisse Ergebnis) => Ergebnis.BeendigungsgrundID = Grund;
    }

    [Fact]
    public void Two_registrations_ended_together_each_carry_the_exit_reason_in_their_own_result()
    {
        using var connection = new SqliteConnection("Data Source=:memory:;Foreign Keys=False");
        connection.Open();
        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "TST" };
        db.Database.EnsureCreated();
        foreach (var tv in new[] { 11, 12 })
            db.Add(new Teilnahmeverlauf { ID = tv, Eigenschaften = "", Bemerkungen = "", Zeitraum = new(new DateTime(2025, 1, 6), null), FoerderZeitraum = new(null, null),
                Qualifizierungsstufen = { new TeilnahmeverlaufsStufen { GrundKeineStufe = "Vorlauf", RealerZeitraum = new(new DateTime(2025, 1, 6), new DateTime(2025, 1, 31)) },
                                          new TeilnahmeverlaufsStufen { GrundKeineStufe = "Teilnahme", RealerZeitraum = new(new DateTime(2025, 2, 1), null) } } });
        db.Add(new Massnahmeergebnisse { TeilnahmeverlaufID = 12, VerbleibsgrundID = Verbleib });
        db.SaveChanges();

        var a = WizardOperations.GetRegistrierung(db, 11, new DateTime(2025, 3, 14), new Beendigungsgrund());
        var b = WizardOperations.GetRegistrierung(db, 12, new DateTime(2025, 3, 14), new Beendigungsgrund());

        Assert.Equal(("Teilnahme", "Teilnahme"), (a.Stufe!.GrundKeineStufe, b.Stufe!.GrundKeineStufe));
        Assert.Equal((11, Grund, (int?)null), (a.Ergebnis.TeilnahmeverlaufID, a.Ergebnis.BeendigungsgrundID, a.Ergebnis.VerbleibsgrundID));
        // the stored result takes the reason and keeps what the page left alone
        Assert.Equal((12, Grund, (int?)Verbleib), (b.Ergebnis.TeilnahmeverlaufID, b.Ergebnis.BeendigungsgrundID, b.Ergebnis.VerbleibsgrundID));
        Assert.Equal(Microsoft.EntityFrameworkCore.EntityState.Modified, db.Entry(b.Ergebnis).State);
    }
}
