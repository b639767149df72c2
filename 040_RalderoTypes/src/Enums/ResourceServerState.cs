/*
 * Server-side states of a resource integrity check; the first four members carry DataAnnotations
 * Display texts and icons, while members from 4 upward are bare codes.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum ResourceServerState
    {
        [System.ComponentModel.DataAnnotations.Display(ShortName = "N", Name = "Integritätsprüfung ausstehend")]
        [EnumIcon("button-help-small", IconBrushRessourceKey = EnumIconAttribute.QlBlueDark)]
        None = 0,
        /// <summary>
        /// Working sets only an icon name, with no brush key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "iA", Name = "Integritätsprüfung wird durchgeführt")]
        [EnumIcon("button-on-off-orange-small")]
        Working = 1,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Ok", Name = "Integritätsprüfung erfolgreich")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlGreenDark)]
        RequestAccepted = 2,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "NOk", Name = "Integritätsprüfung fehlgeschlagen")]
        [EnumIcon("button-error")]
        RequestDeclined = 3,
        /// <summary>
        /// C# identifiers cannot start with a digit, so these numbered names begin with an
        /// underscore; their digits 1 to 4 differ from their values 4 to 7.
        /// </summary>
        _1CheckWasRequestedByClient = 4,
        _2CheckWasRequestedByServer = 5,
        _3CheckFailed = 6,
        _4CheckSuccessful = 7,
        Deleted = 8,
        Error = 9,
        Fehler = 10,
        Inactive = 11,
        InProgress = 12,
        Modified = 13,
        Neu = 14,
        New = 15,
        Ok = 16,
        Running = 17,
        Undecided = 18,
        Undefined = 19,
        Unknown = 20,
        Updating = 21
    }
}
