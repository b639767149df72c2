/*
 * Describes one full or partial month of an evaluation year.
 */
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;


public class EvaluationMonthModel
{
    

    public EvaluationMonthModel(EvaluationYearModel Parent, int Number, DateTime StartDate, DateTime? EndDate = null)
    {
        this.Parent = Parent;
        this.Number = Number;
        this.StartDate = StartDate;

        // Without an end date the month ends the day before the same day next month, e.g. start 15
        // March gives 14 April; the end time is then set to 23:59:59.
        var d = EndDate ?? StartDate.AddMonths(1).AddDays(-1);

        this.EndDate = new DateTime(d.Year, d.Month, d.Day, 23, 59, 59);

        // Full only from day 1 to the month's last day, e.g. 1 to 28 February 2023.
        IsFullMonth = StartDate.Day == 1 && IsLastDayInMonth(this.EndDate);
    }

    internal bool IsFullMonth;
    internal EvaluationYearModel Parent;

    public int Number { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }

    public string DisplayMonth
    {
        get { return $"{StartDate.Month}/{StartDate.Year}"; }
    }

    public string DisplayText
    {
        get { return (IsFullMonth ? "Monat" : "Teilmonat") + $" ({DisplayMonth})"; }
    }

    private bool IsLastDayInMonth(DateTime Value)
    {
        return Value.Day == DateTime.DaysInMonth(Value.Year, Value.Month);
    }
}
