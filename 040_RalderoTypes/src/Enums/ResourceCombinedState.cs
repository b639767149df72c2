/*
 * Encodes combined resource states as numbers grouped by tens. The tens digit picks the reserve
 * (10s), book (20s), cancel (30s) or bill (40s) group. In the first three groups, a units digit of
 * 2 marks success and 3 marks failure.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum ResourceCombinedState
    {
        /// <summary>
        /// Free is -10 and Unknown is 0, so an uninitialised value reads as Unknown; for example,
        /// 22 is Booked and 23 is BookingFailed.
        /// </summary>
        [Display2(ShortName = "F", Name = "Frei")]
        [EnumIcon("button-remove-gray-small", IconBrushRessourceKey = EnumIconAttribute.QlGrayDark)]
        Free = -10,
        [Display2(ShortName = "U", Name = "Unbekannt")]
        [EnumIcon("button-help-small", IconBrushRessourceKey = EnumIconAttribute.QlGrayDark)]
        Unknown = 0,
        /// <summary>
        /// 10er betrifft die Zielsystemmeldungen
        /// </summary>
        [Display2(ShortName = "R", Name = "Reserviert")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlYellowDark)]
        Reserved = 12,
        [Display2(ShortName = "NR", Name = "Reservierung fehlgeschlagen")]
        [EnumIcon("button-error-small", IconBrushRessourceKey = EnumIconAttribute.QlRedDark)]
        ReservationFailed = 13,
        [Display2(ShortName = "GB", Name = "Gebucht")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlGreenDark)]
        Booked = 22,
        /// <summary>
        /// BookingFailed shares the short name GB with Booked, and CancelingFailed shares S with
        /// Canceled, so only the display name and the error icon tell them apart.
        /// </summary>
        [Display2(ShortName = "GB", Name = "Buchung fehlgeschlagen")]
        [EnumIcon("button-error-small", IconBrushRessourceKey = EnumIconAttribute.QlRedDark)]
        BookingFailed = 23,
        [Display2(ShortName = "S", Name = "Storniert")]
        [EnumIcon("button-cancel-small", IconBrushRessourceKey = EnumIconAttribute.QlRedDark)]
        Canceled = 32,
        [Display2(ShortName = "S", Name = "Stornierung fehlgeschlagen")]
        [EnumIcon("button-error-small", IconBrushRessourceKey = EnumIconAttribute.QlRedDark)]
        CancelingFailed = 33,
        /// <summary>
        /// 40er betrifft die Zielsystemmeldungen
        /// </summary>
        [Display2(ShortName = "A", Name = "Abgerechnet")]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlPurpleDark)]
        Billed = 42,
        Deactivated = 43,
        NotAvailableSoon = 44
    }
}
