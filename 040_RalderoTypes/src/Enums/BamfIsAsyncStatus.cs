/*
 * Lists processing states as enum values. None means still in processing and Done means finished,
 * each with display, description and icon metadata.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum BamfIsAsyncStatus
    {
        [Display(ShortName = "N", Name = "In Verarbeitung")]
        [Description("Die Verarbeitung ist noch nicht abgeschlossen.")]
        [EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlYellowDark")]
        None = 0,

        /// <summary>
        /// Uses the same ShortName "N" as None, so the short code alone cannot tell the two apart.
        /// </summary>
        [Display(ShortName = "N", Name = "Abgeschlossen")]
        [Description("Die Verarbeitung ist abgeschlossen.")]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        Done = 1,
        /// <summary>
        /// Asynchron and Synchron have no attributes.
        /// </summary>
        Asynchron = 2,
        Synchron = 3
    }
}
