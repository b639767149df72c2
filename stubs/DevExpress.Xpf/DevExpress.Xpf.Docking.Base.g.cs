// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Docking.Base), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Docking.Base
{
    public enum AutoHideExpandState { Hidden, Visible, Expanded, Minimized }
    public partial class ClosedPanelsBarVisibility
    {
        public static object Auto { get; set; }
    }
    public enum DockHint { Center, CenterBottom, CenterLeft, CenterRight, CenterTop, TabBottom, TabHeader, TabLeft, TabRight, TabTop }
    public enum HitTestType { Content }
    public partial class ItemEventArgs : System.Windows.RoutedEventArgs
    {
        public global::DevExpress.Xpf.Docking.BaseLayoutItem Item { get; set; }
    }
}
