using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Enum für die verfügbaren Versionen der Fördervorlagen.
    /// A0 = automatische Ermittlung anhand des Ausstellungsdatums.
    /// A1 = alte Vorlagen vor Juli 2026.
    /// A2 = neue Vorlagen ab Juli 2026.
    /// </summary>
    public enum ZvVorlagenVersion
    {
        /// <summary>
        /// Zero is the default value of this enum, so a field that is never set means automatic
        /// selection by issue date.
        /// </summary>
        [Display2(Name = "automatisch", Description = "Automatische Ermittlung anhand des Ausstellungsdatums.")]
        Automatisch = 0,

        [Display2(Name = "vor Juli 2026", Description = "Es werden die vor Juli 2026 Vorlagen verwendet.")]
        VorJuli2026 = 1,

        [Display2(Name = "ab Juli 2026", Description = "Es werden die Vorlagen ab Juli 2026 verwendet.")]
        AbJuli2026 = 2,
        Auto = 3,
        Legacy = 4,
        New = 5
    }
}
