/*
 * Severity of a course note: Info = 0, then Warning, Error and InfoError by position, each with a
 * Display Name and an icon.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;
namespace Priletra.life
{
    public enum KursNoteTypes
    {
        [Display(
            Name = "Information")]
        [EnumIcon("button-info")]
        Info = 0,
        [Display(Name = "Warnung - Fachliche Prüfung erforderlich.")]
        [EnumIcon("warning")]
        Warning,
        [Display(Name = "Fehler - Meldungen können nicht gesendet werden.")]
        [EnumIcon("button-error")]
        Error,
        /// <summary>
        /// Shares Info's icon, so only the Name text marks that sending is blocked.
        /// </summary>
        [Display(Name = "Information - Senden nicht möglich.")]
        [EnumIcon("button-info")]
        InfoError
    }
}
