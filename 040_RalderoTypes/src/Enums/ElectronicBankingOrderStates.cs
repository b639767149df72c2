using Raldero.Types.Attributes;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Status des abzurufenden Auftrags
    /// </summary>
    public enum ElectronicBankingOrderStates
    {
        /// <summary>
        /// Erstellt
        /// </summary>
        [Display(ShortName = "E", Name = "Auftrag erstellt")]
        [EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlGrayMedium")]
        Created = 0,

        /// <summary>
        /// Wird übermittelt
        /// </summary>
        [Display(ShortName = "B", Name = "Auftrag wird übermittelt")]
        [EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlYellowDark")]
        Sending = 1,

        /// <summary>
        /// Übermittelt
        /// </summary>
        [Display(ShortName = "V", Name = "Auftrag übermittelt")]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        Sent = 2,

        /// <summary>
        /// Fehler bei der Übermittlung
        /// </summary>
        [Display(ShortName = "X", Name = "Übermittlung fehlgeschlagen")]
        [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        Error = 3,

        /// <summary>
        /// Auftrag wurde storniert
        /// </summary>
        [Display(ShortName = "X", Name = "Auftrag storniert")]
        [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlGrayMedium")]
        Canceled = 4,
    }
}
