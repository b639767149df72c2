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
    }
    public partial class BarSubItem : BarItem
    {
        public System.Collections.ObjectModel.ObservableCollection<BarItem> Items { get; } = new System.Collections.ObjectModel.ObservableCollection<BarItem>();
        // the child items made from a list, one per element, by ItemTemplateSelector or the element type's template
        public static readonly System.Windows.DependencyProperty ItemLinksSourceProperty = System.Windows.DependencyProperty.Register("ItemLinksSource", typeof(object), typeof(BarSubItem));
        public object ItemLinksSource { get => GetValue(ItemLinksSourceProperty); set => SetValue(ItemLinksSourceProperty, value); }
        public System.Windows.Controls.DataTemplateSelector ItemTemplateSelector { get; set; }
    }
    public partial class BarCheckItem : BarButtonItem
    {
        public BarCheckItem() { }
        public static readonly System.Windows.DependencyProperty IsCheckedProperty = System.Windows.DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BarCheckItem), new System.Windows.FrameworkPropertyMetadata(false, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public bool IsThreeState { get; set; }
    }
    public partial class BarItem : System.Windows.FrameworkContentElement
    {
        public static readonly System.Windows.DependencyProperty CommandProperty = System.Windows.DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand), typeof(BarItem));
        public dynamic Command { get => GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public static readonly System.Windows.DependencyProperty CommandParameterProperty = System.Windows.DependencyProperty.Register("CommandParameter", typeof(object), typeof(BarItem));
        public static readonly System.Windows.DependencyProperty CommandTargetProperty = System.Windows.DependencyProperty.Register("CommandTarget", typeof(System.Windows.IInputElement), typeof(BarItem));
        public System.Windows.IInputElement CommandTarget { get => (System.Windows.IInputElement)GetValue(CommandTargetProperty); set => SetValue(CommandTargetProperty, value); }
        public object CreateLink() {  return default; }
        public static readonly System.Windows.DependencyProperty IsVisibleProperty = System.Windows.DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItem), new System.Windows.PropertyMetadata(true));
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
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
        public object ItemLinksSource { get => GetValue(ItemLinksSourceProperty); set => SetValue(ItemLinksSourceProperty, value); }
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
        // the bar's items made from a list (a page's action menu), one per element, by ItemTemplateSelector
        public static readonly System.Windows.DependencyProperty ItemLinksSourceProperty = System.Windows.DependencyProperty.Register("ItemLinksSource", typeof(object), typeof(Bar));
        public object ItemLinksSource { get => GetValue(ItemLinksSourceProperty); set => SetValue(ItemLinksSourceProperty, value); }
        public System.Windows.Controls.DataTemplateSelector ItemTemplateSelector { get; set; }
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
