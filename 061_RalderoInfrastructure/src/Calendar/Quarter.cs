/*
 * Models a calendar quarter of a date as its number, first day and last day. The arithmetic
 * operators shift the start date by whole quarters and build a new instance, so years roll over
 * through DateTime.AddMonths.
 */
using System;

namespace Raldero.Infrastructure.Calendar;

public class Quarter
{
    public Quarter(DateTime ReferenceDate)
    {
        // Maps months to quarters 1 to 4; May gives (5 + 2) / 3 = 2.
        quarterNo = (ReferenceDate.Month + 2) / 3;
        // Takes the first day of the quarter's last month and goes back two months; quarter 2
        // gives June 1, then April 1.
        startDate = new DateTime(ReferenceDate.Year, quarterNo * 3, 1).AddMonths(-2);
        // Last day of the quarter's last month, for example June 30 for quarter 2.
        endDate = new DateTime(ReferenceDate.Year, quarterNo * 3, DateTime.DaysInMonth(ReferenceDate.Year, quarterNo * 3));
    }

    private readonly DateTime startDate;

    private readonly DateTime endDate;

    private readonly int quarterNo;

    public DateTime StartDate { get { return startDate; } }

    public DateTime EndDate { get { return endDate; } }

    public int QuarterNo { get { return quarterNo; } }

    public static Quarter operator +(Quarter quarter, int i)
    {
        return new Quarter(quarter.StartDate.AddMonths(i * 3));
    }

    public static Quarter operator ++(Quarter quarter)
    {
        return new Quarter(quarter.StartDate.AddMonths(3));
    }

    public static Quarter operator -(Quarter quarter, int i)
    {
        return new Quarter(quarter.StartDate.AddMonths(i * -3));
    }

    public static Quarter operator --(Quarter quarter)
    {
        return new Quarter(quarter.StartDate.AddMonths(-3));
    }

    public (DateTime StartDate, DateTime EndDate) GetDates()
    {
        return (this.StartDate, this.EndDate);
    }

    public (DateTime StartDate, DateTime EndDate) GetPreviousQuarterDates()
    {
        // StartDate is always a quarter's first month (1, 4, 7 or 10), where (Month + 2) % 3 is 0,
        // so this equals StartDate.Month.
        int firstMonthThisQuarter = (StartDate.Month - (((StartDate.Month) + 2) % 3));
        var FirstDayThisQuarter = new DateTime(StartDate.Year, firstMonthThisQuarter, 1);

        DateTime start = FirstDayThisQuarter.AddMonths(-3);
        // Adds the days of the third month minus one to that month's first day. For quarter 2,
        // start is January 1 and end is March 1 plus 30 days, which is March 31.
        DateTime end = start.AddMonths(2).AddDays((DateTime.DaysInMonth(start.Year, start.Month + 2) - 1));

        return (start, end);
    }
}
