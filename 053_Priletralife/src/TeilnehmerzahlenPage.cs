using System.Collections.ObjectModel;
using DevExpress.Data.Filtering;
using Raldero.Components;
using Raldero.Components.Core;
using Raldero.Components.UI;
using Ql.Persistence.DevExpress;
using Raldero.Reporting;
using Raldero.Types.Enums;

namespace Priletra.life
{
    /// <summary>
    /// View model for the participant count chart; it holds the chart rows and the filter values
    /// the page reads when it reloads.
    /// </summary>
    public class TeilnehmerzahlenPageViewModel : ViewModelBase
    {
        public TeilnehmerZahlenPage Parent;
        
        public bool IsChartDataFull = false;


        public ObservableCollection<TnZahlenChartViewModel> ChartData { get; private set; } = new ObservableCollection<TnZahlenChartViewModel>();

        private StatistikFilterEnum _StatistikFilterValue = StatistikFilterEnum.Day;

        public StatistikFilterEnum StatistikFilterValue
        {
            get => _StatistikFilterValue;

            set
            {
                _StatistikFilterValue = value;
                Changed(nameof(StatistikFilterValue));
                // Parent must be set before this setter runs, since every change of the filter
                // kind makes the page rebuild its data.
                Parent.FilterEditor_ValueChanged();
            }
        }

        /// <summary>
        /// Unlike the filter kind, changing the interval does not notify the page; the new value is
        /// only used when the page next reloads.
        /// </summary>
        private int _IntervallFilterValue = 2;

        public int IntervallFilterValue
        {
            get => _IntervallFilterValue;

            set
            {
                _IntervallFilterValue = value;
                Changed(nameof(IntervallFilterValue));
            }
        }

        /// <summary>
        /// Copies one level's counts into a chart row, keeping the order waiting, starting, active,
        /// inactive, dropped out, finished.
        /// </summary>
        public void AddChartEntry(TeilnehmerZahlenPage.SimpleStufe Stufe)
        {
            ChartData.Add(new TnZahlenChartViewModel(Stufe.Datum, Stufe.Waiting, Stufe.Beginn, Stufe.Aktiv, Stufe.InAktiv, Stufe.AbortDelta, Stufe.EndedDelta));
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    /// <summary>
    /// One chart point: a date label and its six counts.
    /// </summary>
    public class TnZahlenChartViewModel
    {
        public TnZahlenChartViewModel(string Datum, double Wartend, double Beginn, double Aktiv, double Inaktiv, double Abgebrochen, double Beendet)
        {
            this.Datum = Datum;
            this.Wartend = Wartend;
            this.Beginn = Beginn;
            this.Aktiv = Aktiv;
            this.Inaktiv = Inaktiv;
            this.AbortDelta = Abgebrochen;
            this.EndedDelta = Beendet;
        }

        public string Datum { get; set; }

        public double Wartend { get; set; }

        public double Beginn { get; set; }

        public double Aktiv { get; set; }

        public double Inaktiv { get; set; }

        public double AbortDelta { get; set; }

        public double EndedDelta { get; set; }
    }
}
