/*
 * Numbering starts at 1, so the enum's default value 0 matches no member. Only 1 to 3 carry
 * Description labels; 4 to 10 are bare.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum Kontoarten
    {
        [Description("Sachkonto")]
        Sachkonto = 1,

        [Description("Debitoren")]
        Debitorenkonto = 2,

        [Description("Kreditoren")]
        Kreditorenkonto = 3,
        Anlagen = 4,
        Aufwand = 5,
        Debitor = 6,
        Debitoren = 7,
        Kreditor = 8,
        Kreditoren = 9,
        Letztkonto = 10
    }
}
