/*
 * Working-time forms with German display text in Description. Only Vollzeit has an explicit value,
 * so the others count up from 0 to Schicht at 7. Inserting a member shifts the numbers of all
 * members after it.
 */
using System.ComponentModel;

namespace Raldero.Enums
{
    public enum ArbeitszeitForm
    {
        [Description("Vollzeit")]
        Vollzeit = 0,

        [Description("Teilzeit - Vormittags")]
        TeilzeitVormittags,

        [Description("Teilzeit - Nachmittags")]
        TeilzeitNachtmittags,

        [Description("Teilzeit - Abends")]
        TeilzeitAbends,

        [Description("Teilzeit Schicht")]
        TeilzeitSchicht,

        [Description("Wochenende")]
        Wochenende,

        [Description("Nachtarbeit")]
        Nachtarbeit,

        [Description("Schicht")]
        Schicht,

    }
}
