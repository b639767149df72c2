using Priletra.life;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Dynamic groups: the members are the people whose row fits the group's stored filter condition,
/// criteria text as the group page's filter editor writes it (read by the DevExpress stand-in's
/// parser). The group itself is a view model (WPF), so its filter step is called with the rows.
/// </summary>
public class DynGruppenFilterTests
{
    private static readonly DynGruppenTn[] People =
    [
        new() { Id = 1, _Status = (int)Teilnahmestatus.Aktiv, Maßnahmekurzname = "BvB 2026" },
        new() { Id = 2, _Status = (int)Teilnahmestatus.Aktiv, Maßnahmekurzname = "AVGS Coaching" },
        new() { Id = 3, _Status = (int)Teilnahmestatus.Inaktiv, Maßnahmekurzname = "bvb 2025" },
        new() { Id = 4, _Status = null, Maßnahmekurzname = "BvB 2026" },
    ];

    [Fact]
    public void A_dynamic_group_with_a_two_condition_filter_selects_the_right_people()
    {
        var members = DynGruppen.Fit(People, "[Status] = 0 And Contains([Maßnahmekurzname], 'BvB')");

        Assert.Equal([1], members.Select(x => x.Id));
    }

    [Theory]
    [InlineData("[ALGII] = True", null)]
    [InlineData("[Wohnort] = 'Kiel'", "Wohnort")]
    public void The_group_page_refuses_a_condition_it_cannot_use(string Filter, string? Error)
    {
        var message = DynGruppen.CheckFilter(GruppenArt.Teilnehmer, Filter);

        if (Error == null) Assert.Null(message);
        else Assert.Contains(Error, message);
    }
}
