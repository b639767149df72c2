/*
 * Registration states of a measure number, numbered 0 to 9 without gaps. Members 0 to 6 carry a
 * System.ComponentModel Description with the explanatory text for each state.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Enumeration für den Maßnahmenanmeldung-Status
    /// </summary>
    public enum EmawMaßnahmeAnmeldungStatus
    {
        /// <summary>
        /// Neu
        /// </summary>
        [Description("Die Maßnahmenummer wurde angelegt, aber noch nicht vom Provider verarbeitet.")]
        Neu = 0,

        /// <summary>
        /// NeuPrüfung
        /// </summary>
        [Description("Die Maßnahmenummer wurde angelegt und wird vom Support aufgrund von offenen Fragen geprüft.")]
        NeuPrüfung = 1,

        /// <summary>
        /// AngemeldetÜbernahme
        /// </summary>
        [Description("Die Maßnahmenummer wurde im Zuge der Konvertierung von EMAW 2.07 auf 2.08 durch die BA automatisch dem Provider zugewiesen")]
        AngemeldetÜbernahme = 2,

        /// <summary>
        /// Angemeldet
        /// </summary>
        [Description("Die Maßnahmenummer wurde angemeldet, es fehlt bisher die Rückmeldung von der BA.")]
        Angemeldet = 3,

        /// <summary>
        /// AngemeldetOK
        /// </summary>
        [Description("Die Maßnahmenummer wurde angemeldet.")]
        AngemeldetOK = 4,

        /// <summary>
        /// AngemeldetNOK
        /// </summary>
        [Description("Die Maßnahmenummer wurde angemeldet, jedoch von der BA aufgrund eines Fehlers abgelehnt.")]
        AngemeldetNOK = 5,

        /// <summary>
        /// AngemeldetOhneAnmeldung (6) is the last member with a Description. Together with 3 to 5,
        /// it separates four registered cases: awaiting a response, accepted, rejected, and already
        /// registered.
        /// </summary>
        [Description("Die Maßnahmenummer war bereits angemeldet.")]
        AngemeldetOhneAnmeldung = 6,
        /// <summary>
        /// AntwortAnbieterBG1, Eingang and EingangGeloescht (7 to 9) have no Description attribute.
        /// </summary>
        AntwortAnbieterBG1 = 7,
        Eingang = 8,
        EingangGeloescht = 9
    }
}
