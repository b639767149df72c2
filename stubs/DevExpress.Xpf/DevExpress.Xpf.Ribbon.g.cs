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
        public static readonly System.Windows.DependencyProperty ToolbarItemLinksSourceProperty = System.Windows.DependencyProperty.Register("ToolbarItemLinksSource", typeof(object), typeof(RibbonControl));
        public object ToolbarItemLinksSource { get => GetValue(ToolbarItemLinksSourceProperty); set => SetValue(ToolbarItemLinksSourceProperty, value); }
        // the page categories made from a list, one per element, by CategoryTemplate
        public static readonly System.Windows.DependencyProperty CategoriesSourceProperty = System.Windows.DependencyProperty.Register("CategoriesSource", typeof(object), typeof(RibbonControl));
        public object CategoriesSource { get => GetValue(CategoriesSourceProperty); set => SetValue(CategoriesSourceProperty, value); }
        public System.Windows.DataTemplate CategoryTemplate { get; set; }
        protected global::DevExpress.Xpf.Bars.BarItem ShowToolbarBelowRibbonMenuItem { get; } = new global::DevExpress.Xpf.Bars.BarButtonItem();
        protected global::DevExpress.Xpf.Bars.BarItem ShowToolbarAboveRibbonMenuItem { get; } = new global::DevExpress.Xpf.Bars.BarButtonItem();
        public global::DevExpress.Xpf.Ribbon.RibbonPage SelectedPage { get; set; }
        public bool AutoHideMode { get; set; }
        public bool IsMinimized { get; set; }
        public global::DevExpress.Xpf.Ribbon.RibbonQuickAccessToolbarShowMode ToolbarShowMode { get; set; }
    }
    public partial class RibbonPage : System.Windows.FrameworkContentElement
    {
        public dynamic PageCategory { get; set; }
        public static readonly System.Windows.DependencyProperty CaptionProperty = System.Windows.DependencyProperty.Register("Caption", typeof(object), typeof(RibbonPage));
        public object Caption { get => GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public static readonly System.Windows.DependencyProperty IsSelectedProperty = System.Windows.DependencyProperty.Register("IsSelected", typeof(bool), typeof(RibbonPage), new System.Windows.FrameworkPropertyMetadata(false, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }
        public static readonly System.Windows.DependencyProperty IsVisibleProperty = System.Windows.DependencyProperty.Register("IsVisible", typeof(bool), typeof(RibbonPage), new System.Windows.PropertyMetadata(true));
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        // the groups made from a list, one per element, by GroupTemplate
        public static readonly System.Windows.DependencyProperty GroupsSourceProperty = System.Windows.DependencyProperty.Register("GroupsSource", typeof(object), typeof(RibbonPage));
        public object GroupsSource { get => GetValue(GroupsSourceProperty); set => SetValue(GroupsSourceProperty, value); }
        public System.Windows.DataTemplate GroupTemplate { get; set; }
    }
    /// <summary>A group of a ribbon page: a caption over the bar items made from ItemLinksSource.</summary>
    public partial class RibbonPageGroup : System.Windows.FrameworkContentElement
    {
        public static readonly System.Windows.DependencyProperty CaptionProperty = System.Windows.DependencyProperty.Register("Caption", typeof(object), typeof(RibbonPageGroup));
        public object Caption { get => GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public static readonly System.Windows.DependencyProperty IsVisibleProperty = System.Windows.DependencyProperty.Register("IsVisible", typeof(bool), typeof(RibbonPageGroup), new System.Windows.PropertyMetadata(true));
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public static readonly System.Windows.DependencyProperty ItemLinksSourceProperty = System.Windows.DependencyProperty.Register("ItemLinksSource", typeof(object), typeof(RibbonPageGroup));
        public object ItemLinksSource { get => GetValue(ItemLinksSourceProperty); set => SetValue(ItemLinksSourceProperty, value); }
        public System.Windows.Controls.DataTemplateSelector ItemTemplateSelector { get; set; }
    }
    public partial class RibbonPageCategory : RibbonPageCategoryBase
    {
        public RibbonPageCategory() { }
        public static readonly System.Windows.DependencyProperty CaptionProperty = System.Windows.DependencyProperty.Register("Caption", typeof(string), typeof(RibbonPageCategory));
        public string Caption { get => (string)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public object Color { get; set; }
        public string Name { get; set; }
    }
    public partial class RibbonPageCategoryBase : System.Windows.FrameworkContentElement
    {
        public static readonly System.Windows.DependencyProperty IsVisibleProperty = System.Windows.DependencyProperty.Register("IsVisible", typeof(bool), typeof(RibbonPageCategoryBase), new System.Windows.PropertyMetadata(true));
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        // the pages made from a list, one per element, by PageTemplate
        public static readonly System.Windows.DependencyProperty PagesSourceProperty = System.Windows.DependencyProperty.Register("PagesSource", typeof(object), typeof(RibbonPageCategoryBase));
        public object PagesSource { get => GetValue(PagesSourceProperty); set => SetValue(PagesSourceProperty, value); }
        public System.Windows.DataTemplate PageTemplate { get; set; }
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
        public static readonly System.Windows.DependencyProperty IsOpenProperty = System.Windows.DependencyProperty.Register("IsOpen", typeof(bool), typeof(BackstageViewControl), new System.Windows.FrameworkPropertyMetadata(false, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public BackstageTabItem SelectedTab { get; set; }
    }
}
