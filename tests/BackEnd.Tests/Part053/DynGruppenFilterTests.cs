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
        new() { Id = 1, _Status = (int)Teilnahmestatus.Aktiv, Maßnahmekurzname = "BvB 2026", ALGII = true, AnzahlKinder = 2, Eintritt = new DateTime(2026, 2, 1) },
        new() { Id = 2, _Status = (int)Teilnahmestatus.Aktiv, Maßnahmekurzname = "AVGS Coaching", ALGII = true, AnzahlKinder = 0, Eintritt = new DateTime(2025, 9, 1), Geburtsort = "Kiel" },
        new() { Id = 3, _Status = (int)Teilnahmestatus.Inaktiv, Maßnahmekurzname = "bvb 2025", ALGII = false, AnzahlKinder = 1, Eintritt = new DateTime(2025, 8, 1) },
        new() { Id = 4, _Status = null, Maßnahmekurzname = "BvB 2026", ALGII = false, AnzahlKinder = 3, Eintritt = new DateTime(2026, 3, 1), Geburtsort = "Lübeck" },
    ];

    [Fact]
    public void A_dynamic_group_with_a_two_condition_filter_selects_the_right_people()
    {
        var members = DynGruppen.Fit(People, "[Status] = 0 And Contains([Maßnahmekurzname], 'BvB')");

        Assert.Equal([1], members.Select(x => x.Id));
    }

    [Theory]
    [InlineData("[ALGII] = True Or [AnzahlKinder] >= 3", new[] { 1, 2, 4 })]
    [InlineData("Not ([Status] In (0, 1))", new[] { 4 })]
    [InlineData("[Status] Is Null Or [Geburtsort] Is Null", new[] { 1, 3, 4 })]
    [InlineData("[Status] <> 1 And StartsWith([Maßnahmekurzname], 'bvb') And [Eintritt] >= #2026-01-01#", new[] { 1, 4 })]
    [InlineData("[Geburtsort] Is Not Null And Not EndsWith([Geburtsort], 'beck')", new[] { 2 })]
    [InlineData("[AnzahlKinder] Between(1, 2) Or [Maßnahmekurzname] Like 'AVGS%'", new[] { 1, 2, 3 })]
    public void The_stored_conditions_select_by_comparisons_lists_null_checks_dates_and_text(string Filter, int[] Expected)
    {
        Assert.Equal(Expected, DynGruppen.Fit(People, Filter).Select(x => x.Id));
    }

    [Theory]
    [InlineData("[ALGII] = True", null)]
    [InlineData("[Wohnort] = 'Kiel'", "Wohnort")]
    [InlineData("[ALGII] = True And", "operand expected")]
    [InlineData("[Maßnahmekurzname] = 'BvB", "unterminated string")]
    public void The_group_page_refuses_a_condition_it_cannot_use(string Filter, string? Error)
    {
        var message = DynGruppen.CheckFilter(GruppenArt.Teilnehmer, Filter);

        if (Error == null) Assert.Null(message);
        else Assert.Contains(Error, message);
    }
}
