/*
 * Describes one evaluation year and splits it into months when constructed. Without an end date
 * the year ends one second before the same moment a year later; IsFullYear holds when start and
 * end fall in the same calendar year, otherwise DisplayYear reads like 2023/24.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;


public class EvaluationYearModel
{
    

    public EvaluationYearModel(int Number, DateTime StartDate, DateTime? EndDate = null)
    {
        this.Number = Number;
        this.StartDate = StartDate;
        this.EndDate = EndDate ?? StartDate.AddYears(1).AddSeconds(-1);

        IsFullYear = StartDate.Year == this.EndDate.Year;

        InitializeEvaluationMonths();
    }

    internal bool IsFullYear;
    
    public int Number { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }

    public string DisplayYear
    {
        get { return $"{StartDate.Year}{(!IsFullYear ? $"/{EndDate:yy}" : "")}"; }
    }

    public string DisplayText
    {
        get { return $"Maßnahmejahr ({DisplayYear})"; }
    }

    public ObservableCollection<EvaluationMonthModel> Months { get; set; }

    public string EmawMaßnahmejahr
    {
        get { return $"{Number}: {StartDate.Date:d} - {EndDate.Date:d}"; }
    }

    /// <summary>
    /// Steps month by month: a start not on day 1 yields a partial month up to that month's end,
    /// and a month running past EndDate is cut there. E.g. 15 Aug 2023 to 14 Aug 2024 yields 15 to
    /// 31 Aug, eleven full months, then 1 to 14 Aug 2024; that thirteenth entry is numbered 2.
    /// </summary>
    private void InitializeEvaluationMonths()
    {
        List<EvaluationMonthModel> monthItems = new List<EvaluationMonthModel>();

        int num = 1;
        DateTime start = StartDate;

        do
        {
            var n = num == 13 ? 2 : num;
            EvaluationMonthModel monthItem;

            if (start.AddMonths(1) > EndDate)
                monthItem = new EvaluationMonthModel(this, n, start, EndDate);
            else if (start.Day != 1)
            {
                var tmp = start;

                start = new DateTime(start.Year, start.Month, 1);
                monthItem = new EvaluationMonthModel(this, n, tmp, start.AddMonths(1).AddDays(-1));
            }
            else
                monthItem = new EvaluationMonthModel(this, n, start);

            monthItems.Add(monthItem);
            start = start.AddMonths(1);
            ++num;
        }
        while (start <= EndDate);

        Months = new ObservableCollection<EvaluationMonthModel>(monthItems);
    }

    /// <summary>
    /// Months is never empty here, as the do-while loop runs at least once.
    /// </summary>
    public ZeitraumType GetPeriod()
    {
        return new ZeitraumType() { Von = Months.First().StartDate, Bis = Months.Last().EndDate };
    }
}
