// Stand-in for DevExpress WPF, not served here. Plain and compile-only: the members the views of list V1
// (053 top-level views) set in XAML.
#pragma warning disable CS0067
// ListBoxEdit.ItemsSource stands once, in Part053ViewsV3.cs

namespace DevExpress.Xpf.Grid
{
    public partial class TreeListView
    {
        /// <summary>The property of a row that holds its child rows (TreeDerivationMode ChildNodesSelector).</summary>
        public string ChildNodesPath { get; set; }
    }
}

namespace DevExpress.Xpf.Bars
{
    public partial class PopupMenu
    {
        /// <summary>The list the menu makes its items from (one item per element, by the element type's template).</summary>
        public static readonly System.Windows.DependencyProperty ItemLinksSourceProperty = System.Windows.DependencyProperty.Register(nameof(ItemLinksSource), typeof(object), typeof(PopupMenu));
        public object ItemLinksSource { get => GetValue(ItemLinksSourceProperty); set => SetValue(ItemLinksSourceProperty, value); }
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class PopupBaseEdit
    {
        /// <summary>Raised before the popup opens; Cancel keeps it closed.</summary>
        public event System.EventHandler<OpenPopupEventArgs> PopupOpening;
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class TreeListView
    {
        /// <summary>Shows a check box in front of each node (its IsChecked).</summary>
        public static readonly System.Windows.DependencyProperty ShowCheckboxesProperty = System.Windows.DependencyProperty.Register(nameof(ShowCheckboxes), typeof(bool), typeof(TreeListView));
        public bool ShowCheckboxes { get => (bool)GetValue(ShowCheckboxesProperty); set => SetValue(ShowCheckboxesProperty, value); }
    }
}
