/*
 * Defines the mailbox filters for eMAW messages; each member carries a Display Name and
 * Description for the UI, and most carry an EnumIcon key. Unverarbeitet is fixed at 1 and the rest
 * follow by position up to Archiv at 10, so no member has the value 0 that a default-initialized
 * field holds.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;
namespace Priletra.life
{
    public enum EmawFilter
    {
        /// <summary>
        /// EnumIconAttribute is the full name of the same attribute the other members write as
        /// EnumIcon.
        /// </summary>
        [EnumIconAttribute("mail-back-add")]
        [Display(
            Name = "Unverarbeitete Nachrichten",
            Description = "Alle eingegangenen Nachrichten, die bisher nicht verarbeitet wurden.")]
        Unverarbeitet = 1,
        /// <summary>
        /// Has no icon attribute, like Gelöscht, so an icon lookup finds none for either member.
        /// </summary>
        [Display(
            Name = "Aktueller Tn",
            Description = "Alle Nachrichten zum aktuell ausgewählten Tn.")]
        AktuellerTn,
        [EnumIcon("send-mail-back-arrow-right-color")]
        [Display(
            Name = "Postausgang",
            Description = "Alle Nachrichten, die noch nicht gesendet wurden.")]
        Postausgang,
        [EnumIcon("list-user-question-mark-color")]
        [Display(
            Name = "Nicht zugeordnete Nachrichten",
            Description = "Nachrichten, die empfangen aber keiner Maßnahme bzw. Tn zugeordnet werden konnten.")]
        OhneBezug,
        [EnumIcon("document-corner-text-mail")]
        [Display(
            Name = "Maßnahmebezogene und nicht zugeordnete Nachrichten",
            Description = "Nachrichten zur aktuell gewählten Maßnahme. Die tn-bezogenen Nachrichten werden nur angezeigt, wenn sie keinem Tn zugeordnet wurden.")]
        AktuelleMaßnahme,
        /// <summary>
        /// The member name and the shown text differ: Gesendet displays as the missing receipt
        /// confirmation filter, and renaming the member would not change the UI text.
        /// </summary>
        [EnumIcon("receive-mail-front-warning-color")]
        [Display(
            Name = "Fehlende Empfangsbestätigung",
            Description = "Nachrichten, die gesendet wurden, bei denen jedoch die Quittierung durch die BA fehlt.")]
        Gesendet,
        [EnumIcon("mail-back-error-color")]
        [Display(
            Name = "Fehlerhafte Nachrichten",
            Description = "Alle ausgehenden Nachrichten, die einen Fehler enthalten. Unter anderem finden Sie hier auch unsignierte Beurteilungen bzw. Ausbildungsverträge.")]
        Fehlerhaft,
        /// <summary>
        /// Its Display text narrows this member to messages that need action, despite the name
        /// Alle.
        /// </summary>
        [EnumIcon("todo-list-mail")]
        [Display(
            Name = "Nachrichten mit Handlungsbedarf",
            Description = "Zeigt alle Nachrichten an, unverarbeitet, fehlerhaft, unsigniert oder noch nicht an die BA übermittelt wurden.")]
        Alle,
        [Display(
            Name = "Gelöschte Nachrichten",
            Description = "Zeigt alle gelöschten Nachrichten im gewählten Zeitraum an.")]
        Gelöscht,
        [EnumIcon("archive-box")]
        [Display(
            Name = "Archivierte Nachrichten",
            Description = "Zeigt archvierten Nachrichten an.")]
        Archiv
    }
}
