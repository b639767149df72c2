/*
 * Visibility levels for entries; members 0 to 2 each have a Description, a Display short name and
 * a padlock icon, going from open to filled to filled red.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum Sichtbarkeit
    {
        [Description("Standardeintrag")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "S", Name = "Standardeintrag")]
        [EnumIcon("padlock-open")]
        Standard = 0,
        [Description("Interner Eintrag")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "I", Name = "Interner Eintrag")]
        [EnumIcon("padlock-filled")]
        Intern = 1,
        [Description("Privater Eintrag")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "P", Name = "Privater Eintrag")]
        [EnumIcon("padlock-filled-red")]
        Privat = 2,
        /// <summary>
        /// Niemals (3) has no text and no icon.
        /// </summary>
        Niemals = 3
    }
}
