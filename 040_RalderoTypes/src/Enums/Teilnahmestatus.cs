using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Same numbers as TeilnahmestatusBase; the two must stay aligned.
    /// </summary>
    public enum Teilnahmestatus
    {
        /// <summary>
        /// Aktiv and Abgebrochen share short name A, so the short form is ambiguous.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "A", Name = "Aktiv", Description = "Die Teilnahme findet statt.")]
        [EnumIcon("TnStatusActive", IconToolTip = "Aktive Teilnahme")]
        [System.ComponentModel.Description("Aktiv")]
        Aktiv = 0,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "I", Name = "Inaktiv", Description = "Die Teilnahme hat nie stattgefunden oder wurde unterbrochen.")]
        [EnumIcon("TnStatusInactive", IconToolTip = "Teilnahme inaktiv/pausiert")]
        [System.ComponentModel.Description("Inaktiv")]
        Inaktiv = 1,
        /// <summary>
        /// Each member has three texts: Display name, Description and icon tooltip.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "A", Name = "Abgebrochen", Description = "Die Teilnahme nicht regulär beendet.")]
        [EnumIcon("TnStatusCanceled", IconToolTip = "Teilnahme abgebrochen")]
        [System.ComponentModel.Description("Abgebrochen")]
        Abgebrochen = 2,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "B", Name = "Beendet", Description = "Die Teilnahme wurde regulär beendet.")]
        [EnumIcon("TnStatusEnded", IconToolTip = "Teilnahme beendet")]
        [System.ComponentModel.Description("Beendet")]
        Beendet = 3,
        /// <summary>
        /// Wartet is 4 though it comes before Aktiv in time; do not order by value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "W", Name = "Wartet", Description = "Die Teilnahme hat noch nicht begonnen")]
        [EnumIcon("TnStatusWait", IconToolTip = "Wartet auf Teilnahme")]
        [System.ComponentModel.Description("Wartet")]
        Wartet = 4
    }
}
