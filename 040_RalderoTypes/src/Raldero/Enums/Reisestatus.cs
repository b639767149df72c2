/*
 * Trip lifecycle states. Created 0 to Accounted 4 take implicit values and carry Display text plus
 * an EnumIcon whose tooltip repeats the Display description. Geplant 5 and InPlanung 6 are
 * explicit and have no attributes.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Enums
{
    public enum Reisestatus
    {
        [Display(Name = "Erstellt", ShortName = "Erstellt", Description = "Die neue Reise wurde hinzugefügt.")]
        [EnumIcon("button-add-yellow-small", IconToolTip = "Die neue Reise wurde hinzugefügt.")]
        Created = 0,

        /// <summary>
        /// Only Progress and Finished set IconBrushRessourceKey, so the other icons get no brush
        /// key from here.
        /// </summary>
        [Display(Name = "In Bearbeitung", ShortName = "In Bearbeitung", Description = "Die Reise ist momentan in Bearbeitung.")]
        [EnumIcon("button-angle-right-small", IconToolTip = "Die Reise ist momentan in Bearbeitung.", IconBrushRessourceKey = "QlYellowDark")]
        Progress,

        [Display(Name = "Beendet", ShortName = "Beendet", Description = "Die Reise ist abgeschlossen.")]
        [EnumIcon("button-ok-small", IconToolTip = "Die Reise ist abgeschlossen.", IconBrushRessourceKey = "QlGreenDark")]
        Finished,

        [Display(Name = "Abgebrochen", ShortName = "Abgebrochen", Description = "Die Reise wird nicht (mehr) benötigt.")]
        [EnumIcon("button-cancel-archive-box-small", IconToolTip = "Die Reise wird nicht (mehr) benötigt.")]
        Canceled,
        
        [Display(Name = "Abgerechnet", ShortName = "Abgerechnet", Description = "Die Reise wurde abgerechnet.")]
        [EnumIcon("calc-ok-small", IconToolTip = "Die Reise wurde abgerechnet.")]
        Accounted,
        /// <summary>
        /// 5 follows Accounted's implicit 4, so a member added above this line would share a number
        /// with Geplant.
        /// </summary>
        Geplant = 5,
        InPlanung = 6
    }
}
