// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Bars), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Bars
{
    public partial interface ILogicalChildrenContainer
    {
        void AddLogicalChild(object child);
        void RemoveLogicalChild(object child);
    }
    public partial class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public string Content { get; set; }
    }
    public partial class BarSubItem : BarItem
    {
        public string Content { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<BarItem> Items { get; } = new System.Collections.ObjectModel.ObservableCollection<BarItem>();
    }
    public partial class BarCheckItem : BarButtonItem
    {
        public BarCheckItem() { }
        public bool? IsChecked { get; set; }
        public bool IsThreeState { get; set; }
    }
    public partial class BarItem : System.Windows.FrameworkContentElement
    {
        public dynamic Command { get; set; }
        public object CommandParameter { get; set; }
        public static readonly System.Windows.DependencyProperty CommandParameterProperty = System.Windows.DependencyProperty.Register("CommandParameter", typeof(object), typeof(BarItem));
        public object CreateLink() {  return default; }
        public static readonly System.Windows.DependencyProperty IsVisibleProperty = System.Windows.DependencyProperty.Register("IsVisible", typeof(object), typeof(BarItem));
        public bool IsVisible { get; set; }
    }
    public partial class BarItemLink : System.Windows.FrameworkContentElement
    {
        public bool IsVisible { get; set; }
        public BarItem Item { get; set; }
    }
    public partial class BarItemLinkHolderBase : BarItem
    {
        public System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Bars.BarItemLink> ItemLinks { get; set; }
    }
    public partial class BarItemSeparator : BarItem
    {
        public BarItemSeparator() { }
    }
    public partial class BarLinkContainerItem : BarItem
    {
        public static readonly System.Windows.DependencyProperty ItemLinksSourceProperty = System.Windows.DependencyProperty.Register("ItemLinksSource", typeof(object), typeof(BarLinkContainerItem));
        public object ItemTemplateSelector { get; set; }
    }
    public partial class BarManagerControllerActionBase : System.Windows.DependencyObject, IControllerAction
    {
        public object Container { get; set; }
        protected virtual void ExecuteCore(System.Windows.DependencyObject context) { }
        public virtual object GetObjectCore() { return default; }
    }
    public partial class BarPopupBase : System.Windows.Controls.Primitives.Popup
    {
        public static void ShowElementContextMenu(object p0) { }
    }
    public partial class CollectionActionHelper
    {
        public static dynamic Instance { get; set; }
    }
    public partial interface ILinksHolder
    {
        System.Collections.Generic.IList<object> CustomizedItems { get; }
        System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Bars.BarItemLink> ItemLinks { get; }
    }
    [System.Windows.Markup.ContentProperty("Items")]
    public partial class PopupMenu : DevExpress.Xpf.Bars.BarPopupBase
    {
        public dynamic ItemLinks { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<object> Items { get; set; } = new System.Collections.ObjectModel.ObservableCollection<object>();
        public virtual void ClosePopup() { }
    }
    [System.Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = Large | SmallWithText | SmallWithoutText }
    public partial class ToolbarCustomizationMenuShowingEventArgs : System.Windows.RoutedEventArgs
    {
        public dynamic Menu { get; set; }
    }
}

namespace DevExpress.Mvvm.UI.Native
{
    /// <summary>Control base typed by its own derived type.</summary>
    public abstract partial class Control<T> : System.Windows.Controls.Control where T : Control<T>
    {
    }
}

namespace DevExpress.Xpf.Bars
{
    /// <summary>A bar (toolbar) that a BarManager holds; docked into the container its DockInfo names.</summary>
    public partial class Bar : System.Windows.FrameworkContentElement
    {
        public bool UseWholeRow { get; set; }
        public BarDockInfo DockInfo { get; set; }
        public bool IsMainMenu { get; set; }
    }
    public partial class BarDockInfo : System.Windows.DependencyObject
    {
        public string ContainerName { get; set; }
    }
    public partial class BarContainerControl : System.Windows.Controls.Control
    {
    }
    public partial class BarItem
    {
        protected virtual void OnLoaded(object sender, System.Windows.RoutedEventArgs e) { }
    }
    /// <summary>An action run on a bar or ribbon element.</summary>
    public partial interface IControllerAction
    {
    }
    public partial class UpdateAction : BarManagerControllerActionBase
    {
        public string ElementName { get; set; }
        public string PropertyName { get; set; }
        public object Value { get; set; }
    }
    public partial class RemoveAction : BarManagerControllerActionBase
    {
        public string ElementName { get; set; }
    }
}
