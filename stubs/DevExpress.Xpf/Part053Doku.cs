// Stand-in for DevExpress WPF (windowsui navigation, editors), not served here. Plain and compile-only: the members
// that Priletra.life's documentation, goal, deadline and time-tracking views set.
// - FrameNavigationService: the navigation service that the hamburger-menu pages (EntryBasePage and its kin)
//   register for their frame, so that their view models' GetService<INavigationService>() finds one. Frame keeps
//   the value set; no view is created or shown here, so the service reports that it cannot navigate.
// - PopupBaseEdit.PopupContentTemplate: the popup's content (the goal assignment editors' lists).
// - LookUpEdit.ItemsSource/DisplayMember/ValueMember: the choices of the services lists' group and provider filters.
// - TreeListView.ChildNodesPath: the member that holds a node's children (the services' groups).
namespace DevExpress.Xpf.WindowsUI
{
    public partial class FrameNavigationService : global::DevExpress.Mvvm.UI.ServiceBase, global::DevExpress.Mvvm.INavigationService
    {
        public static readonly System.Windows.DependencyProperty FrameProperty = System.Windows.DependencyProperty.Register("Frame", typeof(object), typeof(FrameNavigationService));
        public object Frame { get => GetValue(FrameProperty); set => SetValue(FrameProperty, value); }

        public void Navigate(string viewType, object viewModel, object param, object parentViewModel, bool saveToJournal) { }
        public void GoBack(object param) { }
        public void GoForward(object param) { }
        public void GoBack() { }
        public void GoForward() { }
        public void ClearCache() { }
        public void ClearNavigationHistory() { }
        public bool CanGoBack => false;
        public bool CanGoForward => false;
        public bool CanNavigate => false;
        public object Current => null;
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class PopupBaseEdit
    {
        public static readonly System.Windows.DependencyProperty PopupContentTemplateProperty = System.Windows.DependencyProperty.Register("PopupContentTemplate", typeof(System.Windows.Controls.ControlTemplate), typeof(PopupBaseEdit));
        public System.Windows.Controls.ControlTemplate PopupContentTemplate { get => (System.Windows.Controls.ControlTemplate)GetValue(PopupContentTemplateProperty); set => SetValue(PopupContentTemplateProperty, value); }
    }
}

namespace DevExpress.Xpf.Grid.LookUp
{
    public partial class LookUpEdit
    {
        public static readonly System.Windows.DependencyProperty ItemsSourceProperty = System.Windows.DependencyProperty.Register("ItemsSource", typeof(object), typeof(LookUpEdit));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class TreeListView
    {
        public string ChildNodesPath { get; set; }
    }
}
