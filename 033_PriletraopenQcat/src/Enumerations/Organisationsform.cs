/*
 * Codes the organisational form of a training provider: 0 for no information, 1 to 8 for kinds of
 * institution, and 10 for IQ providers. SupplierTypeAdapter writes the numeric code as the
 * ORGANIZATIONAL_FORM type and the Description text as its value, so renumbering a member changes
 * the exported data.
 */
using System.ComponentModel;

namespace Priletra.openQcat.Enumerations
{
    public enum Organisationsform
    {
        [Description("Keine Angabe")]
        keineAngabe = 0,

        [Description("Staatliche Bildungseinrichtung")]
        StaatlicheBildungseinrichtung = 1,

        [Description("Private Bildungseinrichtung")]
        PrivateBildungseinrichtung = 2,

        [Description("Bildungseinrichtung der Industrie- und Handelskammern")]
        BildungseinrichtungIndustrieHandelskammern = 3,

        [Description("Bildungseinrichtung der Handwerkskammern")]
        BildungseinrichtungHandwerkskammern = 4,

        [Description("Bildungseinrichtung sonstiger Kammern")]
        BildungseinrichtungSonstigerKammern = 5,

        [Description("Bildungseinrichtung der Wirtschafts- und Fachverbände")]
        BildungseinrichtungWirtschaftFachverbände = 6,

        [Description("Bildungseinrichtung der Arbeitnehmerorganisationen/Gewerkschaften")]
        BildungseinrichtungArbeitnehmerorganisationenGewerkschaften = 7,

        [Description("Bildungseinrichtung der sozialen Wohlfahrt / der Kirchen o. ä.")]
        BildungseinrichtungSozialenWohlfahrtKirchen = 8,

        /// <summary>
        /// Code 10 directly follows 8, so a stored 9 casts to an unnamed Organisationsform value.
        /// </summary>
        [Description("IQ-Anbieter (Integration & Qualifizierung)")]
        IQAnbieter = 10
    }
}
