// Stand-in for DevExpress WPF (grid, charts), not served here. Plain and compile-only: the members that
// 053's participant views (certificates, medical data, participation) use; properties keep the value
// set and read it back; the frame navigation service shows views in its frame and tells them so.
namespace DevExpress.Xpf.Grid
{
    public partial class GridControl
    {
        // the text a cell shows for its value (ZeugnisView: "n/a" for an empty grade)
        public event System.EventHandler<CustomColumnDisplayTextEventArgs> CustomColumnDisplayText;
    }
}

namespace DevExpress.Xpf.Charts
{
    // a diagram's series made from its chart's data: one series (after SeriesTemplate) per value
    // of SeriesDataMember (the certificates' progress and subject comparison charts)
    public partial class Diagram
    {
        public string SeriesDataMember { get; set; }
        public Series SeriesTemplate { get; set; }
    }
    public partial class LineSeries2D : Series { }
    // the value axis' range and direction, bound to the chart's view model
    public partial class AxisY2D
    {
        public static readonly System.Windows.DependencyProperty WholeRangeProperty = System.Windows.DependencyProperty.Register("WholeRange", typeof(Range), typeof(AxisY2D));
        public Range WholeRange { get => (Range)GetValue(WholeRangeProperty); set => SetValue(WholeRangeProperty, value); }
        public static readonly System.Windows.DependencyProperty VisualRangeProperty = System.Windows.DependencyProperty.Register("VisualRange", typeof(Range), typeof(AxisY2D));
        public Range VisualRange { get => (Range)GetValue(VisualRangeProperty); set => SetValue(VisualRangeProperty, value); }
        public static readonly System.Windows.DependencyProperty ReverseProperty = System.Windows.DependencyProperty.Register("Reverse", typeof(bool), typeof(AxisY2D));
        public bool Reverse { get => (bool)GetValue(ReverseProperty); set => SetValue(ReverseProperty, value); }
    }
}

namespace DevExpress.Xpf.WindowsUI
{
    // the navigation service of a page's frame: what a hamburger page's view model reaches as
    // INavigationService (its current view's view model, navigation to a menu item's view)
    public partial class FrameNavigationService : global::DevExpress.Mvvm.UI.ServiceBase, global::DevExpress.Mvvm.INavigationService
    {
        public static readonly System.Windows.DependencyProperty FrameProperty = System.Windows.DependencyProperty.Register("Frame", typeof(NavigationFrame), typeof(FrameNavigationService));
        public NavigationFrame Frame { get => (NavigationFrame)GetValue(FrameProperty); set => SetValue(FrameProperty, value); }

        // the view shown in the frame hands on its view model
        public object Current => (Frame?.Content as System.Windows.FrameworkElement)?.DataContext;

        // shows a new view of the named type in the frame and tells it the parameter
        public void Navigate(string viewType, object viewModel, object param, object parentViewModel, bool saveToJournal)
        {
            global::System.Type type = FindView(viewType, parentViewModel ?? AssociatedObject?.DataContext);
            if (Frame == null || type == null)
                return;
            object view = global::System.Activator.CreateInstance(type);
            if (viewModel != null && view is System.Windows.FrameworkElement element)
                element.DataContext = viewModel;
            object previous = Frame.Content;
            Frame.Content = view;
            // the view left and the view shown are told, and so are their view models (DataContext) and the frame
            var from = new global::DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs(this, previous, param);
            foreach (var left in new[] { previous, (previous as System.Windows.FrameworkElement)?.DataContext }.OfType<global::DevExpress.Xpf.WindowsUI.Navigation.INavigationAware>().Distinct())
                left.NavigatedFrom(from);
            var to = new global::DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs(this, view, param);
            foreach (var shown in new[] { view, (view as System.Windows.FrameworkElement)?.DataContext }.OfType<global::DevExpress.Xpf.WindowsUI.Navigation.INavigationAware>().Distinct())
                shown.NavigatedTo(to);
            Frame.OnNavigated(to);
        }
        // the view type of that full or short name (the menus name their views by short name: NavigationItem.NavigationTargetName,
        // ChangeView; DialogService's documentType): among equal names the view nearest the asking view model's namespace
        internal static global::System.Type FindView(string viewType, object asking)
        {
            var assemblies = global::System.AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToArray();
            string nearest = asking?.GetType().Namespace ?? "";
            return assemblies.Select(a => a.GetType(viewType, false)).FirstOrDefault(t => t != null)
                ?? assemblies.SelectMany(Types).Where(t => t.Name == viewType && typeof(System.Windows.FrameworkElement).IsAssignableFrom(t))
                    .OrderByDescending(t => (t.Namespace ?? "").Zip(nearest).TakeWhile(x => x.First == x.Second).Count()).FirstOrDefault();
        }
        static global::System.Collections.Generic.IEnumerable<global::System.Type> Types(global::System.Reflection.Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (global::System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
        public void GoBack(object param) { }
        public void GoForward(object param) { }
        public void GoBack() { }
        public void GoForward() { }
        public void ClearCache() { }
        public void ClearNavigationHistory() { }
        public bool CanGoBack => false;
        public bool CanGoForward => false;
        public bool CanNavigate => Frame != null;
    }
}
