using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Dieses Enum stellt die Urlaubsansprüche dar, die in verschiedenen Kontexten verwendet werden.
    /// Es finden hauptsächlich im Bereich "Ansprüche" Anwendung.
    /// </summary>
    public enum Urlaubsanspruch
    {
        /// <summary>
        /// Gutschrift zum jeweiligen Urlaubsanspruch Kontingent
        /// </summary>
        [Description("Gutschrift")]
         [EnumIcon("action-arrow-up-filled-small")]
        Gutschrift = 0,

        /// <summary>
        /// Abzug zum jeweiligen Urlaubsanspruch Kontingent / Zeitguthaben
        /// </summary>
        [Description("Abzug")]
        [EnumIcon("action-arrow-down-filled-small")]
        Abzug = 1,

        /// <summary>
        /// Abzugsmeldung an AW-Liste (wurde bereits synchronisiert, hierfür wird KEIN Abzug auf den Zeitkontingent gebucht. Der Buchung erfolgt erst bei der 
        /// nächsten Synchronisationsmeldung.)
        /// </summary>
        [Description("Abzug (AW-Liste)")]
        [EnumIcon("action-arrow-down-filled-small")]
        AutoAbzug = -1,

        /// <summary>
        /// Abzugsmeldung an AW-Liste (noch nicht synchronisiert, es Werden förmlich Abzüge auf den Zeitkontingent gebucht.)
        /// </summary>
        [Description("Abzug (AW-Liste, Synchronisation erforderlich)")]
        [EnumIcon("action-arrow-down-filled-small")]
        AutoAbzugWithChanges = 2,
        Anspruch = 3,
        Erhalten = 4,
        Urlaub = 5,
        Vergangen = 6,
        WerktageUmwandeln = 7
    }
}
