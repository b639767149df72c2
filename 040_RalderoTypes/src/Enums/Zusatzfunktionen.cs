/*
 * Four modes for value-added and input tax calculation. Each has a Description and a Display name
 * with the same German text, plus a short name matching the member.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    public enum Zusatzfunktionen
    {
        [Description("Keine Mehrwertsteuerberechnung zulässig")]
        [Display(ShortName = "KM", Name = "Keine Mehrwertsteuerberechnung zulässig")]
        KM = 0,
        [Description("Mehrwert- und Vorsteuerberechnung zulässig")]
        [Display(ShortName = "MV", Name = "Mehrwert- und Vorsteuerberechnung zulässig")]
        MV = 1,
        [Description("Nur Vorsteuerberechnung zulässig")]
        [Display(ShortName = "V", Name = "Nur Vorsteuerberechnung zulässig")]
        V = 2,
        /// <summary>
        /// M (3) allows value-added tax alone, the counterpart of V (2), which allows input tax
        /// alone.
        /// </summary>
        [Description("Nur Mehrwertsteuerberechnung zulässig")]
        [Display(ShortName = "M", Name = "Nur Mehrwertsteuerberechnung zulässig")]
        M = 3
    }
}
