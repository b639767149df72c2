// Stand-in for DevExpress WPF (grid, editors, bars, docking), not served here. Plain and compile-only:
// the members 053's page XAML sets (grid columns made from the items, a combo box's value member,
// a bar sub-item's child items, a layout panel's width).
namespace DevExpress.Xpf.Grid
{
    public enum AutoGenerateColumnsMode { None, AddNew, KeepOld, RemoveOld }

    public partial class GridControl
    {
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }
        public MultiSelectMode SelectionMode { get; set; }
        public event System.EventHandler<ItemsSourceChangedEventArgs> ItemsSourceChanged;
    }

    public class ItemsSourceChangedEventArgs : System.EventArgs
    {
        public object OldItemsSource { get; set; }
        public object NewItemsSource { get; set; }
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class ComboBoxEdit
    {
        public string ValueMember { get; set; }
    }
}

namespace DevExpress.Xpf.Bars
{
    [System.Windows.Markup.ContentProperty("Items")]
    public partial class BarSubItem
    {
    }
}

namespace DevExpress.Xpf.Docking
{
    public abstract partial class BaseLayoutItem
    {
        public System.Windows.GridLength ItemWidth
        {
            get => (System.Windows.GridLength)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }
        public bool ShowCaption { get; set; } = true;
    }
}

namespace DevExpress.Xpf.Editors.DateNavigator
{
    public partial class DateNavigator
    {
        /// <summary>How the navigator looks and which control it steers.</summary>
        public DateNavigatorStyleSettings StyleSettings { get; set; }
    }
}

namespace DevExpress.Xpf.Scheduling
{
    /// <summary>A date navigator that shows and sets the dates of a scheduler.</summary>
    public partial class SchedulerDateNavigatorStyleSettings : global::DevExpress.Xpf.Editors.DateNavigator.DateNavigatorStyleSettings
    {
        public SchedulerControl Scheduler { get; set; }
    }
}
