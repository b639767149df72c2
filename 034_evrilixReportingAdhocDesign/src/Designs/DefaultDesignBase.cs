/*
 * Base design that sets the Segoe UI face for every style and makes titles bold at size 28;
 * subclasses supply InternalName.
 */
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.Dom;
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.Designs
{
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract class DefaultDesignBase : IAdhocDesign
    {
        public abstract string InternalName { get; }

        public virtual void ApplyFontStyle(StyleTypes type, PropertyFontExt font)
        {
            // The face name is stored with embedded double quotes.
            font.FaceName = "\"Segoe UI\"";
            if(type == StyleTypes.Title)
            {
                font.Size = "28";
                font.Bold = "True";
            }
        }
    }
}
