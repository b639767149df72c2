// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Docking), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Docking
{
    public partial class BaseLayoutItem
    {
        public bool IsClosed { get; set; }
        /// <summary>The group that holds this item (set by the group's Add/Remove).</summary>
        public new LayoutGroup Parent { get; internal set; }
    }
    public enum ClosePageButtonShowMode { InAllTabPageHeaders }
    public partial class DockItemActivatedEventArgs : System.Windows.RoutedEventArgs
    {
        public global::DevExpress.Xpf.Docking.DocumentPanel Item { get; set; }
    }
    public partial class DockLayoutManager : System.Windows.Controls.Control
    {
        public object ClosedPanelsBarVisibility { get; set; }
        public dynamic DockController { get; set; }
        public event System.EventHandler<global::DevExpress.Xpf.Docking.DockItemActivatedEventArgs> DockItemActivated;
        public event DockItemExpandedEventHandler DockItemExpanded;
        public event System.EventHandler<global::DevExpress.Xpf.Docking.Base.ItemEventArgs> DockItemHidden;
        public event global::DevExpress.Xpf.Docking.Base.DockOperationCompletedEventHandler DockOperationCompleted;
        public BaseLayoutItem[] GetItems() {  return default; }
        public void SelectItem(global::DevExpress.Xpf.Docking.DocumentPanel p0) { }
        public event global::DevExpress.Xpf.Docking.Base.ShowingDockHintsEventHandler ShowingDockHints;
        public event global::DevExpress.Xpf.Docking.Base.DockItemClosedEventHandler DockItemClosed;
        public global::System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Docking.FloatGroup> FloatGroups { get; } = new global::System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Docking.FloatGroup>();
        public global::System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Docking.BaseLayoutItem> ClosedPanels { get; } = new global::System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Docking.BaseLayoutItem>();
    }
    public partial class DockOperationCompletedEventArgs : System.Windows.RoutedEventArgs
    {
        public dynamic Item { get; set; }
    }
    public enum DockType { Fill }
    public partial class DocumentGroup : DevExpress.Xpf.Docking.LayoutGroup
    {
        public global::DevExpress.Xpf.Docking.ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public object ControlBoxContent { get; set; }
        public object ControlBoxContentTemplate { get; set; }
        public bool FloatOnDoubleClick { get; set; }
        public int GetChildrenCount() {  return default; }
        public BaseLayoutItem SelectedItem { get; set; }
        public bool ShowDropDownButton { get; set; }
        public bool ShowWhenEmpty { get; set; }
    }
    public partial class DocumentPanel : DevExpress.Xpf.Docking.LayoutPanel
    {
        public dynamic ActivateCommand { get; set; }
        public bool AllowClose { get; set; }
        public bool Closed { get; set; }
    }
    public partial class FloatGroup : DevExpress.Xpf.Docking.LayoutGroup
    {
        public System.Windows.Visibility ActualVisibility { get; set; }
        public bool AllowClose { get; set; }
        public bool IsMaximized { get; set; }
    }
    public partial class LayoutGroup : DevExpress.Xpf.Docking.BaseLayoutItem
    {
        public System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Docking.BaseLayoutItem> Items { get; set; } = new();
        public BaseLayoutItem this[int index] => Items[index];
        public void Add(BaseLayoutItem item) { Items.Add(item); item.Parent = this; }
        public bool Remove(BaseLayoutItem item)
        {
            if (item == null || !Items.Remove(item)) return false;
            item.Parent = null;
            return true;
        }
        public global::DevExpress.Xpf.Docking.DocumentGroup TabGroup { get; set; }
    }
    public static partial class LayoutItemsHelper
    {
        public static global::DevExpress.Xpf.Docking.DockLayoutManager GetDockLayoutManager(global::DevExpress.Xpf.Docking.BaseLayoutItem p0) {  return default; }
        public static dynamic GetDockLayoutManager(global::DevExpress.Xpf.Docking.FloatGroup p0) {  return default; }
    }
    public partial class LayoutPanel
    {
        public bool AllowClose { get; set; }
        public bool AutoHidden { get; set; }
        public global::DevExpress.Xpf.Docking.Base.AutoHideExpandState AutoHideExpandState { get; set; }
        public dynamic GetDockLayoutManager() {  return default; }
        public bool IsSelectedItem { get; set; }
        public bool IsTabPage { get; set; }
    }
    public partial class ShowingDockHintsEventArgs : System.Windows.RoutedEventArgs
    {
        public void Disable(object p0) { }
        public void Hide(DockGuide guide) { }
        public global::DevExpress.Xpf.Docking.DocumentPanel DraggingSource { get; set; }
        public dynamic DraggingTarget { get; set; }
        public void Hide(object p0) { }
    }
    public partial class TabbedGroup : DevExpress.Xpf.Docking.LayoutGroup
    {
    }
}

namespace DevExpress.Xpf.Docking
{
    public abstract partial class BaseLayoutItem
    {
        public bool IsFloating { get; set; }
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public delegate void ShowingDockHintsEventHandler(object sender, global::DevExpress.Xpf.Docking.ShowingDockHintsEventArgs e);
    public delegate void DockItemClosedEventHandler(object sender, DockItemClosedEventArgs e);
    public delegate void DockOperationCompletedEventHandler(object sender, global::DevExpress.Xpf.Docking.DockOperationCompletedEventArgs e);
}

namespace DevExpress.Xpf.Docking
{
    public enum DockGuide { Left, Top, Right, Bottom, Center }
}
