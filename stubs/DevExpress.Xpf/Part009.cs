// Stand-in for DevExpress.Xpf (PdfViewer thumbnails, DocumentViewer panels, bars, MVVM services), not served here:
// the types and members that 009 (Priletra.clip) uses. Plain and compile-only: controls derive from the WPF class
// they stand for, properties keep the value set, methods do nothing.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Xpf.Bars
{
    public enum BarItemAlignment { Default, Near, Far }

    public partial class BarSubItem
    {
        /// <summary>The template each element of ItemLinksSource is made into a bar item with.</summary>
        public DataTemplate ItemTemplate { get; set; }
    }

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
        public static bool AllowStandardControlsTheming { get; set; }
    }

    public partial class SplashScreenManager
    {
        /// <summary>
        /// This stub does nothing, so no splash screen appears; DevExpress shows the splash screen
        /// while the application starts and, with autoClose, closes it once the main window is
        /// loaded.
        /// </summary>
        public void ShowOnStartup(bool autoClose = true) { }
    }

    public partial class ValueChangedEventArgs<T>
    {
        public ValueChangedEventArgs() { }
        public ValueChangedEventArgs(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; }
        public T OldValue { get; set; }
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

        /// <summary>The first element of the given type below element in the visual tree (depth first); else null.</summary>
        public static FrameworkElement FindElementByType(FrameworkElement element, System.Type type, object stopSearchNode = null)
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(element); i++)
            {
                if (System.Windows.Media.VisualTreeHelper.GetChild(element, i) is not FrameworkElement child) continue;
                if (type.IsInstanceOfType(child)) return child;
                if (FindElementByType(child, type, stopSearchNode) is { } found) return found;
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
        /// <summary>
        /// ScrollIntoView does not scroll in this stub. IsRectangleVisible always gives false,
        /// whereas DevExpress checks whether the rectangle of that page lies in the visible area.
        /// </summary>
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
        /// <summary>
        /// The action is dropped and never run in this stub, unlike DevExpress, which queues it and
        /// runs it later.
        /// </summary>
        public void EnqueueAction(System.Action action) { }
    }

    public partial class DocumentPresenterControl : Control
    {
        public IDocument Document { get; set; }
        public System.Collections.Generic.IEnumerable<PageWrapper> Pages { get; protected set; }
        protected ItemsControl ItemsControl { get; set; }
        protected ImmediateActionsManager ImmediateActionsManager { get; } = new();
        protected virtual KeyboardAndMouseController CreateKeyboardAndMouseController() => new KeyboardAndMouseController(this);
        /// <summary>
        /// UpdatePages does nothing here, so Pages keeps whatever value it was last given.
        /// </summary>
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
        public int PageNumber { get; set; }
        public bool IsHighlighted { get; set; }
    }

    public partial class PdfViewerControl
    {
        /// <summary>
        /// Neither event is ever raised in this stub. Setting CurrentPageNumber below only stores
        /// the number, whereas in DevExpress it navigates to that page and raises
        /// CurrentPageNumberChanged.
        /// </summary>
        public event RoutedEventHandler CurrentPageNumberChanged;
        public event System.EventHandler<GetDocumentPasswordEventArgs> GetDocumentPassword;
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register(nameof(DocumentSource), typeof(object), typeof(PdfViewerControl));
        public object DocumentSource { get => GetValue(DocumentSourceProperty); set => SetValue(DocumentSourceProperty, value); }
        public int CurrentPageNumber { get; set; }
        public DevExpress.Xpf.DocumentViewer.ZoomMode ZoomMode { get; set; }
        public double ZoomFactor { get; set; } = 1;
        public DevExpress.Pdf.PdfPageLayout PageLayout { get; set; }
        public DevExpress.Xpf.DocumentViewer.CommandProvider CommandProvider { get; set; }
        public System.Collections.Generic.IEnumerable<DevExpress.Pdf.PdfFileAttachment> Attachments { get; set; }
        /// <summary>
        /// The commands are null unless they are set, whereas DevExpress supplies working commands
        /// for find, paging, zoom, layout and print.
        /// </summary>
        public ICommand ShowFindTextCommand { get; set; }
        public ICommand NextPageCommand { get; set; }
        public ICommand PreviousPageCommand { get; set; }
        public ICommand ZoomInCommand { get; set; }
        public ICommand ZoomOutCommand { get; set; }
        public ICommand SetZoomModeCommand { get; set; }
        public ICommand SetZoomFactorCommand { get; set; }
        public ICommand SetPageLayoutCommand { get; set; }
        public ICommand ShowCoverPageCommand { get; set; }
        public ICommand PrintDocumentCommand { get; set; }
    }

    public partial class PdfCommandProvider : DevExpress.Xpf.DocumentViewer.CommandProvider
    {
    }

    public class PdfPageViewModel
    {
        public Size PageSize { get; set; }
    }

    public class PdfPageWrapper : DevExpress.Xpf.DocumentViewer.PageWrapper
    {
        public PdfPageWrapper() : base(null) { }
        public System.Collections.Generic.IEnumerable<PdfPageViewModel> Pages { get; set; } = [];
    }

    public class PdfPresenterControl : DevExpress.Xpf.DocumentViewer.DocumentPresenterControl
    {
        public DevExpress.Xpf.DocumentViewer.PageDisplayMode PageDisplayMode { get; set; }
        public int ColumnsCount { get; set; } = 1;
        public bool ShowCoverPage { get; set; }
        public bool ShowSingleItem { get; set; }
        public DevExpress.Xpf.DocumentViewer.BehaviorProvider BehaviorProvider { get; set; }
    }

    public class GetDocumentPasswordEventArgs : RoutedEventArgs
    {
        public System.Security.SecureString Password { get; set; }
        public string FileName { get; set; }
        public int TryNumber { get; set; }
    }
}

namespace DevExpress.Xpf.PdfViewer.Themes
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.Xpf.PdfViewer.Internal
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.Xpf.DocumentViewer
{
    public enum ZoomMode { ActualSize, PageLevel, FitToWidth, FitToVisible, Custom }
    public enum PageDisplayMode { Single, Columns, Wrap }

    public class CommandProvider
    {
    }

    public class BehaviorProvider
    {
        public double RotateAngle { get; set; }
    }

    public class DocumentViewerControl : Control
    {
    }
}

namespace DevExpress.Xpf.DocumentViewer.Native
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.Xpf.Bars
{
    public static class ElementRegistrator
    {
        public static bool GlobalSkipUniquenessCheck { get; set; }
    }
}

namespace DevExpress.Xpf.Bars.Native
{
    public static class TreeHelper
    {
        /// <summary>The first T below parent in the visual tree (depth first) that matches the predicate; else null.</summary>
        public static T GetChild<T>(DependencyObject parent, System.Func<T, bool> predicate = null) where T : DependencyObject
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                if (child is T found && (predicate == null || predicate(found))) return found;
                if (GetChild(child, predicate) is { } deeper) return deeper;
            }
            return null;
        }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    public class RibbonPopupMenuShowingEventArgs : RoutedEventArgs
    {
        public DevExpress.Xpf.Bars.PopupMenu Menu { get; set; }
    }
}

namespace DevExpress.Xpf.Printing.Native
{
    public static class ColorExtensions
    {
        public static System.Drawing.Color ToColor(this System.Windows.Media.Color color) =>
            System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
    }
}

namespace DevExpress.Xpf.Core.Native
{
    public static class DoubleExtensions
    {
        public static bool GreaterThan(this double value, double other) => value > other && !AreClose(value, other);

        private static bool AreClose(double a, double b) => System.Math.Abs(a - b) < 1.53E-06;
    }
}

namespace DevExpress.Xpf.Dialogs
{
    /// <summary>Opens the system's file dialog.</summary>
    public class DXOpenFileDialog
    {
        public DevExpress.Mvvm.OpenFileDialogMode OpenFileDialogMode { get; set; }
        public string Filter { get; set; }
        public int FilterIndex { get; set; }
        public bool Multiselect { get; set; }
        public bool AppendExtensionsToFilterDescriptions { get; set; }
        public string InitialDirectory { get; set; }
        public string[] FileNames { get; private set; } = [];

        /// <summary>
        /// ShowDialog shows the Win32 dialog from Microsoft.Win32 rather than the DevExpress themed
        /// dialog. OpenFileDialogMode and AppendExtensionsToFilterDescriptions are never applied.
        /// Only Filter, FilterIndex, Multiselect and InitialDirectory are passed in, and only
        /// FileNames and FilterIndex are read back.
        /// </summary>
        public bool? ShowDialog(Window owner)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = Filter, FilterIndex = FilterIndex, Multiselect = Multiselect, InitialDirectory = InitialDirectory,
            };
            var result = dialog.ShowDialog(owner);
            FileNames = dialog.FileNames;
            FilterIndex = dialog.FilterIndex;
            return result;
        }
    }
}

namespace DevExpress.Xpf.Docking
{
    public partial class DockLayoutManager
    {
        /// <summary>
        /// Neither method writes or reads anything in this stub, so the stream is left untouched.
        /// DevExpress serializes the dock layout to the stream and restores it from there.
        /// </summary>
        public void SaveLayoutToStream(System.IO.Stream stream) { }
        public void RestoreLayoutFromStream(System.IO.Stream stream) { }

        // MVVM docking: a panel per element of ItemsSource, placed into the group its TargetName names
        // (IMVVMDockingProperties), its content made by ItemTemplateSelector
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(System.Collections.IEnumerable), typeof(DockLayoutManager));
        /// <summary>
        /// This stub never makes panels from ItemsSource or ItemTemplateSelector; DevExpress
        /// creates a panel for each item.
        /// </summary>
        public System.Collections.IEnumerable ItemsSource { get => (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplateSelector ItemTemplateSelector { get; set; }
    }

    public abstract partial class BaseLayoutItem
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(BaseLayoutItem),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }
        public static readonly DependencyProperty CloseCommandProperty = DependencyProperty.Register(nameof(CloseCommand), typeof(ICommand), typeof(BaseLayoutItem));
        /// <summary>Run when the item's close button is clicked.</summary>
        public ICommand CloseCommand { get => (ICommand)GetValue(CloseCommandProperty); set => SetValue(CloseCommandProperty, value); }
    }
}

namespace DevExpress.Xpf.PdfViewer.Native
{
    internal static class NamespaceMarker { }
}


