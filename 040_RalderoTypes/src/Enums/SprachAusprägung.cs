/*
 * Language proficiency members rise in step from Vorhanden (0) to Muttersprache (4), so numeric
 * comparison follows that sequence.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum SprachAusprägung
    {
        [Description("Vorhanden")]
        Vorhanden = 0,
        [Description("Gut")]
        Gut = 1,
        [Description("Sehr gut")]
        SehrGut = 2,
        [Description("Hervorragend")]
        Hervorragend = 3,
        [Description("Muttersprache")]
        Muttersprache = 4
    }
}
