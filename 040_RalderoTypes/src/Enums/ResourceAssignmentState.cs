/*
 * Defines resource assignment states, numbered from -1 to 19; the first six members carry a short
 * name, a German display name and an icon with a brush key, while members from 5 upward carry no
 * attributes.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum ResourceAssignmentState
    {
        /// <summary>
        /// Free is -1, so default(ResourceAssignmentState) is Flagged (0), not Free, and any unset
        /// field of this type reads as Flagged.
        /// </summary>
        [Display2(ShortName = "F", Name = "Frei")]
        [EnumIcon("button-remove-gray-small", IconBrushRessourceKey = EnumIconAttribute.QlGrayDark)]
        Free = -1,
        [Display2(ShortName = "V", Name = "Vorgemerkt")]
        [EnumIcon("button-help-small", IconBrushRessourceKey = EnumIconAttribute.QlGrayDark)]
        Flagged = 0,
        [Display2(ShortName = "R", Name = "Reserviert")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlYellowDark)]
        Reserved = 1,
        [Display2(ShortName = "GB", Name = "Gebucht")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlGreenDark)]
        Booked = 2,
        [Display2(ShortName = "S", Name = "Storniert")]
        [EnumIcon("button-cancel-small", IconBrushRessourceKey = EnumIconAttribute.QlRedDark)]
        Canceled = 3,
        [Display2(ShortName = "A", Name = "Abgerechnet")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlPurpleDark)]
        Billed = 4,
        /// <summary>
        /// From here on, members have no Display2 or EnumIcon attributes.
        /// </summary>
        Browsed = 5,
        Cancelled = 6,
        Charged = 7,
        Completed = 8,
        Deleted = 9,
        EntryList = 10,
        Ghost = 11,
        Idle = 12,
        InProgress = 13,
        InputMask = 14,
        NotSet = 15,
        Request = 16,
        Requested = 17,
        Storno = 18,
        Undefined = 19
    }
}
