/*
 * Enumerates course variants, each labelled through Display2, with implicit values from 0 for
 * BerufssprachkursZielB2Brückenelement to 4 for KursMenschenMitBehinderung.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum DeuFövKursausprägungen
    {
        /// <summary>
        /// Because its value is 0, this member is also the enum's default value.
        /// </summary>
        [Display2(Name = "Berufssprachkurs Ziel B2 mit Brückenelement")]
        BerufssprachkursZielB2Brückenelement,

        [Display2(Name = "Beschäftigten- oder Auszubildenden-Berufssprachkurs")]
        BeschäftigtenAuszubildendenBerufssprachkurs,

        [Display2(Name = "Kombi-Maßnahme (z.B. BSK+ Berufsvorbereitende Maßnahme)")]
        KombiMaßnahme,

        [Display2(Name = "Eltern Kind Kurs")]
        ElternKindKurs,

        [Display2(Name = "Kurs für Menschen mit Behinderung")]
        KursMenschenMitBehinderung,
    }
}
