// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Ribbon), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Ribbon
{
    public partial class BackstageItemBase
    {
    }
    public partial class BackstageTabItem
    {
        public string Name { get; set; }
    }
    public partial class RibbonControl : System.Windows.Controls.Control
    {
        public global::DevExpress.Xpf.Ribbon.RibbonPageCategoryBase DefaultCategory { get; set; }
        public event System.EventHandler RibbonPopupMenuShowing;
        public global::DevExpress.Xpf.Bars.ILinksHolder Toolbar { get; set; }
        public event System.EventHandler<global::DevExpress.Xpf.Bars.ToolbarCustomizationMenuShowingEventArgs> ToolbarCustomizationMenuShowing;
        public object ToolbarItemLinksSource { get; set; }
        protected global::DevExpress.Xpf.Bars.BarItem ShowToolbarBelowRibbonMenuItem { get; } = new global::DevExpress.Xpf.Bars.BarButtonItem();
        protected global::DevExpress.Xpf.Bars.BarItem ShowToolbarAboveRibbonMenuItem { get; } = new global::DevExpress.Xpf.Bars.BarButtonItem();
        public global::DevExpress.Xpf.Ribbon.RibbonPage SelectedPage { get; set; }
        public bool AutoHideMode { get; set; }
        public bool IsMinimized { get; set; }
        public global::DevExpress.Xpf.Ribbon.RibbonQuickAccessToolbarShowMode ToolbarShowMode { get; set; }
    }
    public partial class RibbonPage
    {
        public dynamic PageCategory { get; set; }
        public object Caption { get; set; }
    }
    public partial class RibbonPageCategory : RibbonPageCategoryBase
    {
        public RibbonPageCategory() { }
        public string Caption { get; set; }
        public object Color { get; set; }
        public string Name { get; set; }
    }
    public partial class RibbonPageCategoryBase : System.Windows.FrameworkContentElement
    {
        public bool IsVisible { get; set; }
        public global::System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Ribbon.RibbonPage> Pages { get; set; } = new global::System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Ribbon.RibbonPage>();
    }
    public partial class RibbonQuickAccessToolbarShowMode
    {
        public static global::DevExpress.Xpf.Ribbon.RibbonQuickAccessToolbarShowMode Default { get; set; }
    }
    public partial class RibbonStyle
    {
        public global::DevExpress.Xpf.Ribbon.RibbonStyle Office2007 { get; set; }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    public partial class RibbonControl
    {
        public object ApplicationMenu { get; set; }
    }
    /// <summary>The backstage view (application menu) of a ribbon; holds its tab items.</summary>
    [System.Windows.Markup.ContentProperty("Items")]
    public partial class BackstageViewControl : System.Windows.Controls.Control
    {
        public System.Collections.ObjectModel.ObservableCollection<BackstageItemBase> Items { get; } = new System.Collections.ObjectModel.ObservableCollection<BackstageItemBase>();
        public bool IsOpen { get; set; }
        public BackstageTabItem SelectedTab { get; set; }
    }
}
