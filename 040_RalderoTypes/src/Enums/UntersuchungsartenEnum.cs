/*
 * Kinds of examination with explicit values 0 to 6; only the first three carry a Description text.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Untersuchungsarten
    /// </summary>
    public enum UntersuchungsartenEnum
    {
        /// <summary>
        /// Erstuntersuchung
        /// </summary>
        [Description("Erstuntersuchung")]
        Erst = 0,

        /// <summary>
        /// Folgeuntersuchung
        /// </summary>
        [Description("Folgeuntersuchung")]
        Folge = 1,

        /// <summary>
        /// Abschlussuntersuchung
        /// </summary>
        [Description("Abschlussuntersuchung")]
        Abschluss = 2,
        /// <summary>
        /// ABU and every later member have no Description. Erstuntersuchung (4) is a separate value
        /// from Erst (0).
        /// </summary>
        ABU = 3,
        Erstuntersuchung = 4,
        EU = 5,
        Nachuntersuchung = 6
    }
}
