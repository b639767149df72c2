/*
 * Activity states, each with a Display2 short name, name and order plus an icon; the Order values
 * sort the members differently from their numbers.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum TätigkeitStatus
    {
        [Display2(ShortName = "N", Name = "Noch nicht begonnen", Order = 1)]
        [EnumIcon("button-help-small", IconBrushRessourceKey = EnumIconAttribute.QlBlueDark)]
        NichtBegonnen = 0,
        [Display2(ShortName = "P", Name = "In Prozess", Order = 2)]
        [EnumIcon("button-on-off-orange-small")]
        InProzess = 1,
        [Display2(ShortName = "BB", Name = "Beendet - bestanden", Order = 4)]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlGreenDark)]
        BeendetBestanden = 2,
        [Display2(ShortName = "NB", Name = "Beendet - nicht bestanden", Order = 5)]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlYellowDark)]
        BeendetNichtBestanden = 3,
        [Display2(ShortName = "A", Name = "Nicht angetreten", Order = 6)]
        [EnumIcon("button-remove-gray-small")]
        NichtAngetreten = 4,
        /// <summary>
        /// AbgebrochenBetrieb, AbgebrochenTn and Abgebrochen all use the short name X; sorted by
        /// Order, Abgebrochen (value 7) comes first, then values 5 and 6.
        /// </summary>
        [Display2(ShortName = "X", Name = "Abgebrochen durch Betrieb/Anbieter", Order = 8)]
        [EnumIcon("button-cancel-small")]
        AbgebrochenBetrieb = 5,
        [Display2(ShortName = "X", Name = "Abgebrochen durch Tn", Order = 9)]
        [EnumIcon("button-cancel-small")]
        AbgebrochenTn = 6,
        [Display2(ShortName = "X", Name = "Abgebrochen", Order = 7)]
        [EnumIcon("button-cancel-small")]
        Abgebrochen = 7,
        /// <summary>
        /// Beendet is 8 but has Order 3, so sorted by Order it comes right after InProzess and
        /// before BeendetBestanden (Order 4).
        /// </summary>
        [Display2(ShortName = "B", Name = "Beendet", Order = 3)]
        [EnumIcon("button-ok-small", IconBrushRessourceKey = EnumIconAttribute.QlGreenDark)]
        Beendet = 8
    }
}
