using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Zweck eines Anmeldecodes
    /// in Verbindung mit Anmeldecodes in der Datenbank muss diese
    /// Aufzählung immer gleich sein
    /// </summary>
    [Flags]
    public enum CodePurposes
    {
        /// <summary>
        /// Keiner
        /// </summary>
        [Display(Name = "Keine Verwendung", ShortName = "-")]
        None = 0x00,

        /// <summary>
        /// für den Verkauf bestimmt
        /// </summary>
        [Display(Name = "Für den Verkauf bestimmt", ShortName = "VK")]
        Sale = 0x01,

        /// <summary>
        /// Fremdproduktion
        /// </summary>
        [Display(Name = "Fremdproduktion", ShortName = "FP")]
        ProductionForeign = 0x02,

        /// <summary>
        /// Eigenprodukion
        /// </summary>
        [Display(Name = "Eigenproduktion", ShortName = "EP")]
        ProductionSelf = 0x04,

        /// <summary>
        /// Demo-Code
        /// </summary>
        [Display(Name = "Demo-Code", ShortName = "DEMO")]
        Demo = 0x08,

        /// <summary>
        /// generiert
        /// </summary>
        [Display(Name = "Code wurde generiert", ShortName = "GEN")]
        Generated = 0x10,

        /// <summary>
        /// erzeugt
        /// </summary>
        [Display(Name = "Code wurde manuell erzeugt", ShortName = "MAN")]
        Manual = 0x20,
    }
}
