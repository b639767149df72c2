/*
 * Teaching languages as three-letter codes, each with a German display text in a Description
 * attribute. No member has an explicit value, so the numbers count up from deu = 0.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Unterrichtssprachen
    /// </summary>
    public enum Unterrichtssprachen
    {
        /// <summary>
        /// Deutsch
        /// </summary>
        [Description("Deutsch")]
        deu,
        /// <summary>
        /// Englisch
        /// </summary>
        [Description("Englisch")]
        eng,
        /// <summary>
        /// Französisch
        /// </summary>
        [Description("Französisch")]
        fra,
        /// <summary>
        /// From nld on, members carry only a Description and no summary. Values stay implicit: nld
        /// is 3 and oth is 15, and inserting a member anywhere shifts every later number.
        /// </summary>
        [Description("Niederländisch")]
        nld,
        [Description("Dänisch")]
        dan,
        [Description("Norwegisch")]
        nor,
        [Description("Schwedisch")]
        swe,
        [Description("Polnisch")]
        pol,
        [Description("Italienisch")]
        ita,
        [Description("Tschechisch")]
        cze,
        [Description("Slowakisch")]
        svk,
        [Description("Ukrainisch")]
        ukr,
        [Description("Russisch")]
        rus,
        [Description("Spanisch")]
        spa,
        [Description("Deutsche Gebärdensprache (DGS)")]
        dgs,
        [Description("Andere Sprache")]
        oth
    }
}
