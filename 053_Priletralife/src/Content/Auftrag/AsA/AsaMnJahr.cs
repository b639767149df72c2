using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Content.Auftrag.Asa
{
    /// <summary>
    /// Holds a numbered measure year with its begin and end dates, as built by AsaHelper.GetMnJahr.
    /// </summary>
    public struct AsaMnJahr
    {
        public Int32 No;
        public DateTime Begin;
        public DateTime End;

        public ZeitraumType GetZeitraum()
        {
            return new ZeitraumType(this.Begin, this.End);
        }

        public override string ToString()
        {
            // The d format uses the current culture, so this text parses back in GetMnJahr only
            // where short dates look like dd.MM.yyyy.
            return $"{No}: {Begin:d} - {End:d}";
        }
    }
}
