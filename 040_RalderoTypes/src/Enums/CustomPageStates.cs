using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Administratorkonfigurierbarer Feld-/ Eingabezustand
    /// </summary>
    public enum CustomPageStates
    {
        /// <summary>
        /// Erstellt
        /// </summary>
        [Display(Name = "Erstellt")]
        Created = 0,

        /// <summary>
        /// Veröffentlicht
        /// </summary>
        [Display(Name = "Veröffentlicht")]
        Published = 1,

        /// <summary>
        /// Unveröffentlicht
        /// </summary>
        [Display(Name = "Unveröffentlicht")]
        Unpublished = 2,

        /// <summary>
        /// Gesperrt
        /// </summary>
        [Display(Name = "Gesperrt")]
        Locked = 3,

        /// <summary>
        /// In Bearbeitung
        /// </summary>
        [Display(Name = "In Bearbeitung")]
        Edit = 4,
    }
}
