/*
 * Enumerates sixteen kinds with explicit values 0 to 15. Members 0 through 5 carry a Display short
 * name and an EnumIcon with a brush key, while members 6 through 15 carry neither, so reading
 * those attributes finds nothing for them.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Mandant and Mitglied share the short name M, so the short form is not unique.
    /// </summary>
    public enum RessourcenTrägerarten
    {
        /// <summary>
        /// Name uses nameof, so renaming a member also changes its displayed text.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "M", Name = nameof(Mandant))]
        [EnumIcon("company-building-small", IconBrushRessourceKey = EnumIconAttribute.QlGreenDark)]
        Mandant = 0,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "K", Name = nameof(Kontakt))]
        [EnumIcon("address-book-business-user-group-small", IconBrushRessourceKey = EnumIconAttribute.QlBlueDark)]
        Kontakt = 1,
        /// <summary>
        /// Short names differ in length, e.g. MA here against single letters elsewhere.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "MA", Name = nameof(Mitarbeiter))]
        [EnumIcon("user-green", IconBrushRessourceKey = EnumIconAttribute.QlGreenDark)]
        Mitarbeiter = 2,
        /// <summary>
        /// Mitglied is the only member using the Black brush key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "M", Name = nameof(Mitglied))]
        [EnumIcon("user-gray", IconBrushRessourceKey = EnumIconAttribute.Black)]
        Mitglied = 3,
        /// <summary>
        /// Fall is the only member using the QlYellowDark brush key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "F", Name = nameof(Fall))]
        [EnumIcon("user-orange", IconBrushRessourceKey = EnumIconAttribute.QlYellowDark)]
        Fall = 4,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "TN", Name = nameof(Teilnehmer))]
        [EnumIcon("user-blue", IconBrushRessourceKey = EnumIconAttribute.QlBlueDark)]
        Teilnehmer = 5,
        /// <summary>
        /// From here on the members have no attributes, so code reading their display or icon data
        /// must handle its absence.
        /// </summary>
        Adr = 6,
        Auftrag = 7,
        Extern = 8,
        Firma = 9,
        Firmen = 10,
        FirmenProjekt = 11,
        Intern = 12,
        Kontakte = 13,
        Mitglieder = 14,
        /// <summary>
        /// Unknown is 15 rather than 0, so a default-initialized value of this enum is Mandant, not
        /// Unknown.
        /// </summary>
        Unknown = 15
    }
}
