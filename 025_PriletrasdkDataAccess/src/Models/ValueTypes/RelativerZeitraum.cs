/*
 * Relative time span given as an amount, possibly fractional, and a unit from the nested enum.
 * Both may be null.
 */
namespace Priletra.sdk.DataAccess.Models.ValueTypes
{
    public class RelativerZeitraum
    {
        public double? Wert { get; set; }
        public ZeitraumEinheiten? Einheit { get; set; }

        public enum ZeitraumEinheiten
        {
            Minuten,
            Stunden,
            Tage,
            Wochen,
            Monate,
            Quartale,
            Halbjahre,
            Jahre
        }
    }
}
