/*
 * Payment methods with explicit values 0 to 11. Each of the first six has a Display name and a
 * two-letter short name, plus an EnumIcon giving an icon key and a brush resource key for its
 * color.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Zahlungsarten
    /// </summary>
    public enum Zahlarten
    {
        /// <summary>
        /// Barzahlung
        /// </summary>
        [Display(Name = "Barzahlung", ShortName = "BR")]
        [EnumIcon("money-banknote-filled-small", IconBrushRessourceKey= "QlGreenDark")]
        Bar = 0,

        /// <summary>
        /// Vorkasse
        /// </summary>
        [Display(Name = "Vorkasse", ShortName = "VK")]
        [EnumIcon("pie-chart-money-small", IconBrushRessourceKey = "QlGreenDark")]
        Vorkasse = 1,

        /// <summary>
        /// Lastschrift
        /// </summary>
        [Display(Name = "Lastschrift", ShortName = "LS")]
        [EnumIcon("transaction-buy-filled-small", IconBrushRessourceKey = "QlYellowDark")]
        Lastschrift = 2,

        /// <summary>
        /// Überweisung
        /// </summary>
        [Display(Name = "Überweisung", ShortName = "ÜB")]
        [EnumIcon("transaction-sell-filled-small", IconBrushRessourceKey = "QlGreenDark")]
        Überweisung = 3,

        /// <summary>
        /// PayPal
        /// </summary>
        [Display(Name = "PayPal", ShortName = "PP")]
        [EnumIcon("payment-paypal-small", IconBrushRessourceKey = "QlBlueDark")]
        PayPal = 4,

        /// <summary>
        /// Kreditkarte
        /// </summary>
        [Display(Name = "Kreditkarte", ShortName = "KK")]
        [EnumIcon("payment-mastercard-small", IconBrushRessourceKey = "QlGreenDark")]
        Kreditkarte = 5,
        /// <summary>
        /// Abbuchung and every later member carry neither Display nor EnumIcon, so they have no
        /// name, short name or icon to read.
        /// </summary>
        Abbuchung = 6,
        EC = 7,
        Einmalzahler = 8,
        Gutschrift = 9,
        Quittung = 10,
        /// <summary>
        /// Ueberweisung is spelled with ue and is value 11. It is a separate member from
        /// Überweisung (3), which has a Display name and an icon.
        /// </summary>
        Ueberweisung = 11
    }
}
