/*
 * The date range of a yearly compensation. It is built either from explicit start and end dates or
 * from a year's months.
 */
using System;
using System.Linq;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class YearlyCompensationModel
    {
        public YearlyCompensationModel() { }

        public YearlyCompensationModel(DateTime startDate, DateTime endDate) : this()
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        public YearlyCompensationModel(EvaluationYearModel year) : this()
        {
            // Takes the start of the first month and the end of the last one, so Months must be in
            // order. An empty sequence makes First throw an InvalidOperationException.
            StartDate = year.Months.First().StartDate;
            EndDate = year.Months.Last().EndDate;
        }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
