// Stand-in for DevExpress WPF (DevExpress.Xpf.Editors, .Grid), not served here. Plain and
// compile-only: the members that Priletra.life's order, organisation and general views set in
// XAML; properties keep the value set and read it back.
namespace DevExpress.Xpf.Editors
{
    public delegate void SpinEventHandler(object sender, SpinEventArgs e);

    public partial class ButtonEdit
    {
        public event SpinEventHandler Spin;
    }
}

namespace DevExpress.Xpf.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }

    public partial class TableView
    {
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public System.Windows.Input.ICommand AddingNewRowCommand { get; set; }
        public System.Windows.Input.ICommand ValidateRowCommand { get; set; }
        public System.Windows.Input.ICommand ValidateRowDeletionCommand { get; set; }
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class TableView
    {
        public event System.EventHandler<CanSelectCellEventArgs> CanSelectCell;
    }
}
