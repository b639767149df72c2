// Stand-in for DevExpress.Xpf (PdfViewer thumbnails, DocumentViewer panels, bars, MVVM services), not served here:
// the types and members that 009 (Priletra.clip) uses. Plain and compile-only: controls derive from the WPF class
// they stand for, properties keep the value set, methods do nothing.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Xpf.Bars
{
    public enum BarItemAlignment { Default, Near, Far }

    public partial class LightweightBarItemLinkControl
    {
        public DataTemplate ActualGlyphTemplate { get; set; }
    }
}

namespace DevExpress.Xpf.Core
{
    public partial class Theme
    {
        public const string Office2019BlackName = "Office2019Black";
        public const string Office2019Black_TouchName = "Office2019Black;Touch";
        public const string Office2019DarkGrayName = "Office2019DarkGray";
        public const string Office2019DarkGray_TouchName = "Office2019DarkGray;Touch";
        public const string Office2019HighContrastName = "Office2019HighContrast";
        public const string Office2019HighContrast_TouchName = "Office2019HighContrast;Touch";
        public const string Office2007BlackName = "Office2007Black";
        public const string Office2010BlackName = "Office2010Black";
        public const string Office2016BlackName = "Office2016Black";
        public const string Office2016Black_TouchName = "Office2016Black;Touch";
        public const string Office2016BlackSEName = "Office2016BlackSE";
        public const string Office2016BlackSE_TouchName = "Office2016BlackSE;Touch";
        public const string Office2016DarkGraySEName = "Office2016DarkGraySE";
        public const string Office2016DarkGraySE_TouchName = "Office2016DarkGraySE;Touch";
        public const string TouchlineDarkName = "TouchlineDark";
        public const string MetropolisDarkName = "MetropolisDark";
        public const string VS2017DarkName = "VS2017Dark";
        public const string VS2019DarkName = "VS2019Dark";
        public const string VS2019BlueName = "VS2019Blue";
        public const string Win10LightName = "Win10Light";
        public const string Office2013Name = "Office2013";
        public const string Office2013_TouchName = "Office2013;Touch";
        public const string Office2007SilverName = "Office2007Silver";
        public const string Office2010SilverName = "Office2010Silver";
        public const string DeepBlueName = "DeepBlue";
        public const string SevenName = "Seven";
        public const string VS2010Name = "VS2010";
        public const string DXStyleName = "DXStyle";
        public const string Office2013LightGray_TouchName = "Office2013LightGray;Touch";
        public const string Office2013LightGrayName = "Office2013LightGray";
        public const string LightGrayName = "LightGray";
        public const string HybridAppName = "HybridApp";
        public const string BaseName = "Base";
        public const string VS2017LightName = "VS2017Light";
        public const string VS2019LightName = "VS2019Light";
    }

    public static partial class LightweightThemeManager
    {
        public static event ValueChangedEventHandler<LightweightTheme> CurrentThemeChanging;
    }

    public partial class ValueChangedEventArgs<T>
    {
        public T NewValue { get; set; }
    }
}

namespace DevExpress.Xpf.Core.Native
{
    public static partial class LayoutHelper
    {
        /// <summary>The nearest T among the element and its visual parents, stopping at stopSearchNode; else null.</summary>
        public static T FindAmongParents<T>(DependencyObject element, DependencyObject stopSearchNode = null) where T : DependencyObject
        {
            for (var current = element; current != null; current = System.Windows.Media.VisualTreeHelper.GetParent(current))
            {
                if (current is T found) return found;
                if (current == stopSearchNode) break;
            }
            return null;
        }
    }
}

namespace DevExpress.Xpf.Docking
{
    public partial class DockLayoutManager
    {
        public static readonly DependencyProperty LayoutItemProperty =
            DependencyProperty.RegisterAttached("LayoutItem", typeof(BaseLayoutItem), typeof(DockLayoutManager));
    }
}

namespace DevExpress.Xpf.Editors.Helpers
{
    public static partial class BrushExtensions
    {
        /// <summary>The brush itself when solid, else a solid brush of its first gradient stop (transparent when it has none).</summary>
        public static System.Windows.Media.SolidColorBrush ToSolidColorBrush(this System.Windows.Media.Brush brush) =>
            brush as System.Windows.Media.SolidColorBrush
            ?? new System.Windows.Media.SolidColorBrush((brush as System.Windows.Media.GradientBrush)?.GradientStops is { Count: > 0 } stops
                ? stops[0].Color : System.Windows.Media.Colors.Transparent);
    }
}

namespace DevExpress.Mvvm.UI
{
    public abstract partial class ServiceBaseGeneric<T> : ServiceBase where T : FrameworkElement
    {
        public new T AssociatedObject => (T)base.AssociatedObject;
    }
}

namespace DevExpress.Xpf.DocumentViewer
{
    public enum ScrollIntoViewMode { Edge, TopLeft, Center, Position, Reset }

    public partial class DocumentViewerPanel : Panel
    {
        public virtual void ScrollIntoView(int pageNumber, Rect rect, ScrollIntoViewMode mode) { }
        public bool IsRectangleVisible(int pageNumber, Rect rect) => false;
    }

    public partial interface IDocument
    {
        bool IsLoaded { get; }
        System.Collections.Generic.IEnumerable<object> Pages { get; }
    }

    public partial class PageWrapper
    {
        public PageWrapper(object page) { Page = page; }
        public object Page { get; }
    }

    public partial class ImmediateActionsManager
    {
        public void EnqueueAction(System.Action action) { }
    }

    public partial class DocumentPresenterControl : Control
    {
        public IDocument Document { get; set; }
        public System.Collections.Generic.IEnumerable<PageWrapper> Pages { get; protected set; }
        protected ItemsControl ItemsControl { get; set; }
        protected ImmediateActionsManager ImmediateActionsManager { get; } = new();
        protected virtual KeyboardAndMouseController CreateKeyboardAndMouseController() => new KeyboardAndMouseController(this);
        protected virtual void UpdatePages() { }
        protected virtual System.Collections.Generic.IEnumerable<PageWrapper> GeneratePageWrappers(System.Collections.Generic.IEnumerable<object> pages) =>
            System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(pages, p => new PageWrapper(p)));
        protected void UpdateBehaviorProviderProperties() { }
        protected virtual void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e) { }
    }

    public partial class KeyboardAndMouseController
    {
        public KeyboardAndMouseController(DocumentPresenterControl presenter) { Presenter = presenter; }
        protected DocumentPresenterControl Presenter { get; }
        public virtual void ProcessMouseLeftButtonUp(MouseButtonEventArgs e) { }
        public virtual void ProcessMouseRightButtonDown(MouseButtonEventArgs e) { }
    }
}

namespace DevExpress.Xpf.PdfViewer
{
    public partial class ThumbnailsViewerPresenterControl : DevExpress.Xpf.DocumentViewer.DocumentPresenterControl
    {
    }

    public partial class PdfThumbnailsViewerControl : Control
    {
        public System.Collections.ObjectModel.ObservableCollection<int> HighlightedPageNumbers { get; } = new();
        public int SelectedPageNumber { get; set; }
    }

    public partial class PdfThumbnailPageControlItem : ContentControl
    {
    }
}

namespace DevExpress.Xpf.PdfViewer.Native
{
    internal static class NamespaceMarker { }
}
