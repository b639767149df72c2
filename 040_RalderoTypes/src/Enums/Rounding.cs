/*
 * Rounding modes; Conventional, Ceiling and Floor pass a display name and a description to
 * Display2 positionally, while Standard (3) carries no attribute.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum Rounding
    {
        [Display2("kaufmännisch", "Rundet eine Zahl gemäß DIN 1333 auf oder ab.")]
        Conventional = 0,
        [Display2("Nur Aufrunden", "Rundet eine Zahl grundsätzlich auf die nächst höhere Zahl auf.")]
        Ceiling = 1,
        [Display2("Nur Abrunden", "Rundet eine Zahl grundsätzlich auf die nächst niedrige Zahl ab.")]
        Floor = 2,
        Standard = 3
    }
}
