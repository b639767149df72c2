/*
 * Lists five repeat intervals whose implicit values follow declaration order, from Einmal 0 to
 * Jahr 4. Each member carries the same German label twice, in Display2 and in Description, so the
 * two stay in step only if edited together.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// EB11159594 - Intervall für Wiederholungen etc.
    /// </summary>
    public enum Intervall
    {
        [Display2("Einmalig")]
        [Description("Einmalig")]
        Einmal,

        [Display2("Monatlich")]
        [Description("Monatlich")]
        Monat,

        [Display2("Quartalsmäßig")]
        [Description("Quartalsmäßig")]
        Quartal,

        [Display2("Halbjährig")]
        [Description("Halbjährig")]
        Halbjahr,

        [Display2("Jährlich")]
        [Description("Jährlich")]
        Jahr
    }
}
