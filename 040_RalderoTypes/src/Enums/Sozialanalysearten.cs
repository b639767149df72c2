/*
 * Two social analysis kinds, with Normal as the default 0.
 */
namespace Raldero.Types.Enums
{
    public enum Sozialanalysearten
    {
        Normal = 0,
        Aktuell = 1
    }
}
