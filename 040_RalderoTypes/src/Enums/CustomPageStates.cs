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
        // The names below stand for the five states above, as the callers compare them (the
        // lifecycle of the ribbon profiles): Created/Edit (editing) -> Unpublished -> Published
        // <-> Locked, Published -> Unpublished, Unpublished -> Edit.
        Active = Published,
        Bearbeitbar = Edit,
        Bearbeitung = Edit,
        Deactivated = Unpublished,
        Deleted = Edit,
        Development = Edit,
        Draft = Unpublished,
        Editing = Edit,
        Live = Published,
        LiveLocked = Locked,
        Neu = Created,
        Ready = Unpublished,
        Released = Published,
        TemporärRevisionAnalyseTaskUI = Created,
        Undeployed = Unpublished,
        Valid = Published,
        Veröffentlicht = Published,
        Release = Published,
        Undefiniert = Created,
        Changed = Unpublished
    }
}
