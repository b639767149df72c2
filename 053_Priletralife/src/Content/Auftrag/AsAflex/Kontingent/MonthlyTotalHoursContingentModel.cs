/*
 * One month of an hours contingent under a template version. It holds an SbB part and an SuF part
 * that are assigned after construction. IsLastMonthThisYear is fixed by the four-argument
 * constructor and stays false with the parameterless one.
 */
using System;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class MonthlyTotalHoursContingentModel
    {
        public MonthlyTotalHoursContingentModel() { }

        public MonthlyTotalHoursContingentModel(TemplateVersion version, int month, int year, bool isLastMonthThisYear) : this()
        {
            Version = version;
            Month = month;
            Year = year;
            IsLastMonthThisYear = isLastMonthThisYear;
        }

        public TemplateVersion Version { get; set; }


        public int Month { get; set; }

        public int Year { get; set; }

        public bool IsLastMonthThisYear { get; private set; }

        public SbbModel SbB { get; set; }
        public SufModelBase SuF { get; set; }
    }
}
