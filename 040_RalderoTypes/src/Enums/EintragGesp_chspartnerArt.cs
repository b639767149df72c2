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
        PartnerExtern
    }
}
