using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Enum welcher die Quelle einer Zeiterfassungsbuchung darstellt.
    /// </summary>
    public enum Zeiterfassungsquellen
    {
        /// <summary>
        /// Die Zeiten werden manuell eingegeben oder korrigiert.
        /// </summary>
        [Description("Manuelle Eingabe")]
        Manuell = 0,

        /// <summary>
        /// Die Zeiten wurden über Zutrittsmedien oder Systemjob abgerufen.
        /// </summary>
        [Description("Geräteabruf")]
        Gerät = 1,

        /// <summary>
        /// Die Zeiten wurden über einen Import eines Fremd- oder Altsystems bestückt.
        /// </summary>
        [Description("Import")]
        Import = 2,

        /// <summary>
        /// Die Zeiten wurden über einen automatischen Ausgleichsjob generiert.
        /// </summary>
        [Description("Automatischer Zeitausgleich")]
        AutoAusgleich = 3,
        Automatisch = 4,
        Generiert = 5,
        Importiert = 6,
        Manuel = 7
    }
}
