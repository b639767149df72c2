/*
 * Period from Von to Bis, either possibly null.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.ValueTypes
{
    public class Zeitraum
    {
        public DateTime? Von { get; set; }
        public DateTime? Bis { get; set; }
        public DateTime Datum
        {
            // Yields the day only when Von and Bis share a date, else DateTime.MinValue.
            get { return (Von != null && Von?.Date == Bis?.Date) ? Von.Value.Date : DateTime.MinValue; }
            set
            {
                if (Von?.Date == value) return;
                Von = value.Date;
                // Spans the whole day, with Bis ending one second before the next midnight.
                Bis = value.Date.AddDays(1).AddSeconds(-1);
            }
        }
        public TimeSpan ToTimeSpan()
        {
            return ((Von != null) && (Bis != null)) ? Bis.Value - Von.Value : TimeSpan.Zero; 
        }

    }
}
