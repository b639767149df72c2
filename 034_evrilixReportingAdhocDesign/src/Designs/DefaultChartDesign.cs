/*
 * Chart design that adds no font rules of its own and reports its fixed internal name.
 */
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.Dom;
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.Designs
{
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class DefaultChartDesign : DefaultDesignBase, IChartDesign
    {
        public const string INTERNAL_NAME = "SimpleChartDesign.evrilix";

        public override string InternalName => INTERNAL_NAME;

        /// <summary>
        /// Only delegates, so chart text gets the base Segoe UI face and the bold size 28 for
        /// titles.
        /// </summary>
        public override void ApplyFontStyle(StyleTypes type, PropertyFontExt font)
        {
            base.ApplyFontStyle(type, font);
        }
    }
}
