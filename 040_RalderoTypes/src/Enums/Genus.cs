/*
 * Grammatical genders, implicitly numbered 0 to 2, each with a Display2 name and a one-letter
 * short name.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum Genus
{
    [Display2(Name = "Maskulinum", ShortName = "M")]
    Maskulinum,
    [Display2(Name = "Femininum", ShortName = "F")]
    Femininum,
    [Display2(Name = "Neutrum", ShortName = "N")]
    Neutrum,
}
