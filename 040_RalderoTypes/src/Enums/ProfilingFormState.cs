using Raldero.Types.Attributes;
using System;
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Zustand eines Abschnitts eines Profiling-Formulars (Stärken-/Schwächenanalyse)
    /// </summary>
    public enum ProfilingFormState
    {
        /// <summary>
        /// nicht belegt
        /// </summary>
        [Display2(Name = "keine Angabe", ShortName = "n/a", Description = "Der Status wird nicht verwendet.")]
        [EnumIcon("empty-icon-small")]
        None = 0,

        /// <summary>
        /// erstellt
        /// </summary>
        [Display2(Name = "erstellt", ShortName = "E", Description = "Das Formular wurde erstellt, jedoch noch nicht bearbeitet.")]
        [EnumIcon("symbol-add-small")]
        Created = 1,
        /// <summary>
        /// in Bearbeitung
        /// </summary>
        [Display2(Name = "in Bearbeitung", ShortName = "B", Description = "Die Bearbeitung des Formulars wurde begonnen, ist aber noch nicht abgeschlossen.")]
        [EnumIcon("symbol-update-small")]
        Progress = 2,
        /// <summary>
        /// abgebrochen
        /// </summary>
        [Display2(Name = "abgebrochen", ShortName = "X", Description = "Die Bearbeitung des Formulars wurde abgebrochen. Das Formular wird nicht mehr benötigt.")]
        [EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        Cancelled = 3,
        /// <summary>
        /// abgeschlossen
        /// </summary>
        [Display2(Name = "fertiggestellt", ShortName = "F", Description = "Die Bearbeitung des Formulars ist abgeschlossen. Es werden keine weiteren Änderungen durchgeführt.")]
        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        Completed = 4,
    }
}
