/*
 * Supplies the participant numbers page with a view model that holds the statistics filter, the
 * step interval and the chart rows. It also supplies a WPF-free manager that turns a filter into a
 * date range and counts participations per step. Zeitraum yields an end-exclusive period, which
 * Zählen cuts into steps, sorting the loaded participations into kinds for each step.
 * AddChartEntry turns one step summary into a chart row.
 */
using System.Collections.ObjectModel;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using DevExpress.Data.Filtering;
using Raldero.Components;
using Raldero.Components.Core;
using Raldero.Components.UI;
using Ql.Persistence.DevExpress;
using Raldero.Reporting;
using Raldero.Types.Enums;

namespace Priletra.life
{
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
                // Each new filter value notifies the page right after the change event, so Parent
                // must be set before this setter runs or it throws.
                Parent.FilterEditor_ValueChanged();
            }
        }

        private int _IntervallFilterValue = 2;

        public int IntervallFilterValue
        {
            get => _IntervallFilterValue;

            set
            {
                // Unlike the filter, a change of the interval only raises the change event and
                // does not call the page.
                _IntervallFilterValue = value;
                Changed(nameof(IntervallFilterValue));
            }
        }

        public void AddChartEntry(TeilnehmerZahlenPage.SimpleStufe Stufe)
        {
            // Copies the step's counts in constructor order, so Waiting lands in Wartend and
            // InAktiv in Inaktiv.
            ChartData.Add(new TnZahlenChartViewModel(Stufe.Datum, Stufe.Waiting, Stufe.Beginn, Stufe.Aktiv, Stufe.InAktiv, Stufe.AbortDelta, Stufe.EndedDelta));
        }

        protected override bool ChangeTrackingEnabled => false;
    }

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

    /// <summary>
    /// The participant numbers' load; without WPF types, so it runs where the page cannot.
    /// </summary>
    internal static class TeilnehmerzahlenManager
    {
        /// <summary>
        /// The period a filter stands for, end exclusive: this or last calendar year, month or
        /// quarter; any other filter takes the dates given (by default the last month up to today).
        /// </summary>
        internal static (DateTime Von, DateTime Bis) Zeitraum(StatistikFilterEnum Filter, DateTime? Von, DateTime? Bis, DateTime Heute)
        {
            var Monat = new DateTime(Heute.Year, Heute.Month, 1);
            // First month of the current quarter: for month 8, (8 - 1) / 3 * 3 + 1 = 7.
            var Quartal = new DateTime(Heute.Year, (Heute.Month - 1) / 3 * 3 + 1, 1);
            // Every range ends on the first day not included, which matches Zählen's s < Bis loop.
            // For other filters a missing Von means a month before today, and Bis moves to the
            // next midnight so that its own day counts; e.g. Bis on the 20th gives an end of the
            // 21st at 00:00.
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
        /// (not deleted) among TvIDs by kind: known by the step's end (created or begun), not begun
        /// yet, beginning in it, active or inactive in it, dropped out or finished by its end and
        /// within it. The participations come with participant, order and sections.
        /// </summary>
        internal static (DateTime Von, DateTime Bis, Teilnahmeverlauf[] Gesamt, Teilnahmeverlauf[] Waiting, Teilnahmeverlauf[] Beginn, Teilnahmeverlauf[] Aktiv, Teilnahmeverlauf[] InAktiv,
            Teilnahmeverlauf[] Abort, Teilnahmeverlauf[] Ended, Teilnahmeverlauf[] AbortDelta, Teilnahmeverlauf[] EndedDelta)[] Zählen(QlDataContext db, int[] TvIDs, DateTime Von, DateTime Bis, int Intervall)
        {
            // Loads all wanted participations once without tracking, dropping deleted ones and
            // those without a participant. Only undeleted sections are included, and every step
            // below filters this array in memory.
            var Teilnahmen = db.Teilnahmeverlauf.AsNoTracking().Where(x => TvIDs.Contains(x.ID) && !x.TechDaten.Geloescht && x.TeilnehmerID != null)
                .Include(x => x.Teilnehmer).Include(x => x.Auftrag).Include(x => x.Qualifizierungsstufen.Where(s => !s.TechDaten.Geloescht)).ToArray();
            // An interval of zero or less would not advance the loop, so it is raised to one day.
            var Schritt = Math.Max(1, Intervall);
            var Schritte = new List<(DateTime, DateTime, Teilnahmeverlauf[], Teilnahmeverlauf[], Teilnahmeverlauf[], Teilnahmeverlauf[], Teilnahmeverlauf[], Teilnahmeverlauf[], Teilnahmeverlauf[], Teilnahmeverlauf[], Teilnahmeverlauf[])>();
            for (var s = Von; s < Bis; s = s.AddDays(Schritt))
            {
                // The last step is cut at Bis: Von day 1, Bis day 6 and interval 2 give steps 1-3,
                // 3-5 and 5-6. If Von is at or after Bis, the result is empty.
                var e = s.AddDays(Schritt) < Bis ? s.AddDays(Schritt) : Bis;
                // Every kind below is taken from this set, so a participation created after the
                // step and not begun before its end is not counted in it.
                var Bekannt = Teilnahmen.Where(x => x.TechDaten.ErstelltDatum < e || (x.Zeitraum.Von != null && x.Zeitraum.Von < e)).ToArray();
                Teilnahmeverlauf[] Mit(Func<Teilnahmeverlauf, bool> Filter) => Bekannt.Where(Filter).ToArray();
                // Running means begun before the step's end and not ended before its start; a
                // missing end date counts as still running.
                bool Läuft(Teilnahmeverlauf x) => x.Zeitraum.Von != null && x.Zeitraum.Von < e && (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= s);
                // Requires the given status and an end date in [Ab, e). An Ab of DateTime.MinValue
                // counts everything ended by the step's end, and Ab = s counts only what ended
                // within the step.
                bool Endet(Teilnahmeverlauf x, Teilnahmestatus Status, DateTime Ab) => x.Status == (int)Status && x.Zeitraum.Bis != null && x.Zeitraum.Bis >= Ab && x.Zeitraum.Bis < e;
                // The tuple order must match the return type: Gesamt, then Waiting (no begin date,
                // or beginning after the step), Beginn, Aktiv and InAktiv. After these come Abort
                // and Ended up to the step's end, then AbortDelta and EndedDelta within the step.
                Schritte.Add((s, e, Bekannt,
                    Mit(x => x.Zeitraum.Von == null || x.Zeitraum.Von >= e),
                    Mit(x => x.Zeitraum.Von >= s && x.Zeitraum.Von < e),
                    Mit(x => Läuft(x) && x.Status != (int)Teilnahmestatus.Inaktiv),
                    Mit(x => Läuft(x) && x.Status == (int)Teilnahmestatus.Inaktiv),
                    Mit(x => Endet(x, Teilnahmestatus.Abgebrochen, DateTime.MinValue)),
                    Mit(x => Endet(x, Teilnahmestatus.Beendet, DateTime.MinValue)),
                    Mit(x => Endet(x, Teilnahmestatus.Abgebrochen, s)),
                    Mit(x => Endet(x, Teilnahmestatus.Beendet, s))));
            }
            return Schritte.ToArray();
        }
    }
}
