/*
 * Processing states of a send job, numbered 0 to 4 by position, each with a German Name, a short
 * symbol and an icon with a brush key.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;
namespace Priletra.life
{
    public enum SendStates
    {
        /// <summary>
        /// Unprocessed and Processing share the update icon and differ only by gray versus yellow
        /// brush key.
        /// </summary>
        [Display(
            Name = "Anstehend",
                ShortName = "O")]
        [EnumIcon("symbol-update", IconBrushRessourceKey = "QlGrayMedium")]
        Unprocessed,
        [Display(
            Name = "Abgebrochen",
                ShortName = "X")]
        [EnumIcon("symbol-cancel", IconBrushRessourceKey = "QlRedDark")]
        Canceled,
        [Display(
            Name = "Wird bearbeitet",
                ShortName = "~")]
        [EnumIcon("symbol-update", IconBrushRessourceKey = "QlYellowDark")]
        Processing,
        /// <summary>
        /// Both finished states use the ok icon; the red versus green brush key and the F! versus
        /// Ok symbol mark the error case.
        /// </summary>
        [Display(
            Name = "Abgeschlossen (Fehler)",
                ShortName = "F!")]
        [EnumIcon("symbol-ok", IconBrushRessourceKey = "QlRedDark")]
        ProcessedWithError,
        [Display(
            Name = "Abgeschlossen",
                ShortName = "Ok")]
        [EnumIcon("symbol-ok", IconBrushRessourceKey = "QlGreenDark")]
        Processed
    }
}
