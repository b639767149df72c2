/*
 * Source entities from which templates in the document creation module draw their reference data.
 * Only Mandant has an explicit value. Kontakt through Ansprechpartner are numbered implicitly 1 to
 * 8, and the members from Bankkonto on continue at 9 with explicit values. Mandant and Mitglied
 * both use the short name "M".
 */
using Raldero.Types.Attributes;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Aufzählung Bezugsdatenquelle für Vorlagen im Dokumenterstellungsmodul
    /// </summary>
    public enum DocumentCreatorBezugsarten
    {
        /// <summary>
        /// Mandant
        /// </summary>
        [EnumIcon("PersonIcon", IconBrushRessourceKey = "QlGreenDark")]
        [Display(ShortName = "M", Name = "Mandant")]
        Mandant = 0,

        /// <summary>
        /// Kontakt
        /// </summary>
        [EnumIcon("AdressbuchKontakt", IconBrushRessourceKey = "QlBlueDark")]
        [Display(ShortName = "K", Name = "Kontakt")]
        Kontakt,

        /// <summary>
        /// Mitarbeiter
        /// </summary>
        [EnumIcon("PersonIcon", IconBrushRessourceKey = "QlGreenDark")]
        [Display(ShortName = "MA", Name = "Mitarbeiter")]
        Mitarbeiter,

        /// <summary>
        /// Mitglied
        /// </summary>
        [EnumIcon("PersonIcon", IconBrushRessourceKey = "Black")]
        [Display(ShortName = "M", Name = "Mitglied")]
        Mitglied,

        /// <summary>
        /// Fall
        /// </summary>
        [EnumIcon("PersonIcon", IconBrushRessourceKey = "QlYellowDark")]
        [Display(ShortName = "F", Name = "Fall")]
        Fall,

        /// <summary>
        ///  Teilnehmer
        /// </summary>
        [EnumIcon("PersonIcon", IconBrushRessourceKey = "QlBlueDark")]
        [Display(ShortName = "TN", Name = "Teilnehmer")]
        Teilnehmer,

        /// <summary>
        /// Auftrag
        /// </summary>
        [EnumIcon("Aufträge", IconBrushRessourceKey = "QlBlueDark")]
        [Display(ShortName = "A", Name = "Auftrag")]
        Auftrag,

        /// <summary>
        /// Verträge
        /// </summary>
        [EnumIcon("Verträge", IconBrushRessourceKey = "QlBlueDark")]
        [Display(ShortName = "V", Name = "Verträge")]
        Verträge,

        /// <summary>
        /// Ansprechpartner
        /// </summary>
        [EnumIcon("PersonIcon", IconBrushRessourceKey = "QlRedDark")]
        [Display(ShortName = "AP", Name = "Ansprechpartner")]
        Ansprechpartner,
        /// <summary>
        /// Bankkonto is pinned to 9, right after Ansprechpartner's implicit 8. Inserting a member
        /// anywhere above would shift the implicit values 1 to 8 but not these explicit ones, and
        /// two members could then share a value.
        /// </summary>
        Bankkonto = 9,
        Kostentraeger = 10,
        Tätigkeit = 11,
        Versand = 12,
        /// <summary>
        /// Vertrag (13) is a separate member from Verträge (7).
        /// </summary>
        Vertrag = 13
    }
}
