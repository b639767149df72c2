// Stand-in for DevExpress WPF, not served here. Plain and compile-only: the members the views of list V7
// (053 contracts, processes, contacts, master data, security, library, views) set in XAML.
#pragma warning disable CS0067
namespace DevExpress.Xpf.Grid
{
    public partial class GridControl
    {
        /// <summary>Asked for the value of each unbound column's cell (UnboundColumnDataArgs of the row and field).</summary>
        public static readonly System.Windows.DependencyProperty CustomUnboundColumnDataCommandProperty = System.Windows.DependencyProperty.Register(nameof(CustomUnboundColumnDataCommand), typeof(System.Windows.Input.ICommand), typeof(GridControl));
        public System.Windows.Input.ICommand CustomUnboundColumnDataCommand { get => (System.Windows.Input.ICommand)GetValue(CustomUnboundColumnDataCommandProperty); set => SetValue(CustomUnboundColumnDataCommandProperty, value); }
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
