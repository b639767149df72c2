/*
 * Codes the kind of provider an institution belongs to, using the same numbers as
 * Organisationsform: 0 for no information, then 1 to 8 and 10, with no 9. The labels are also the
 * same, apart from the capitalisation of "keine Angabe". Only the member names differ, such as
 * BildungseinrichtungIHK for 3, so a cast between the two enums by number keeps the meaning.
 */
using System.ComponentModel;

using Raldero.Enums;

namespace Priletra.openQcat.Enumerations
{
    public enum Zugehoerig
    {
        [Description("keine Angabe")]
        KeineAngabe = 0,

        [Description("Staatliche Bildungseinrichtung")]
        StaatlicheBildungseinrichtung = 1,

        [Description("Private Bildungseinrichtung")]
        PrivateBildungseinrichtung = 2,

        [Description("Bildungseinrichtung der Industrie- und Handelskammern")]
        BildungseinrichtungIHK = 3,

        [Description("Bildungseinrichtung der Handwerkskammern")]
        BildungseinrichtungHWK = 4,

        [Description("Bildungseinrichtung sonstiger Kammern")]
        BildungseinrichtungSonstigeKammern = 5,

        [Description("Bildungseinrichtung der Wirtschafts- und Fachverbände")]
        BildungseinrichtungWuFV = 6,

        [Description("Bildungseinrichtung der Arbeitnehmerorganisationen/Gewerkschaften")]
        BildungseinrichtungAnoGew = 7,

        [Description("Bildungseinrichtung der sozialen Wohlfahrt / der Kirchen o. ä.")]
        BildungseinrichtungWohlfKirchen = 8,

        [Description("IQ-Anbieter (Integration & Qualifizierung)")]
        IqAnbieter = 10
    }
}
