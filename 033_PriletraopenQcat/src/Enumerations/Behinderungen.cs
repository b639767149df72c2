/*
 * Lists disability and illness categories as codes 1 to 14, each labelled in German through a
 * Description attribute. There is no zero member, so an unset value matches no category.
 */
using System.ComponentModel;

using Raldero.Enums;

namespace Priletra.openQcat.Enumerations
{
    public enum Behinderungen
    {
        [Description("Allergien")]
        Allergien = 1,

        [Description("Atemwegserkrankungen")]
        Atemwegserkrankungen = 2,

        [Description("Hauterkrankungen")]
        Hauterkrankungen = 3,

        [Description("Blindheit und Sehbehinderungen")]
        BlindheitSehbehinderungen = 4,

        /// <summary>
        /// Stoffwechselkrankheiten carries the wider label that also covers diabetes and nutrition
        /// disorders, so the member name is narrower than its text.
        /// </summary>
        [Description("Diabetes, Ernährungs- und Stoffwechselkrankheiten")]
        Stoffwechselkrankheiten = 5,

        [Description("Hirnschädigung")]
        Hirnschädigung = 6,

        [Description("Organische Nervenkrankheiten")]
        OrganischeNervenkrankheiten = 7,

        [Description("Epilepsie")]
        Epilepsie = 8,

        [Description("Gehörlosigkeit und Schwerhörigkeit sowie Sprachbehinderung")]
        GehörSprachBehinderung = 9,

        /// <summary>
        /// BewegungsBehinderung's label groups musculoskeletal disabilities, paraplegia and spastic
        /// paralysis under the single code 10.
        /// </summary>
        [Description("Behinderungen im Stütz- und Bewegungsapparat, Querschnittslähmung, Spastische Lähmungen")]
        BewegungsBehinderung = 10,

        [Description("Herz- und Kreislaufstörungen, Erkrankungen der inneren Organe")]
        ErkrankungenInnereOrgane = 11,

        [Description("Geistige Behinderung")]
        GeistigeBehinderung = 12,

        [Description("Lernbehinderung")]
        Lernbehinderung = 13,

        [Description("Psychische Behinderungen")]
        PsychischeBehinderungen = 14,
    }
}
