/*
 * Table design that adds font sizes for table headers and footers, fixed page date and page number
 * positions, and page margins derived from the page size passed to its constructor.
 */
using evrilix.Reporting.AdhocDesign.Converter;
using evrilix.Reporting.AdhocDesign.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace evrilix.Reporting.AdhocDesign.Designs
{
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class DefaultTableDesign : DefaultDesignBase, ITableDesign
    {
        public const string INTERNAL_NAME = "SimpleTableLayout.evrilix";

        private readonly Size _pageSize;

        public DefaultTableDesign(Size pageSize) => _pageSize = pageSize;

        public override string InternalName => INTERNAL_NAME;

        /// <summary>
        /// Base runs first, so every style gets Segoe UI and titles keep 28 bold; the footer keeps
        /// the base size and only turns italic.
        /// </summary>
        public override void ApplyFontStyle(StyleTypes type, Dom.PropertyFontExt font)
        {
            base.ApplyFontStyle(type, font);
            switch (type)
            {
                case StyleTypes.TableHeader:
                    font.Size = "16";
                    font.Bold = "True";
                    break;
                case StyleTypes.TableGroupHeader:
                    font.Size = "12";
                    font.Bold = "False";
                    break;
                case StyleTypes.TableFooter:
                    font.Italic = "True";
                    break;
            }
        }

        public PageObjectPosition GetDefaultPageDatePosition() => PageObjectPosition.TopRight;

        public PageObjectPosition GetDefaultPageNumberPosition() => PageObjectPosition.BottomCenter;

        /// <summary>
        /// Spans from the current position to the right margin, with a fixed height of 25000.
        /// </summary>
        public Rectangle GetTitlePosition(ProjectRendererState state) => new Rectangle(state.CurrentX, state.CurrentY, state.MaximumX - state.CurrentX, 25000);

        public void InitializeRenderState(ProjectRendererState state)
        {
            // Uses the same 10000 margin on every side. Example: a page 210000 wide and 297000
            // high gives MaximumX 200000 and MaximumY 287000.
            state.CurrentX = 10000;
            state.CurrentY = state.CurrentX;
            state.MaximumX = _pageSize.Width - state.CurrentX;
            state.MaximumY = _pageSize.Height - state.CurrentY;
        }
    }
}
