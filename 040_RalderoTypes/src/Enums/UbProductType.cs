/*
 * Product types; None (0) is displayed as Unterstützungselement, SbB and SuF carry Display2 texts,
 * and 3 to 8 are bare codes, with SbB and Sbb being distinct values.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum UbProductType
    {
        [Display2(ShortName = "UE", Name = "Unterstützungselement")]
        None = 0,
        [Display2(ShortName = "SbB", Name = "Stabilisierung der betrieblichen Berufsausbildung")]
        SbB = 1,
        [Display2(ShortName = "SuF", Name = "Stütz- und Förderunterricht")]
        SuF = 2,
        Sbb = 3,
        Suf = 4,
        Ub = 5,
        UB = 6,
        UB_SBB = 7,
        UB_SUF = 8
    }
}
