/*
 * Four states, 0 to 3, each labelled by a German Description. Locked has an English member name,
 * but its label reads gesperrt.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Definiert den Status eines Klassenbucheintrags
    /// </summary>
    public enum KlassenbucheintragStatus
    {
        [Description("geplant")]
        geplant = 0,

        [Description("durchgeführt")]
        durchgeführt = 1,

        [Description("nicht durchgeführt")]
        nichtDurchgeführt = 2,

        [Description("gesperrt")]
        Locked = 3
    }
}
