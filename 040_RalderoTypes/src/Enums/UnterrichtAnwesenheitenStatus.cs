/*
 * Class attendance states; lowercase 0 to 2 carry Description texts, while capitalised Anwesend
 * (3) and Verspätet (4) are separate bare values.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum UnterrichtAnwesenheitenStatus
    {
        [Description("Anwesend")]
        anwesend = 0,
        [Description("Fehlt")]
        abwesend = 1,
        [Description("Verspätet")]
        verspätet = 2,
        Anwesend = 3,
        Verspätet = 4
    }
}
