/*
 * Puts a recurrence exception into a fixed form. It works out which occurrence of the pattern
 * appointment the exception replaces and rewrites the exception's RecurrenceInfo to point at the
 * pattern's recurrence Id with that index. It also stores that occurrence's start time. Callers
 * pass a shared counter by ref, so an index that can't be found takes the next number after the
 * previous exception's index.
 */
using DevExpress.XtraScheduler;
using Priletra.life.data.EntityClasses;
using System.Text.RegularExpressions;

namespace Priletra.OutlookSync.Synchronisierung.Helper
{
    internal class ExceptionIndex
    {
        /// <summary>
        /// Captures the quoted digits of the first attribute whose name starts with Index, so
        /// Index="3" yields 3, in any letter case.
        /// </summary>
        private static Regex IndexReg = new Regex("Index[^=]*=[^\"]*\"(?<Index>[0-9]+)\"", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        private int _Index;

        public SchedulerAppointments Exception { get; }
        public int Index { get => _Index; }
        public DateTime startDate;

        public ExceptionIndex(SchedulerAppointments Exception, Appointment Appointment, ref int nextIndex)
        {
            this.Exception = Exception;

            OccurrenceCalculator Calc = OccurrenceCalculator.CreateInstance(Appointment.RecurrenceInfo);
            try
            {
                Match m = IndexReg.Match(Exception.RecurrenceInfo);

                // Without a readable index, the occurrence is looked up from the exception's date
                // combined with the pattern start's time of day.
                if (!m.Success || !int.TryParse(m.Groups["Index"].Value, out _Index))
                    _Index = Calc.FindOccurrenceIndex(Exception.StartDate!.Value.Date.AddTicks(Appointment.Start.TimeOfDay.Ticks), Appointment);
            }
            catch (Exception)
            {
                _Index = nextIndex;
            }
            if (Index < 0)
            {
                _Index = nextIndex;
            }
            // With nextIndex 5 and a parsed Index 3, the counter becomes 4; it follows the last
            // exception handled, not the highest one.
            nextIndex = Index + 1;

            Exception.RecurrenceInfo = $"<RecurrenceInfo Id=\"{Appointment.RecurrenceInfo.Id}\" Index=\"{Index}\" />";

            startDate = Calc.CalcOccurrenceStartTime(Index);
        }
    }
}
