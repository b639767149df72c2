// Stand-in for DevExpress WPF (DevExpress.Xpf), not served here. Plain, compile-only: what
// Priletra.life's Configurator needs.
namespace DevExpress.Xpf.Editors.Validation
{
    public enum InvalidValueBehavior
    {
        WaitForValidValue,
        AllowLeaveEditor
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class CheckedComboBoxStyleSettings : BaseEditStyleSettings
    {
        public bool ShowSelectAllItem { get; set; }
    }

    /// <summary>A combo box whose value is a list of tokens typed in or chosen.</summary>
    public partial class TokenComboBoxStyleSettings : BaseEditStyleSettings
    {
    }

    public partial class BaseEdit
    {
        /// <summary>The look of the editor (e.g. a combo box with check boxes); the editor keeps it.</summary>
        public BaseEditStyleSettings StyleSettings { get; set; }
    }
}

namespace DevExpress.Xpf.Grid
{
    /// <summary>The editor a grid column gets for a value type: check box, date, or text.</summary>
    public static class GridColumnTypeHelper
    {
        public static global::DevExpress.Xpf.Editors.Settings.BaseEditSettings CreateEditSettings(System.Type type)
            => (System.Nullable.GetUnderlyingType(type) ?? type) switch
            {
                var t when t == typeof(bool) => new global::DevExpress.Xpf.Editors.Settings.CheckEditSettings(),
                var t when t == typeof(System.DateTime) => new global::DevExpress.Xpf.Editors.Settings.DateEditSettings(),
                _ => new global::DevExpress.Xpf.Editors.Settings.TextEditSettings(),
            };
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class TreeListControl
    {
        public static readonly System.Windows.DependencyProperty ItemsSourceProperty = System.Windows.DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(TreeListControl));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public static readonly System.Windows.DependencyProperty CurrentItemProperty = System.Windows.DependencyProperty.Register(nameof(CurrentItem), typeof(object), typeof(TreeListControl));
        public object CurrentItem { get => GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
        public TreeListView View { get; set; }
    }
    public partial class TreeListView
    {
        public static readonly System.Windows.DependencyProperty SearchControlProperty = System.Windows.DependencyProperty.Register(nameof(SearchControl), typeof(object), typeof(TreeListView));
        public object SearchControl { get => GetValue(SearchControlProperty); set => SetValue(SearchControlProperty, value); }
        public event System.EventHandler<RowDoubleClickEventArgs> RowDoubleClick;
        public event System.EventHandler<TreeList.TreeListNodeEventArgs> NodeExpanded;
    }
}
