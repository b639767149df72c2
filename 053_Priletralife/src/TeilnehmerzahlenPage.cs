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

        /// <summary>
        /// The period a filter stands for, end exclusive: this or last calendar year, month or
        /// quarter; any other filter takes the dates given (by default the last month up to today).
        /// </summary>
        internal static (DateTime Von, DateTime Bis) Zeitraum(StatistikFilterEnum Filter, DateTime? Von, DateTime? Bis, DateTime Heute)
        {
            var Monat = new DateTime(Heute.Year, Heute.Month, 1);
            var Quartal = new DateTime(Heute.Year, (Heute.Month - 1) / 3 * 3 + 1, 1);
            return Filter switch
            {
                StatistikFilterEnum.AktuellesKalenderjahr => (new DateTime(Heute.Year, 1, 1), new DateTime(Heute.Year + 1, 1, 1)),
                StatistikFilterEnum.LetztesKalenderjahr => (new DateTime(Heute.Year - 1, 1, 1), new DateTime(Heute.Year, 1, 1)),
                StatistikFilterEnum.AktuellerMonat => (Monat, Monat.AddMonths(1)),
                StatistikFilterEnum.LetzterMonat => (Monat.AddMonths(-1), Monat),
                StatistikFilterEnum.AktuellesQuartal => (Quartal, Quartal.AddMonths(3)),
                StatistikFilterEnum.LetztesQuartal => (Quartal.AddMonths(-3), Quartal),
                _ => ((Von ?? Heute.AddMonths(-1)).Date, (Bis ?? Heute).Date.AddDays(1))
            };
        }

        /// <summary>
        /// Steps of Intervall days (at least one) from Von to Bis, each with the participations
        /// (not deleted) among TvIDs by kind: known by the step's end (Gesamt), not begun yet
        /// (Waiting), beginning in it, active or inactive in it, dropped out or finished by its end
        /// and within it (the deltas).
        /// </summary>
        internal static (DateTime Von, DateTime Bis, Dictionary<TeilnehmerZahlenPage.Mode, TeilnehmerZahlenPage.FilterStufe[]> Tn)[] Zählen(
            Priletra.life.data.QlDataContext db, int[] TvIDs, DateTime Von, DateTime Bis, int Intervall)
        {
            var Teilnahmen = db.Teilnahmeverlauf.Where(x => TvIDs.Contains(x.ID) && !x.TechDaten.Geloescht && x.TeilnehmerID != null)
                .Select(x => new { x.TechDaten.ErstelltDatum, Stufe = new TeilnehmerZahlenPage.FilterStufe
                {
                    ID = x.ID, TnID = x.TeilnehmerID.Value, TnName = x.Teilnehmer.Name, Auftrag = x.Auftrag.Anzeigename, Status = x.Status, StatusSeit = x.StatusSeit, Zeitraum = x.Zeitraum,
                    Stufen = x.Qualifizierungsstufen.Where(s => !s.TechDaten.Geloescht).ToList()
                } }).ToArray();
            var Schritte = new List<(DateTime, DateTime, Dictionary<TeilnehmerZahlenPage.Mode, TeilnehmerZahlenPage.FilterStufe[]>)>();
            for (var s = Von; s < Bis; s = s.AddDays(Math.Max(1, Intervall)))
            {
                var e = s.AddDays(Math.Max(1, Intervall));
                if (e > Bis) e = Bis;
                var Bekannt = Teilnahmen.Where(x => x.ErstelltDatum < e || (x.Stufe.Zeitraum.Von != null && x.Stufe.Zeitraum.Von < e)).Select(x => x.Stufe).ToArray();
                bool Läuft(TeilnehmerZahlenPage.FilterStufe x) => x.Zeitraum.Von != null && x.Zeitraum.Von < e && (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= s);
                bool Endet(TeilnehmerZahlenPage.FilterStufe x, Teilnahmestatus Status, DateTime Ab) => x.Status == (int)Status && x.Zeitraum.Bis != null && x.Zeitraum.Bis >= Ab && x.Zeitraum.Bis < e;
                var Stufen = new Dictionary<TeilnehmerZahlenPage.Mode, TeilnehmerZahlenPage.FilterStufe[]>
                {
                    [TeilnehmerZahlenPage.Mode.Gesamt] = Bekannt,
                    [TeilnehmerZahlenPage.Mode.Waiting] = Bekannt.Where(x => x.Zeitraum.Von == null || x.Zeitraum.Von >= e).ToArray(),
                    [TeilnehmerZahlenPage.Mode.Beginn] = Bekannt.Where(x => x.Zeitraum.Von >= s && x.Zeitraum.Von < e).ToArray(),
                    [TeilnehmerZahlenPage.Mode.Aktiv] = Bekannt.Where(x => Läuft(x) && x.Status != (int)Teilnahmestatus.Inaktiv).ToArray(),
                    [TeilnehmerZahlenPage.Mode.InAktiv] = Bekannt.Where(x => Läuft(x) && x.Status == (int)Teilnahmestatus.Inaktiv).ToArray(),
                    [TeilnehmerZahlenPage.Mode.Abort] = Bekannt.Where(x => Endet(x, Teilnahmestatus.Abgebrochen, DateTime.MinValue)).ToArray(),
                    [TeilnehmerZahlenPage.Mode.Ended] = Bekannt.Where(x => Endet(x, Teilnahmestatus.Beendet, DateTime.MinValue)).ToArray(),
                    [TeilnehmerZahlenPage.Mode.AbortDelta] = Bekannt.Where(x => Endet(x, Teilnahmestatus.Abgebrochen, s)).ToArray(),
                    [TeilnehmerZahlenPage.Mode.EndedDelta] = Bekannt.Where(x => Endet(x, Teilnahmestatus.Beendet, s)).ToArray(),
                };
                Schritte.Add((s, e, Stufen));
            }
            return Schritte.ToArray();
        }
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
