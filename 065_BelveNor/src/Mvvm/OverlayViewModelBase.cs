/*
 * Base view models for overlays. The generic form builds OverlayTemplate as a DataTemplate whose
 * visual tree is a single TView element. The non-generic base fixes the OverlayStyle at
 * construction and lets subclasses set the template.
 */
namespace BelveNor.Mvvm
{
    public abstract class OverlayViewModelBase<TView> : OverlayViewModelBase
    {
        protected OverlayViewModelBase(OverlayViewModelBase.OverlayStyle Style) : base(Style)
        {
            OverlayTemplate = new System.Windows.DataTemplate()
            {
                VisualTree = new System.Windows.FrameworkElementFactory(typeof(TView))
            };
        }
    }


    public abstract class OverlayViewModelBase : ViewModelBase
    {
        public enum OverlayStyle
        {
            FullSize,
            KeepRibbon,
        }

        public OverlayStyle Style { get; }

        public System.Windows.DataTemplate OverlayTemplate { get; protected set; }

        protected OverlayViewModelBase(OverlayStyle Style) 
        {
            this.Style = Style;
        }
    }
}
