using Raldero.Types.Attributes;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Aufzählung DbVertragStatus
    /// </summary>
    public enum DbVertragStatus
    {
        /// <summary>
        ///Vertrag ist mit aktuellem Datum gültig
        /// </summary>
        [Display(ShortName = "A", Name = "Aktiv")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        Aktiv = 1,

        /// <summary>
        /// Vertrag ist mit aktuellem Datum nicht mehr gültig
        /// </summary>
        [Display(ShortName = "IA", Name = "Inaktiv (Vertrag nicht mehr gültig)")]
        [EnumIcon("button-cancel-small")]
        Inaktiv = 2,
        Active = 3,
        Ended = 4
    }
}
