using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Enum welcher angibt wie Pausenzeiten im System verarbeitet werden sollen.
    /// </summary>
    public enum ZeiterfassungPauseBuchungsarten
    {
        /// <summary>
        /// Ohne. Es werden keine Pausen gebucht.
        /// </summary>
        [Description("Ohne - Es werden keine Pausen gebucht")]
        Ohne = 0,

        /// <summary>
        /// Explizit. Es müssen Pausenbuchungen durch Zugangsmedien oder im Administrationbereich durchgeführt werden.
        /// </summary>
        [Description("Explizit - Pausen müssen gebucht werden")]
        Explizit = 1,

        /// <summary>
        /// Implizit. Pausenbuchungen werden nach einem Schema automatisiert im Hintergrund gebucht.
        /// </summary>
        [Description("Implizit - Pausen werden automatisch gebucht")]
        Implizit = 2,
    }
}
