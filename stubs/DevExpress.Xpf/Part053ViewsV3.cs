// Stand-in for DevExpress WPF (tab control, list box editor), not served here. Plain and compile-only:
// the members 053's views set (a tab's header template and the event raised before a tab closes, a list
// box editor's items and value member, a grid's columns made from a list through a column template).
namespace DevExpress.Xpf.Core
{
    public partial class DXTabControl
    {
        public static readonly System.Windows.DependencyProperty ItemHeaderTemplateProperty = System.Windows.DependencyProperty.Register(nameof(ItemHeaderTemplate), typeof(System.Windows.DataTemplate), typeof(DXTabControl));
        public System.Windows.DataTemplate ItemHeaderTemplate { get => (System.Windows.DataTemplate)GetValue(ItemHeaderTemplateProperty); set => SetValue(ItemHeaderTemplateProperty, value); }
        /// <summary>Raised before a tab is hidden (closed); Cancel keeps it.</summary>
        public event System.EventHandler<TabControlTabHidingEventArgs> TabHiding;
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class ListBoxEdit
    {
        public static readonly System.Windows.DependencyProperty ItemsSourceProperty = System.Windows.DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(ListBoxEdit));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string ValueMember { get; set; }
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class DataControlBase
    {
        public object ColumnsSource { get => GetValue(ColumnsSourceProperty); set => SetValue(ColumnsSourceProperty, value); }
        public static readonly System.Windows.DependencyProperty ColumnGeneratorTemplateProperty = System.Windows.DependencyProperty.Register(nameof(ColumnGeneratorTemplate), typeof(System.Windows.DataTemplate), typeof(DataControlBase));
        public System.Windows.DataTemplate ColumnGeneratorTemplate { get => (System.Windows.DataTemplate)GetValue(ColumnGeneratorTemplateProperty); set => SetValue(ColumnGeneratorTemplateProperty, value); }
    }
}
