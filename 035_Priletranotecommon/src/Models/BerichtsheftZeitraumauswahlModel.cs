/*
 * Describes one selectable period option with a date and display text, and is marked serializable.
 */
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.note.common.Models
{
    [Serializable]
    public class BerichtsheftZeitraumauswahlModel
    {
        public ZeitraumType Zeitraum { get; set; } = new ZeitraumType();
        
        public string ZeitraumText
        {
            get { return Zeitraum.Von.ToString() + "|" + Zeitraum.Bis.ToString(); }
            // The setter discards any value, so ZeitraumText always reflects Zeitraum as Von|Bis.
            set { }
        }

        public DateTime Datum { get; set; }
        public string Text { get; set; }
    }
}
