/*
 * Maps each staff mailbox view to the folders it reads, using a Postfach attribute beside its
 * Display text and icon. Values run from 1 to 5, so no member is the default 0. The folder paths
 * keep a literal {MaID} placeholder instead of a fixed ID, and the single-folder views name one
 * path while the archive and deleted views name several.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;
namespace Priletra.life
{
    public enum PostfachType
    {
        [Display(
            Name = "Posteingang",
            Description = "Alle eingegangenen Nachrichten.")]
        [Postfach(
            "[intern] MitarbeiterPostfach_{MaID}\\Eingang(Posteingang)")]
        [EnumIcon("mailbox-in")]
        Posteingang = 1,
        [Display(
            Name = "Entwürfe",
            Description = "Noch nicht gesendete Nachrichten.")]
        [Postfach(
            "[intern] MitarbeiterPostfach_{MaID}\\Ausgang(Entwürfe)")]
        [EnumIcon("mailbox-draft")]
        Entwurf = 2,
        [Display(
            Name = "Gesendet",
            Description = "Alle gesendeten Nachrichten.")]
        [Postfach(
            "[intern] MitarbeiterPostfach_{MaID}\\Gesendet(Gesendet)")]
        [EnumIcon("mailbox-out")]
        Postausgang = 3,
        /// <summary>
        /// Archiv reads the inbox and sent folders with Archivierte set, leaving out the drafts
        /// folder.
        /// </summary>
        [Display(
            Name = "Archivierte Nachrichten",
            Description = "Zeigt archvierten Nachrichten an.")]
        [Postfach(
            new[] {
                "[intern] MitarbeiterPostfach_{MaID}\\Eingang(Posteingang)",
                "[intern] MitarbeiterPostfach_{MaID}\\Gesendet(Gesendet)" },
            Archivierte = true)]
        [EnumIcon("archive-mail-filled")]
        Archiv = 4,
        /// <summary>
        /// Gelöscht spans all three folders with Gelöschte set; the 90-day removal exists only in
        /// the Description text.
        /// </summary>
        [Display(
            Name = "Gelöschte Nachrichten",
            Description = "Zeigt alle gelöschten Nachrichten an. Normalerweise werden diese nach 90 Tagen vollständig gelöscht.")]
        [Postfach(
            new[] {
                "[intern] MitarbeiterPostfach_{MaID}\\Eingang(Posteingang)",
                "[intern] MitarbeiterPostfach_{MaID}\\Ausgang(Entwürfe)",
                "[intern] MitarbeiterPostfach_{MaID}\\Gesendet(Gesendet)"},
            Gelöschte = true)]
        [EnumIcon("trash-eye")]
        Gelöscht = 5
    }
}
