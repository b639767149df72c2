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
        Active = 5,
        Bearbeitbar = 6,
        Bearbeitung = 7,
        Deactivated = 8,
        Deleted = 9,
        Development = 10,
        Draft = 11,
        Editing = 12,
        Live = 13,
        LiveLocked = 14,
        Neu = 15,
        Ready = 16,
        Released = 17,
        TemporärRevisionAnalyseTaskUI = 18,
        Undeployed = 19,
        Valid = 20,
        Veröffentlicht = 21,
        Release = 22,
        Undefiniert = 23,
        Changed = 24
    }
}
