using System;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Ziele;

/// <summary>
/// The period a participation is reported back for: it starts as the participation's period and
/// takes begin or end anew from the participation when they are reported.
/// </summary>
internal class Rückmeldung(Teilnahmeverlauf Tv)
{
    public DateTime? RückmeldeZeitraumVon { get; private set; } = Tv?.Zeitraum?.Von;
    public DateTime? RückmeldeZeitraumBis { get; private set; } = Tv?.Zeitraum?.Bis;

    public void BeginRückmelden(Teilnahmeverlauf Verlauf) => RückmeldeZeitraumVon = Verlauf.Zeitraum?.Von;

    public void EndRückmelden(Teilnahmeverlauf Verlauf) => RückmeldeZeitraumBis = Verlauf.Zeitraum?.Bis;
}

internal static class RückmeldungExtensions
{
    extension(DateTime? Datum)
    {
        /// <summary>
        /// The date as d.M.yyyy, empty when there is none.
        /// </summary>
        public string DateStringOptional => Datum?.ToString("d.M.yyyy") ?? string.Empty;
    }
}
