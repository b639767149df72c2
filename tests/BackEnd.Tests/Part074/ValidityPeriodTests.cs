/*
 * Checks that ValidityPeriodAttribute on enum members limits each member to a date range. An empty
 * bound leaves that side open, and a member without the attribute is valid at any date.
 */
using Priletra.common;

namespace BackEnd.Tests.Part074;

public class ValidityPeriodTests
{
    public enum Tariff
    {
        [ValidityPeriod("01.01.2020", "31.12.2022", ErrorMessage = "Tarif 2020 gilt nur 2020 bis 2022.")]
        T2020,
        [ValidityPeriod("01.01.2023", "")]
        T2023,
        [ValidityPeriod("", "31.12.2019")]
        Old,
        Free
    }

    /// <summary>
    /// The Old row shows the end date still counts as valid. The other rows test a day inside a
    /// range or the day just beyond one of its bounds.
    /// </summary>
    [Theory]
    [InlineData(Tariff.T2020, "2021-06-01", true)]
    [InlineData(Tariff.T2020, "2023-01-01", false)]
    [InlineData(Tariff.T2020, "2019-12-31", false)]
    [InlineData(Tariff.T2023, "2030-01-01", true)]
    [InlineData(Tariff.T2023, "2022-12-31", false)]
    [InlineData(Tariff.Old, "2019-12-31", true)]
    [InlineData(Tariff.Old, "2020-01-01", false)]
    [InlineData(Tariff.Free, "1990-01-01", true)]
    public void EnumMember_IsValidOnlyInsideItsPeriod(Tariff tariff, string date, bool valid)
    {
        // The attribute dates are written as day.month.year, while the row dates are ISO strings
        // parsed with the invariant culture.
        Assert.Equal(valid, ValidityPeriodAttribute.IsValid(DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture), tariff));
    }

    [Fact]
    public void NoDate_IsAlwaysValid_AndTheErrorTextComesFromTheAttribute()
    {
        // A null date is expected to pass for any member. GetErrorText returns the ErrorMessage
        // set on that member's attribute.
        Assert.True(ValidityPeriodAttribute.IsValid(null, Tariff.T2020));
        Assert.Equal("Tarif 2020 gilt nur 2020 bis 2022.", ValidityPeriodAttribute.GetErrorText(Tariff.T2020));
    }
}
