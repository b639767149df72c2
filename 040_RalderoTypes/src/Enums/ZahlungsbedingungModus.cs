using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Modus der Zahlung im Kontext der Zahlungsbedingung
    /// </summary>
    public enum ZahlungsbedingungModus
    {
        /// <summary>
        /// Die Zahlung ist eingehend
        /// </summary>
        [Display2(Name= "Eingehende Zahlung")]
        Eingehend = 0,

        /// <summary>
        /// Die Zahlung ist ausgehend
        /// </summary>
        [Display2(Name = "Ausgehende Zahlung")]
        Ausgehend = 1,
        Rechnung = 2,
        Überweisung = 3
    }
}
