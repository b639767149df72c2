/*
 * Two travel-cost calculation modes, Normal at 0 being the default.
 */
namespace Raldero.Types.Enums
{
    public enum ReisekostenBerrechnungarten
    {
        Normal = 0,
        Gekappt = 1,
    }
}
