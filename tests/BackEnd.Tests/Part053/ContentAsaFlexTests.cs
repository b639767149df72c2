/*
 * Checks EvaluationYearModel and AufträgeManager.GetMaßnahmejahre, which cut a measure year into
 * billing months and an order's period into numbered measure years; these are plain computations
 * with no database.
 */
using Priletra.life.Content.Auftrag.AsAflex.Kontingent;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// AsA flex billing: a measure year is split into the evaluation months the quota is billed by.
/// </summary>
public class ContentAsaFlexTests
{
    [Fact]
    public void A_year_starting_mid_month_is_split_into_a_partial_month_whole_months_and_a_cut_last_piece()
    {
        // Starting on 15 August 2023, the year ends one second before 15 August 2024. The months
        // are a partial August, eleven whole months from September to July, and 1 to 14 August
        // 2024, giving 13 in all.
        var year = new EvaluationYearModel(1, new DateTime(2023, 8, 15));

        Assert.Equal(new DateTime(2024, 8, 14, 23, 59, 59), year.EndDate);
        Assert.Equal(13, year.Months.Count);
        Assert.Equal((new DateTime(2023, 8, 15), new DateTime(2023, 8, 31, 23, 59, 59)), (year.Months[0].StartDate, year.Months[0].EndDate));
        Assert.Equal(new DateTime(2023, 9, 1), year.Months[1].StartDate);
        Assert.Equal((new DateTime(2024, 8, 1), year.EndDate), (year.Months[12].StartDate, year.Months[12].EndDate));
        Assert.Equal("Maßnahmejahr (2023/24)", year.DisplayText);
    }

    [Theory]
    [InlineData(2024, 1, 12, "2024")]
    [InlineData(2023, 8, 12, "2023/24")]
    public void A_year_starting_on_the_first_has_twelve_months(int Year, int Month, int Count, string Display)
    {
        // A year starting on the first has twelve whole months; it shows a single year for January
        // and "2023/24" for August.
        var year = new EvaluationYearModel(1, new DateTime(Year, Month, 1));

        Assert.Equal(Count, year.Months.Count);
        Assert.Equal(Display, year.DisplayYear);
        Assert.Equal(year.EndDate, year.GetPeriod().Bis);
    }

    [Theory]
    [InlineData("2026-01-15", 2, "2026-01-15 23:59:59")]   // the last year is cut at the order's end
    [InlineData("2025-02-28", 1, "2025-02-28 23:59:59")]
    public void An_orders_period_is_split_into_measure_years_from_its_start(string Bis, int Count, string LastEnd)
    {
        // From 1 March 2024: an end of 15 January 2026 gives two years, the second starting on 1
        // March 2025 and cut at the last second of the end day. An end of 28 February 2025 gives
        // one year ending on that day.
        var years = AufträgeManager.GetMaßnahmejahre(new ZeitraumType(new DateTime(2024, 3, 1), DateTime.Parse(Bis)));

        Assert.Equal(Enumerable.Range(1, Count), years.Select(x => x.Number));
        Assert.Equal(new DateTime(2024, 3, 1).AddYears(Count - 1), years[^1].StartDate);
        Assert.Equal(DateTime.Parse(LastEnd), years[^1].EndDate);
    }
}
