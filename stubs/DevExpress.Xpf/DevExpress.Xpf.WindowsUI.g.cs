// Stand-in for DevExpress.Xpf (DevExpress.Xpf.WindowsUI), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.WindowsUI
{
    public enum HamburgerItemCompactModeVisibility { Visible }
    public partial class HamburgerMenu : System.Windows.Controls.ItemsControl
    {
    }
    public enum HamburgerMenuItemPlacement { Top }
    public partial class HamburgerMenuNavigationButton : System.Windows.Controls.ContentControl, DevExpress.Xpf.WindowsUI.IHamburgerMenuItem
    {
        public HamburgerMenuNavigationButton() { }
    }
    public partial class HamburgerSubMenuButton : System.Windows.Controls.ContentControl, DevExpress.Xpf.WindowsUI.IHamburgerMenuItem
    {
        public event System.Windows.RoutedEventHandler Click;
    }
    public partial interface IHamburgerMenuItem
    {
    }
    public partial class NavigationFrame : System.Windows.Controls.ContentControl
    {
        public event global::DevExpress.Xpf.WindowsUI.Navigation.NavigationEventHandler Navigated;
    }
    public partial class NavigationPage : System.Windows.Controls.UserControl
    {
        protected virtual void OnNavigatedFrom(global::DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs e) { }
        protected virtual void OnNavigatedTo(global::DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs e) { }
        protected virtual void OnNavigatingFrom(global::DevExpress.Xpf.WindowsUI.Navigation.NavigatingEventArgs e) { }
    }
}

namespace DevExpress.Xpf.WindowsUI
{
    public enum HamburgerMenuViewState { Inline, Overlay, Hidden }
    public partial class HamburgerMenuViewStateChangedEventArgs : System.EventArgs
    {
        public HamburgerMenuViewState OldState { get; set; }
        public HamburgerMenuViewState NewState { get; set; }
    }
    public partial class HamburgerMenu
    {
        public HamburgerMenuViewState ViewState { get; set; }
        public event System.EventHandler<HamburgerMenuViewStateChangedEventArgs> ViewStateChanged;
    }
}
