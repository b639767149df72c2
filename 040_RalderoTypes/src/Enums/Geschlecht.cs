using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

/// <summary>
/// KeineAngabe is -1, so a zero default reads as Männlich, not as "no answer"; set unset values
/// explicitly.
/// </summary>
public enum Geschlecht
{
    /// <summary>
    /// Both Display2 and Description carry the text, the description with the short label in
    /// brackets; keep the two in step.
    /// </summary>
    [Display2("keine Angabe", ShortName = "X")]
    [Description("keine Angabe (X)")]
    KeineAngabe = -1,

    [Display2("männlich", ShortName = "M")]
    [Description("männlich (M)")]
    Männlich = 0,

    [Display2("weiblich", ShortName = "F")]
    [Description("weiblich (F)")]
    Weiblich = 1,

    [Display2("divers", ShortName = "D")]
    [Description("divers (D)")]
    Divers = 2
}
