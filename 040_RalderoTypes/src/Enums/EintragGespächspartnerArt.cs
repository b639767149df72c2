/*
 * Lists the kinds of conversation partner an entry can record, as integer values. Only the first
 * five members carry Display2 attributes with a short code and a German label, so a lookup of
 * those properties finds no attribute for the members from Agentur onward.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Tabelle Eintrag, Feld Gespräch_Art
    /// </summary>
    public enum EintragGespächspartnerArt
    {
        /// <summary>
        /// Employee
        /// </summary>
        [Display2(ShortName = "M", Name = "Mitarbeiter")]
        Employee = 0,

        /// <summary>
        /// Contact
        /// </summary>
        [Display2(ShortName = "K", Name = "Kontakt")]
        Contact,

        /// <summary>
        /// Ansprechpartner beim Kontakt
        /// </summary>
        [Display2(ShortName = "AP", Name = "Ansprechpartner beim Kontakt")]
        ContactPerson,

        /// <summary>
        /// Partner (intern)
        /// </summary>
        [Display2(ShortName = "I", Name = "Gesprächspartner (intern)")]
        PartnerIntern,

        /// <summary>
        /// Partner (extern)
        /// </summary>
        [Display2(ShortName = "E", Name = "Gesprächspartner (extern)")]
        PartnerExtern,
        /// <summary>
        /// Employee through PartnerExtern are numbered implicitly as 0 to 4, so Agentur takes the
        /// next free value, 5.
        /// </summary>
        Agentur = 5,
        Ansprechpartner = 6,
        ApKontakt = 7,
        Eintragsteller = 8,
        ExterneKontaktperson = 9,
        ExtSozPaedAnsprechpartner = 10,
        Freitext = 11,
        Gesprächspartner = 12,
        IntSozPaedAnsprechpartner = 13,
        KommunikationsPartner = 14,
        /// <summary>
        /// Kontakt (15) and Mitarbeiter (17) are separate values from Contact (1) and Employee (0),
        /// even though those two carry the labels Kontakt and Mitarbeiter.
        /// </summary>
        Kontakt = 15,
        KontaktAnsprechpartner = 16,
        Mitarbeiter = 17,
        Mitarbeiter_des_SB = 18,
        Person = 19,
        Team = 20,
        Teilnehmer = 21
    }
}
