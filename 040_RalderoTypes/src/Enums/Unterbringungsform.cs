/*
 * Housing forms 0 to 6, each with a Display2 name, plus Sonstige fixed at 99.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum Unterbringungsform
    {
        [Display2(Name = "Allein oder mit Partner")]
        AlleinOderMitPartner = 0,
        [Display2(Name = "Wohnhaus/Internat")]
        WohnhausInternat = 1,
        [Display2(Name = "Außenwohngruppe")]
        Außenwohngruppe = 2,
        [Display2(Name = "Betreutes Wohnen")]
        BetreutesWohnen = 3,
        [Display2(Name = "Bei Eltern oder Angehörigen")]
        ElternOderAngehörigen = 4,
        [Display2(Name = "Bei Pflegeeltern")]
        Pflegeeltern = 5,
        [Display2(Name = "Gemeinschaftsunterkunft")]
        Gemeinschaftsunterkunft = 6,
        /// <summary>
        /// Sonstige is 99, which leaves 7 to 98 free, so it keeps its number when forms are added
        /// in between.
        /// </summary>
        [Display2(Name = "Andere Unterbringungsform")]
        Sonstige = 99
    }
}
