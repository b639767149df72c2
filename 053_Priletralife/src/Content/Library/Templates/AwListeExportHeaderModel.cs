/*
 * Builds one date column header for an export list from a date column and an optional order. The
 * date is turned into several display strings, and the order's weekly schedule supplies the daily
 * lesson hours and the lesson and break start and end times for that weekday. A date that falls
 * inside one of the order's interruptions keeps its times but gets no hours.
 */
using System.Linq;
using Priletra.life.Aw;
using Priletra.life.data.EntityClasses;
namespace Priletra.life.Content.Library.Templates
{
    public class AwListeExportHeaderModel : IExportHeaderModel
    {
        public AwListeExportHeaderModel(DatumsColumn Column, Auftraege Auftrag)
        {
            Datum = Column.ColumnDate;
            Tag = Datum.ToShortDateString();
            TagZahl = Datum.Day;
            TagMonat = Datum.ToString("dd.MM.");
            WochentagKurz = Datum.ToString("ddd");
            Wochentag = Datum.ToString("dddd");
            // DayOfWeek counts Sunday as 0, so Sunday is first moved to 7 and then everything
            // shifts down by one to give Monday 0 through Sunday 6. For example, Wednesday goes 3
            // to 2 and Sunday goes 0 to 7 to 6.
            var DayNo = (int)Datum.DayOfWeek;
            if (Datum.DayOfWeek == DayOfWeek.Sunday) DayNo = 7;
            DayNo -= 1;
            // Yields null when the order, its data or its schedule is missing or no entry matches
            // the weekday, and SingleOrDefault throws if the schedule holds two entries for the
            // same weekday.
            var utrz = Auftrag?.InGeDaten?.Unterrichtszeiten?.SingleOrDefault(u => u.Wochentag == DayNo);
            StundenTäglich = utrz?.Stundenzahl;
            // Only the hours are cleared for an interrupted date; the lesson and break times below
            // are still filled from the schedule entry.
            if (Auftrag!=null && Auftrag.Unterbrechungen.Any(x => x.Zeitraum.Contains(Datum)))
            {
                StundenTäglich = null;
            }
            UnterrichtBeginn = utrz?.Unterrichtszeit?.Von?.ToShortTimeString();
            UnterrichtEnde = utrz?.Unterrichtszeit?.Bis?.ToShortTimeString();
            PauseBeginn = utrz?.Pausenzeit?.Von?.ToShortTimeString();
            PauseEnde = utrz?.Pausenzeit?.Bis?.ToShortTimeString();
        }

        public DateTime Datum { get; set; }
        public string Tag { get; set; }
        public int TagZahl { get; set; }
        public string TagMonat { get; set; }
        public string WochentagKurz { get; set; }
        public string Wochentag { get; set; }
        public int? StundenTäglich { get; set; }
        public string UnterrichtBeginn { get; set; }
        public string UnterrichtEnde { get; set; }
        public string PauseBeginn { get; set; }
        public string PauseEnde { get; set; }
    }
}
