using Raldero.Components;
using Raldero.Components.UI;
using Raldero.Types;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Logistic;
using Priletra.life.Options;
using Priletra.life.Reporting.Vorgaben;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Priletra.life
{
    /// <summary>
    /// Status totals for the filtered set. Shares are percentages of GesamtAnzahl.
    /// </summary>
    public class StatisticTnStatusSummaryViewModel
    {
        public int GesamtAnzahl { get; set; }
        public double GesamtAnteil => 100.0;
        public IEnumerable<StatistikResultViewModel> Gesamt { get; set; }

        public int PreBeendetAnzahl { get; set; }
        public double PreBeendetAnteil => this.GesamtAnzahl == 0 ? 0 : (double)this.PreBeendetAnzahl / this.GesamtAnzahl * 100;
        public IEnumerable<StatistikResultViewModel> PreBeendet { get; set; }

        public int PreAbgebrochenAnzahl { get; set; }
        public double PreAbgebrochenAnteil => this.GesamtAnzahl == 0 ? 0 : (double)this.PreAbgebrochenAnzahl / this.GesamtAnzahl * 100;
        public IEnumerable<StatistikResultViewModel> PreAbgebrochen { get; set; }

        public int AktivAnzahl { get; set; }
        public double AktivAnteil => this.GesamtAnzahl == 0 ? 0 : (double)this.AktivAnzahl / this.GesamtAnzahl * 100;
        public IEnumerable<StatistikResultViewModel> Aktiv { get; set; }

        public int BeendetAnzahl { get; set; }
        /// <summary>
        /// This guard tests GesamtAnzahl and divides by GesamtAnzahl, so the result is 0 only when
        /// the set is empty. Example: Beendet 4 of Gesamt 20 gives 20.
        /// </summary>
        public double BeendetAnteil => this.GesamtAnzahl == 0 ? 0 : (double)this.BeendetAnzahl / this.GesamtAnzahl * 100;
        public IEnumerable<StatistikResultViewModel> Beendet { get; set; }

        public int AbgebrochenAnzahl { get; set; }
        /// <summary>
        /// Uses the same GesamtAnzahl guard; it returns 0 when GesamtAnzahl is 0, otherwise
        /// Abgebrochen over GesamtAnzahl.
        /// </summary>
        public double AbgebrochenAnteil => this.GesamtAnzahl == 0 ? 0 : (double)this.AbgebrochenAnzahl / this.GesamtAnzahl * 100;
        public IEnumerable<StatistikResultViewModel> Abgebrochen { get; set; }
    }
}
