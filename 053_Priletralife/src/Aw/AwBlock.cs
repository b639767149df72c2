/*
 * Holds one grouping of attendance entries: its key, date set, selected TV IDs and names, minute
 * totals and text fields, for display in a data-bound view. Setting the dates, TV IDs or names
 * also raises PropertyChanged for the counts and ranges derived from them, so bindings to those
 * read-only values refresh.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Priletra.life.Aw
{
    /// <summary>
    /// Gruppierungsinfo für verschiedene AW-Arten.
    /// </summary>
    public class AwBlock : IAwBlockValues, System.ComponentModel.INotifyPropertyChanged
    {
        private IEnumerable<DateTime> _Dates;
        private IEnumerable<int> _TVIDs;
        private IEnumerable<string> _TvNames;

        public int Herkunft { get; set; }

        public bool IsParentKeyID { get; set; }

        public int KeyID { get; set; }

        public Anwesenheitsschluessel Key { get; set; }

        public bool OverrideKeys { get; set; }

        public bool CheckWeekends { get; set; }

        public bool CheckHolidays { get; set; }

        public int? AWMinuten { get; set; }

        public int? PlanMinuten { get; set; }

        public int? FehlMinuten { get; set; }

        /// <summary>
        /// Returns the earliest date, or today's date when Dates is null or empty; Enddatum does
        /// the same with the latest date.
        /// </summary>
        public DateTime Startdatum => Dates?.DefaultIfEmpty(DateTime.Now.Date).Min() ?? DateTime.Now.Date;

        public DateTime Enddatum => Dates?.DefaultIfEmpty(DateTime.Now.Date).Max() ?? DateTime.Now.Date;

        public IEnumerable<DateTime> Dates => _Dates;

        public string DatesToolTip
        {
            get
            {
                // The column count is roughly the square root of up to 200 dates, and growth above
                // 6 is halved. For example, 50 dates give ceil(7.07)=8, then 6+round(1)=7 columns,
                // so lineWidth=84.
                int columns = (int)Math.Round(Math.Ceiling(Math.Sqrt(Math.Min(Dates.Count(), 200))));
                if (columns > 6)
                    columns = (int)Math.Round((columns - 6) / 2d) + 6;
                int lineWidth = columns * 12;
                int MaxCharWidthWithout = lineWidth - 2;
                int MaxCharWidthWithNewLine = lineWidth + 2;

                return Dates.Take(200).Aggregate(new StringBuilder(), (sb, s) =>
                {
                    if (sb.Length > 0)
                    {
                        // A line break is only inserted when the builder's length lands exactly at
                        // MaxCharWidthWithout or at a whole multiple of MaxCharWidthWithNewLine
                        // beyond it; with 84 that means lengths 82, 168, 254 and so on.
                        if (sb.Length >= MaxCharWidthWithout && (sb.Length - MaxCharWidthWithout) % MaxCharWidthWithNewLine == 0)
                            sb.AppendLine(", ");
                        else
                            sb.Append(", ");
                    }
                    sb.Append(s.ToShortDateString());
                    return sb;
                }, sb => sb.ToString()) + (Dates.Count() > 200 ? "…" : "");
            }
        }

        /// <summary>
        /// Dates can only be replaced through this internal setter, which notifies all four
        /// properties that depend on them.
        /// </summary>
        internal IEnumerable<DateTime> InternDates
        {
            set
            {
                _Dates = value;
                Changed(nameof(Dates));
                Changed(nameof(DatesCount));
                Changed(nameof(Startdatum));
                Changed(nameof(Enddatum));
            }
        }

        public int DatesCount => Dates?.Count() ?? 0;

        public IEnumerable<int> TVIDs
        {
            get => _TVIDs;
            set
            {
                _TVIDs = value;
                Changed(nameof(TVIDs));
                Changed(nameof(TvCount));
            }
        }

        public int TvCount => TVIDs?.Count() ?? 0;

        public IEnumerable<string> TvNames
        {
            get
            {
                // The list is capped at 20 names plus an ellipsis entry.
                if (_TvNames.Count() > 20)
                    return _TvNames.Take(20).Concat(new string[] { "…" });

                return _TvNames;
            }
            set
            {
                _TvNames = value;
                Changed(nameof(TvNames));
                Changed(nameof(TvColumns));
            }
        }

        /// <summary>
        /// Counted on the full, untruncated list: 1–3 names give 1 column, 4–10 give 2, and 11 or
        /// more give 3.
        /// </summary>
        public int TvColumns =>
            (
                _TvNames.Count() >= 11 ? 3
                : _TvNames.Count() >= 4 ? 2
                : 1
            );

        public string Auftrag { get; set; }

        public bool PlanMode { get; set; }

        public string Bemerkungen { get; set; }

        public string Sachverhaltensaufklaerung { get; set; }

        protected void Changed(string Propertyname)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(Propertyname));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
