using System;

namespace Raldero.Infrastructure.Calendar;

/// <summary>
/// Class that contains extended informations of a calendarweek
/// </summary>
public class CalendarWeek
{
    public int WeekNo { get; set; }

    public int Year { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime EndDate { get; set; }

    /// <summary>
    /// Creates an instance with the Calendarweek and year of given DateTime
    /// </summary>
    /// <param name="ReferenceDate">DateTime to use for CalendarWeek and Year</param>
    public CalendarWeek(DateTime ReferenceDate)
    {
        // Year is the calendar year of ReferenceDate, regardless of which year the week number
        // belongs to.
        this.WeekNo = DateTimeHelper.GetCalendarWeek(ReferenceDate);
        this.Year = ReferenceDate.Year;
        this.StartDate = DateTimeHelper.FirstDayOfWeek(this.Year, this.WeekNo);
        // EndDate is the same weekday one week later, so it is the first day of the following week
        // rather than the last day of this one.
        this.EndDate = StartDate.AddDays(7);
    }

    /// <summary>
    /// Create a Instance with given CalendarWeek and Year
    /// </summary>
    /// <param name="Week">CalendarWeek</param>
    /// <param name="Year">Year</param>
    public CalendarWeek(int Week, int Year)
    {
        this.WeekNo = Week;
        this.Year = Year;
        this.StartDate = DateTimeHelper.FirstDayOfWeek(this.Year, this.WeekNo);
        this.EndDate = StartDate.AddDays(7);
    }

    /// <summary>
    /// Week is unpadded and year is padded to four digits: week 5 of year 999 gives "5/0999".
    /// </summary>
    public override string ToString() => $"{WeekNo}/{Year:0000}";
}
