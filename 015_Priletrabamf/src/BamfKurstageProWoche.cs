using System.ComponentModel.DataAnnotations;

namespace Raldero.bamf.inge;

/// <summary>
/// How the lesson time of a course day splits between lessons (left) and job-related German
/// tuition (right), chosen from the number of course days per week; reported with the course plan.
/// </summary>
public enum BamfKurstageProWoche
{
    [Display(Name = "3 Std. Unterrichtszeit / 3 Std. berufsbezogene Deutschsprachförderung")]
    LinksDreiStundenUnterrichtsZeitUprechtstDreiStundenBerufsbezogeneDeutschsprachfoerderung = 1,

    [Display(Name = "3 Std. Unterrichtszeit / 4 oder 5 UE berufsbezogene Deutschsprachförderung")]
    LinksDreiStundenUnterrichtsZeitUprechtsVierOderFuenfUnterrichtseinheitenBerufsbezogeneDeutschsprachfoerderung = 2,

    [Display(Name = "5 Std. Unterrichtszeit / 3 Std. berufsbezogene Deutschsprachförderung")]
    LinksFuenfStundenUnterrichtsZeitUprechtstDreiStundenBerufsbezogeneDeutschsprachfoerderung = 3,
}
