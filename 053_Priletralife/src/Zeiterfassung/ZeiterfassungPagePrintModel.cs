/*
 * Page-level print model built from the time-tracking page view model. It stores the month's start
 * date, month and year. It wraps every account and every month-view row into print models, and
 * ToArray materialises both lists at construction time. Every row receives the same list of entry
 * kinds, which then defines its dynamic columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Zeiterfassung
{
    public class ZeiterfassungPagePrintModel
    {
        public ZeiterfassungPagePrintModel(ZeiterfassungPageViewModel ViewModel)
        {
            this.BeginnDatum = ViewModel.MonthDate;
            this.Monat = ViewModel.MonthDate.Month;
            this.Jahr = ViewModel.MonthDate.Year;
            this.Zeitkonten = ViewModel.Zeiterfassung.Select(x => new ZeitkontoPrintModel(x)).ToArray();
            this.Monatsdaten = ViewModel.MonthView.Select(x =>
                new ZeitenMonthviewPrintModel(x, ViewModel.Zeiterfassungsarten)).ToArray();
        }

        public IEnumerable<ZeitenMonthviewPrintModel> Monatsdaten { get; set; }
        public ZeitkontoPrintModel[] Zeitkonten { get; set; }

        public int Jahr { get; set; }

        public int Monat { get; set; }

        public DateTime BeginnDatum { get; set; }        
    }
}
