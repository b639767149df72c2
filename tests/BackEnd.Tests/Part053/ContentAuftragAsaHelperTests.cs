/*
 * Checks AsaHelper's static functions. They name contingents and count their months, match a
 * carrier's monthly contingent to an existing one, and parse the texts of emaw remarks and
 * deletion notices into hours, measure years and notice data.
 */
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Orders, AsA flex contingents: a participant's contingent is named by its months, a carrier's
/// monthly contingent is matched to an existing one by its case id and month, and the hours
/// per month are spread over at most a year.
/// </summary>
public class ContentAuftragAsaHelperTests
{
    /// <summary>
    /// Every period starts in 2024; ToYear lets the end run into the next year.
    /// </summary>
    private static ZeitraumType Period(int FromMonth, int FromDay, int ToMonth, int ToDay, int ToYear = 2024) =>
        new(new DateTime(2024, FromMonth, FromDay), new DateTime(ToYear, ToMonth, ToDay));

    [Fact]
    public void A_contingent_is_named_by_its_months_and_its_hours_spread_over_at_most_twelve_months()
    {
        // 4 to 28 March is one month named "3/2024"; March 2024 to May 2025 is named by both
        // months, yet its month count is capped at 12. 25 hours over the 12 months of 2024 gives
        // "3", about 2.08 rounded up.
        Assert.Equal("Kontingent 3/2024", AsaHelper.GenerateTnContingentName(Period(3, 4, 3, 28)));
        Assert.Equal("Kontingent 3/2024 bis 5/2025", AsaHelper.GenerateTnContingentName(Period(3, 4, 5, 2, 2025)));
        Assert.Equal(12, AsaHelper.GetMonths(Period(3, 4, 5, 2, 2025)));
        Assert.Equal("3", AsaHelper.GetStundenzahlMonat(25, AsaHelper.GetMonths(Period(1, 1, 12, 31))));
    }

    /// <summary>
    /// A fixed case ID, so "same case" compares equal IDs.
    /// </summary>
    private static readonly Guid Fall = Guid.Parse("6f1c1b8e-2d7a-4a43-9d55-0c6f8e1a2b3c");

    /// <summary>
    /// The existing contingent covers 5 to 15 March of one case. 1 to 2 March touches none of those
    /// days, and a fresh Guid stands for another case.
    /// </summary>
    [Theory]
    [InlineData(1, 31, true, true)]     // same case, same month, overlapping
    [InlineData(10, 20, true, true)]
    [InlineData(1, 31, false, false)]   // another case
    [InlineData(1, 2, true, false)]     // not overlapping the existing days 5-15
    public void A_monthly_contingent_matches_only_within_the_same_case_and_month(int FromDay, int ToDay, bool SameCase, bool Matches)
    {
        var existing = Period(3, 5, 3, 15);

        Assert.Equal(Matches, AsaHelper.MatchesMonthlyContingent(existing, Fall, Period(3, FromDay, 3, ToDay), SameCase ? Fall : Guid.NewGuid()));
    }

    [Fact]
    public void Equal_periods_match_even_without_a_case_and_different_months_never()
    {
        // Identical periods match even with no case ID. Periods spanning different months never
        // match, even for the same case. Empty case IDs with periods that merely overlap do not
        // match.
        Assert.True(AsaHelper.MatchesMonthlyContingent(Period(3, 5, 3, 15), null, Period(3, 5, 3, 15), null));
        Assert.False(AsaHelper.MatchesMonthlyContingent(Period(3, 5, 4, 15), Fall, Period(3, 1, 4, 30), Fall));
        Assert.False(AsaHelper.MatchesMonthlyContingent(Period(3, 5, 3, 15), Guid.Empty, Period(3, 1, 3, 30), Guid.Empty));
    }

    /// <summary>
    /// With a factor, 2,8056 * 30 Minuten is 2.8056 × 0.5 h = 1.4028 hours; comma decimals are
    /// read.
    /// </summary>
    [Theory]
    [InlineData("Begleitung: Teilnehmer 1,5 Stunden", 1.5)]
    [InlineData("Begleitung: Teilnehmer 2,8056 * 30 Minuten", 1.4028)]
    [InlineData("Begleitung: Teilnehmer 0,0008 * 1500 Stunden", 0.02)]
    public void The_support_hours_of_an_emaw_remark_are_read_with_or_without_factor(string Bemerkung, double Stunden)
    {
        // The third argument compares to six decimal places.
        Assert.Equal(Stunden, AsaHelper.GetDauerBegleitungsstunden(Bemerkung), 6);
    }

    [Fact]
    public void A_measure_year_is_read_from_its_emaw_text_and_a_malformed_text_is_refused()
    {
        // The text has the form "number: dd.MM.yyyy - dd.MM.yyyy"; single-digit day or month is
        // refused, and so is an hours remark without the participant part.
        var jahr = AsaHelper.GetMnJahr("2: 15.08.2023 - 14.08.2024 (Maßnahmejahr)");

        Assert.Equal((2, new DateTime(2023, 8, 15), new DateTime(2024, 8, 14)), (jahr.No, jahr.Begin, jahr.End));
        Assert.Throws<ArgumentException>(() => AsaHelper.GetMnJahr("2: 1.8.2023 - 14.08.2024"));
        Assert.Throws<ArgumentException>(() => AsaHelper.GetDauerBegleitungsstunden("Begleitung: 3 Stunden"));
    }

    [Fact]
    public void A_deletion_notice_gives_the_period_support_element_and_total_hours()
    {
        // "08.2024 - 07.2025" becomes 1 August 2024 to the end of July 2025, compared by date
        // only. The element text maps to its enum value, and 120,5 becomes 120.5m.
        var result = AsaHelper.GetKontingentLöschMitteilungData(true, "1: 08.2024 - 07.2025 Abmeldung £45 / Stabilisierung Berufsausbildung / Monat Begleitung gesamt: 120,5 Stunden");

        Assert.True(result.IsValid);
        Assert.Equal(("1", new DateTime(2024, 8, 1), new DateTime(2025, 7, 31), 120.5m), (result.Data.MnJahr, result.Data.Zeitraum.Von, result.Data.Zeitraum.Bis?.Date, result.Data.StdGesamt));
        Assert.Equal(LöschMitteilungData.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung, result.Data.BeglElement);
        // A notice without the element and total parts is reported invalid instead of throwing.
        Assert.False(AsaHelper.GetKontingentLöschMitteilungData(true, "1: 08.2024 - 07.2025 Abmeldung").IsValid);
    }

    [Theory]
    [InlineData("Begleitung: Teilnehmer 1.5 Stunden", 1.5)]
    [InlineData("Begleitung: Teilnehmer 2.8056 * 30 Minuten", 1.4028)]
    public void The_support_hours_are_read_with_a_decimal_point_too(string Bemerkung, double Stunden)
    {
        Assert.Equal(Stunden, AsaHelper.GetDauerBegleitungsstunden(Bemerkung), 6);
    }

    /// <summary>
    /// The limit is read from "Begrenzung auf N Minuten ProStunde" and is 60 when absent. The false
    /// case uses the form without the "Abmeldung" part.
    /// </summary>
    [Theory]
    [InlineData(true, "1: 08.2024 - 07.2025 Abmeldung £45 / Betrieb / Monat Begleitung gesamt: 80 Stunden Begrenzung auf 45 Minuten ProStunde", 45)]
    [InlineData(false, "1: 08.2023 - 07.2024 Begleitung gesamt: 80 Stunden Begrenzung auf 30 Minuten ProStunde", 30)]
    [InlineData(true, "1: 08.2024 - 07.2025 Abmeldung £45 / Betrieb / Monat Begleitung gesamt: 80 Stunden", 60)]
    public void A_deletion_notice_gives_its_minute_limit_per_hour_or_sixty(bool From2024_08, string Text, int Minuten)
    {
        Assert.Equal(Minuten, AsaHelper.GetKontingentLöschMitteilungData(From2024_08, Text).Data.MinProStunde);
    }
}
