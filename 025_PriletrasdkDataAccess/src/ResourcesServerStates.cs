/*
 * Three state enums for resources. The first two attach an EnumIcon name with a brush resource
 * key, plus a Display name and short code, to every member, while RessourcenCheckStates carries no
 * attributes.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.sdk.DataAccess
{
    /// <summary>
    /// Members after None are numbered implicitly: Working 1, RequestAccepted 2, RequestDeclined 3;
    /// inserting a member shifts every later value.
    /// </summary>
    public enum ResourcesServerStates
    {
        [EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlGrayMedium")]
        [Display(Name = "Nicht geprüft", ShortName = "N")]
        None = 0,
        [EnumIcon("symbol-update", IconBrushRessourceKey = "QlYellowDark")]
        [Display(Name = "Prüfung läuft", ShortName = "iA")]
        Working,
        [EnumIcon("symbol-ok", IconBrushRessourceKey = "QlGreenDark")]
        [Display(Name = "Anfrage akzeptiert", ShortName = "Ok")]
        RequestAccepted,
        [EnumIcon("symbol-cancel", IconBrushRessourceKey = "QlRedDark")]
        [Display(Name = "Anfrage abgelehnt", ShortName = "NOk")]
        RequestDeclined,
    }

    /// <summary>
    /// Implicit values run Requested 0, Accepted 1, Declined 2.
    /// </summary>
    public enum ResourcesStatusStates
    {
        [EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlGrayMedium")]
        [Display(Name = "Statusänderung angefragt", ShortName = "A")]
        Requested = 0,
        [EnumIcon("symbol-ok", IconBrushRessourceKey = "QlGreenDark")]
        [Display(Name = "Statusänderung akzeptiert", ShortName = "Ok")]
        Accepted,
        [EnumIcon("symbol-cancel", IconBrushRessourceKey = "QlRedDark")]
        [Display(Name = "Statusänderung abgelehnt", ShortName = "NOk")]
        Declined,
    }

    /// <summary>
    /// Explicit values keep Unchecked 0 through OK 3 fixed even if members are reordered.
    /// </summary>
    public enum RessourcenCheckStates
    {
        Unchecked = 0,
        Warning = 1,
        Error = 2,
        OK = 3
    }
}
