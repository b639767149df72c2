/*
 * Date, text and enum helpers, with the calendar helpers run under de-DE through InGerman so week
 * numbers follow German week rules whatever the machine's culture. InGerman restores the previous
 * culture in finally, so a failing case cannot leak de-DE into later tests. The rest cover quarter
 * and month bounds, edit distance, the cached XML serializer, enum short names, age, decimal
 * parsing and mail address checks.
 */
using System.Globalization;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Algorithms;
using Raldero.Infrastructure.Calendar;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Xml;
using Raldero.Types.Enums;

namespace BackEnd.Tests.Part061;

public class HelperTests
{
    /// <summary>
    /// Changes CurrentCulture only for the running thread and restores it even when action throws.
    /// </summary>
    private static T InGerman<T>(Func<T> action)
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { return action(); }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    /// <summary>
    /// Weeks start on Monday and week 1 holds the first Thursday, so early January days can fall in
    /// the previous year's week 53 and late December days in the next year's week 1.
    /// </summary>
    [Theory]
    [InlineData("2024-06-12", 24)]
    [InlineData("2021-01-01", 53)]
    [InlineData("2024-12-30", 1)]
    [InlineData("2026-01-01", 1)]
    public void CalendarWeek_FollowsGermanWeekRules(string date, int week)
    {
        Assert.Equal(week, InGerman(() => DateTime.Parse(date, CultureInfo.InvariantCulture).GetCalendarWeek()));
    }

    [Fact]
    public void CalendarWeek_RunsFromMondayToNextMonday()
    {
        // EndDate is the following Monday, not Sunday, so the week is half-open; ToString gives
        // week/year.
        var week = InGerman(() => new CalendarWeek(new DateTime(2024, 6, 12)));

        Assert.Equal(24, week.WeekNo);
        Assert.Equal(new DateTime(2024, 6, 10), week.StartDate);
        Assert.Equal(new DateTime(2024, 6, 17), week.EndDate);
        Assert.Equal("24/2024", week.ToString());
    }

    /// <summary>
    /// A mid-month day in each quarter's months; the end date is the quarter's last calendar day at
    /// midnight.
    /// </summary>
    [Theory]
    [InlineData(2, 1, "2024-01-01", "2024-03-31")]
    [InlineData(5, 2, "2024-04-01", "2024-06-30")]
    [InlineData(9, 3, "2024-07-01", "2024-09-30")]
    [InlineData(12, 4, "2024-10-01", "2024-12-31")]
    public void Quarter_SpansThreeMonths(int month, int number, string start, string end)
    {
        var quarter = new Quarter(new DateTime(2024, month, 15));

        Assert.Equal(number, quarter.QuarterNo);
        Assert.Equal(DateTime.Parse(start, CultureInfo.InvariantCulture), quarter.StartDate);
        Assert.Equal(DateTime.Parse(end, CultureInfo.InvariantCulture), quarter.EndDate);
    }

    [Theory]
    [InlineData("2024-06-12", "2024-06-10", "2024-06-16")]
    [InlineData("2024-06-16", "2024-06-10", "2024-06-16")]
    [InlineData("2024-06-10", "2024-06-10", "2024-06-16")]
    public void MondayAndSunday_BoundTheWeek(string date, string monday, string sunday)
    {
        var d = DateTime.Parse(date, CultureInfo.InvariantCulture);
        // Monday and Sunday bound the week inclusively, so a Sunday stays in its own week.
        Assert.Equal(DateTime.Parse(monday, CultureInfo.InvariantCulture), d.GetMondayDate());
        Assert.Equal(DateTime.Parse(sunday, CultureInfo.InvariantCulture), d.GetSundayDate());
    }

    [Fact]
    public void MonthAndDayBounds_AreInclusive()
    {
        var d = new DateTime(2024, 2, 10, 13, 0, 0);

        Assert.Equal(new DateTime(2024, 2, 1), d.FirstDayInMonth());
        // Month and day ends are one millisecond before the next boundary, and EndOfDay on
        // MaxValue returns MaxValue instead of overflowing.
        Assert.Equal(new DateTime(2024, 3, 1).AddMilliseconds(-1), d.LastDayInMonth());
        Assert.Equal(new DateTime(2024, 2, 11).AddMilliseconds(-1), d.EndOfDay());
        Assert.Equal(DateTime.MaxValue, DateTime.MaxValue.EndOfDay());
    }

    /// <summary>
    /// Counts single-character inserts, deletes and substitutions: kitten to sitting takes two
    /// substitutions and one insert, 3; an empty string takes one insert per character.
    /// </summary>
    [Theory]
    [InlineData("kitten", "sitting", 3)]
    [InlineData("", "abc", 3)]
    [InlineData("Meier", "Meyer", 1)]
    [InlineData("gleich", "gleich", 0)]
    public void Levenshtein_CountsEdits(string first, string second, int distance)
    {
        Assert.Equal(distance, Levenshtein.ComputeDistance(first, second));
    }

    /// <summary>
    /// Public type with public settable properties, as XmlSerializer requires.
    /// </summary>
    public class Person
    {
        public string Name { get; set; }
        public DateTime Born { get; set; }
    }

    [Fact]
    public void ManagedXmlSerializer_ReusesOneSerializerPerType_AndRoundTrips()
    {
        var serializer = ManagedXmlSerializer.Create<Person>();
        // Create by type argument and by Type return the same cached instance.
        Assert.Same(serializer, ManagedXmlSerializer.Create(typeof(Person)));

        var writer = new StringWriter();
        serializer.Serialize(writer, new Person { Name = "Anna", Born = new DateTime(1990, 5, 1) });
        var back = (Person)serializer.Deserialize(new StringReader(writer.ToString()));

        Assert.Equal("Anna", back.Name);
        Assert.Equal(new DateTime(1990, 5, 1), back.Born);
    }

    [Fact]
    public void EnumShortNamesComeFromDisplay2AndUnknownTextsParseToDefault()
    {
        // Short names map both ways, and an unknown short name throws rather than falling back.
        Assert.Equal(Geschlecht.Männlich, EnumHelper<Geschlecht>.GetFromShortName("M"));
        Assert.Equal("X", EnumHelper<Geschlecht>.GetShortName(Geschlecht.KeineAngabe));
        Assert.Throws<ArgumentException>(() => EnumHelper<Geschlecht>.GetFromShortName("?"));
        // TryParse takes numeric text, and unknown text gives the default value instead of
        // throwing.
        Assert.Equal(Geschlecht.Weiblich, EnumHelper<Geschlecht>.TryParse("1"));
        Assert.Equal(default(Geschlecht), EnumHelper<Geschlecht>.TryParse("keins"));
    }

    // the person kinds of the ribbon's filter (053 RibbonFilterControlBehaviour through EnumItemsSource): a kind that the
    // code also names otherwise (Tn, Fall, Faelle, Mitglied) comes once, under the name declared first
    [Fact]
    public void EnumChoicesNameAValueOfSeveralNamesOnceByItsFirstName()
    {
        // Keyed by numeric value, so ToDictionary would throw if any value appeared twice in the
        // source.
        var kinds = EnumHelper.GetEnumSource(typeof(PersonenFilterMode)).ToDictionary(x => (int)x.Id, x => x.Name);

        Assert.Equal(("Teilnehmer", "Mitglieder", "Fälle"), (kinds[1], kinds[3], kinds[4]));
        Assert.Empty(new[] { "Tn", "Fall", "Faelle", "Mitglied" }.Intersect(kinds.Values));
    }

    /// <summary>
    /// The age goes up only on the birthday itself; a 29 February birthday is not yet reached on 28
    /// February of a non-leap year.
    /// </summary>
    [Theory]
    [InlineData("2008-05-20", "2024-05-19", 15)]
    [InlineData("2008-05-20", "2024-05-20", 16)]
    [InlineData("2008-02-29", "2025-02-28", 16)]
    public void ToAge_CountsOnlyBirthdaysReachedOnTheDay(string born, string day, int age)
    {
        Assert.Equal(age, DateTime.Parse(born, CultureInfo.InvariantCulture).ToAge(DateTime.Parse(day, CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Under German culture a comma is the local separator, yet comma and dot give the same value,
    /// and a plain integer parses as is.
    /// </summary>
    [Theory]
    [InlineData("12,34", 12.34)]
    [InlineData("12.34", 12.34)]
    [InlineData("1250", 1250)]
    public void ToDoubleInvariant_TakesCommaOrDotAsDecimalSeparator(string text, double value)
    {
        Assert.Equal(value, InGerman(() => text.ToDoubleInvariant()));
    }

    /// <summary>
    /// The local part may hold dots, underscores, hyphens and plus signs but may not end in a dot
    /// or contain a space; a domain without a dot, a missing @ and null are refused.
    /// </summary>
    [Theory]
    [InlineData("anna.meier@example.de", true)]
    [InlineData("a_b-c+d@mail.example.com", true)]
    [InlineData("anna.@mailhost.example", false)]
    [InlineData("an na@mailhost.example", false)]
    [InlineData("anna@localhost", false)]
    [InlineData("anna.example.de", false)]
    [InlineData(null, false)]
    public void IsValidMailAddress_FollowsTheUserNameRule(string address, bool valid)
    {
        Assert.Equal(valid, address.IsValidMailAddress());
    }
}
