using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Modi für die Anzahl-Prüfung von Unterrichtseinheiten im Verhältnis zu Plan-Personen auf Plan-Einheiten.
    /// </summary>
    public enum UnterrichtePersonCountCheckModes
    {
        /// <summary>
        /// Warnung
        /// </summary>
        [Display2(Name = "Warnung")]
        Warning = 0,

        /// <summary>
        /// Fehler
        /// </summary>
        [Display2(Name = "Fehler")]
        Error = 1,
        BlockOnBytesEdit = 2,
        WarnOnBytesEdit = 3
    }
}
