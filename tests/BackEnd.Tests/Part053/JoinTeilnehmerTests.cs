using System.Runtime.CompilerServices;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Merging persons (JoinTeilnehmerWizardWindow): the programmes page lets the user go on (TnJoinViewModel.LastEnabled,
/// bound to its Next button) while the chosen follow-ups form chains, not when a chain runs back into itself.
/// </summary>
public class JoinTeilnehmerTests
{
    [Fact]
    public void Follow_up_chains_let_the_merge_go_on_and_a_loop_stops_it()
    {
        // the view model's constructor needs WPF's dispatcher (004's busy indicator)
        var join = (TnJoinViewModel)RuntimeHelpers.GetUninitializedObject(typeof(TnJoinViewModel));
        TnJoinViewModel.MaMgClass Row(int ID, int? FolgeVon) => new() { Join = join, tv = new Teilnahmeverlauf { ID = ID, AuftragID = 3, FolgeVonID = FolgeVon, TechDaten = new TechDatenType() } };
        var rows = new[] { Row(1, null), Row(2, 1), Row(3, 2) };
        join.Maßnahmen = rows;

        Assert.True(join.LastEnabled);

        rows[0].FolgeVonID = 3;
        Assert.False(join.LastEnabled);
    }
}
