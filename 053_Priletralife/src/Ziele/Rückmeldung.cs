using System;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Ziele;

/// <summary>
/// The period a participation is reported back for: begin and end are taken from the
/// participation's period when they are reported.
/// </summary>
internal class Rückmeldung(Teilnahmeverlauf Tv)
{
    public DateTime? RückmeldeZeitraumVon { get; private set; }
    public DateTime? RückmeldeZeitraumBis { get; private set; }

    public void BeginRückmelden(Teilnahmeverlauf Verlauf) => RückmeldeZeitraumVon = (Verlauf ?? Tv).Zeitraum?.Von;

    public void EndRückmelden(Teilnahmeverlauf Verlauf) => RückmeldeZeitraumBis = (Verlauf ?? Tv).Zeitraum?.Bis;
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
