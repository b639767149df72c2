/*
 * Five outcomes, 0 to 4, each with a German Description; abgebrochen is the only member whose name
 * starts in lower case.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum LehrplanStatus
    {
        [Description("teilgenommen")]
        Teilgenommen = 0,

        [Description("mit Erfolg teilgenommen")]
        TeilgenommenErfolg = 1,

        [Description("mit gutem Erfolg teilgenommen")]
        TeilgenommenGuterErfolg = 2,

        [Description("nicht teilgenommen")]
        NichtTeilgenommen = 3,

        [Description("abgebrochen")]
        abgebrochen = 4
    }
}
