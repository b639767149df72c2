/*
 * Kinds of education provider, numbered explicitly from 1 to 8, with identical Display name and
 * Description text on each member.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Enums;

/// <summary>
/// No member has value 0, so default(BildungOrganisationsform) and an unset field hold a value that
/// matches no named member.
/// </summary>
public enum BildungOrganisationsform
{
    /// <summary>
    /// Display serves DataAnnotations-based UI and Description serves code reading
    /// System.ComponentModel attributes, so both texts are edited together to stay identical.
    /// </summary>
    [Display(Name = "Staatliche Bildungseinrichtung")]
    [Description("Staatliche Bildungseinrichtung")]
    StaatlicheBildungseinrichtung = 1,

    [Display(Name = "Private Bildungseinrichtung")]
    [Description("Private Bildungseinrichtung")]
    PrivateBildungseinrichtung = 2,

    [Display(Name = "Bildungseinrichtung der Industrie- und Handelskammern")]
    [Description("Bildungseinrichtung der Industrie- und Handelskammern")]
    BildungseinrichtungIndustrieHandelskammern = 3,

    [Display(Name = "Bildungseinrichtung der Handwerkskammern")]
    [Description("Bildungseinrichtung der Handwerkskammern")]
    BildungseinrichtungHandwerkskammern = 4,

    [Display(Name = "Bildungseinrichtung sonstiger Kammern")]
    [Description("Bildungseinrichtung sonstiger Kammern")]
    BildungseinrichtungSonstigerKammern = 5,

    [Display(Name = "Bildungseinrichtung der Wirtschafts- und Fachverbände")]
    [Description("Bildungseinrichtung der Wirtschafts- und Fachverbände")]
    BildungseinrichtungWirtschaftFachverbände = 6,

    [Display(Name = "Bildungseinrichtung der Arbeitnehmerorganisationen/Gewerkschaften")]
    [Description("Bildungseinrichtung der Arbeitnehmerorganisationen/Gewerkschaften")]
    BildungseinrichtungArbeitnehmerorganisationenGewerkschaften = 7,

    [Display(Name = "Bildungseinrichtung der sozialen Wohlfahrt / der Kirchen o. ä.")]
    [Description("Bildungseinrichtung der sozialen Wohlfahrt / der Kirchen o. ä.")]
    BildungseinrichtungSozialenWohlfahrtKirchen = 8
}
