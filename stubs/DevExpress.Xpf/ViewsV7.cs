// Stand-in for DevExpress WPF, not served here. Plain and compile-only: the members the views of list V7
// (053 contracts, processes, contacts, master data, security, library, views) set in XAML.
#pragma warning disable CS0067
namespace DevExpress.Xpf.Grid
{
    public partial class DataControlBase
    {
        /// <summary>The columns made from a list (columns themselves, or descriptions a template turns into columns).</summary>
        public object ColumnsSource { get => GetValue(ColumnsSourceProperty); set => SetValue(ColumnsSourceProperty, value); }
    }

    public partial class GridControl
    {
        /// <summary>Asked for the value of each unbound column's cell (UnboundColumnDataArgs of the row and field).</summary>
        public static readonly System.Windows.DependencyProperty CustomUnboundColumnDataCommandProperty = System.Windows.DependencyProperty.Register(nameof(CustomUnboundColumnDataCommand), typeof(System.Windows.Input.ICommand), typeof(GridControl));
        public System.Windows.Input.ICommand CustomUnboundColumnDataCommand { get => (System.Windows.Input.ICommand)GetValue(CustomUnboundColumnDataCommandProperty); set => SetValue(CustomUnboundColumnDataCommandProperty, value); }
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class ListBoxEdit
    {
        /// <summary>The property of an item that EditValue holds (the item itself when empty).</summary>
        public string ValueMember { get; set; }
    }
}

namespace DevExpress.Xpf.Bars
{
    public partial class BarSubItem
    {
        /// <summary>Raised when the sub-item opens its menu.</summary>
        public event System.EventHandler Popup;
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class ColumnBase
    {
        /// <summary>Chooses a cell's template per row.</summary>
        public System.Windows.Controls.DataTemplateSelector CellTemplateSelector { get; set; }
    }
}
