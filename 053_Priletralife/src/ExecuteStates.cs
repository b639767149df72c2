/*
 * Gives execution progress states numbered 0 to 4, each with a short code, a German Name and an
 * icon with a brush key.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;
using NLog;
namespace Priletra.life
{
    public enum ExecuteStates
    {
        /// <summary>
        /// None and Waiting share the same icon and gray brush key, so only their text separates
        /// them.
        /// </summary>
        [Display(
            ShortName = "N",
            Name = "None")]
        [EnumIcon("progress-simple", IconBrushRessourceKey = "QlGrayMedium")]
        None,
        [Display(
            ShortName = "W",
            Name = "bereit")]
        [EnumIcon("progress-simple", IconBrushRessourceKey = "QlGrayMedium")]
        Waiting,
        [Display(
            ShortName = "P",
            Name = "in Ausführung")]
        [EnumIcon("progress-simple", IconBrushRessourceKey = "QlYellowDark")]
        Progress,
        /// <summary>
        /// The two finished states use distinct icons and green versus red brush keys.
        /// </summary>
        [Display(
            ShortName = "OK",
            Name = "erfolgreich")]
        [EnumIcon("completed-simple", IconBrushRessourceKey = "QlGreenDark")]
        DoneOk,
        [Display(
            ShortName = "NOK",
            Name = "nicht erfolgreich")]
        [EnumIcon("cancelled-simple", IconBrushRessourceKey = "QlRedDark")]
        DoneNok
    }
}
