/*
 * Values 0 and 1 carry Description labels; 2 and 3 are bare members with no label.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum Kalkulationsmodi
    {
        [Description("Ausgangswerte sind Netto-Beträge")]
        Netto = 0,
        [Description("Ausgangswerte sind Brutto-Beträge")]
        Brutto = 1,
        BruttoBeträge = 2,
        NetoBeträge = 3
    }
}
