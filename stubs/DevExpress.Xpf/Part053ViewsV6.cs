// Stand-in for DevExpress WPF (DevExpress.Xpf.Editors, .Grid), not served here. Plain and
// compile-only: the members that Priletra.life's order, organisation and general views set in
// XAML; properties keep the value set and read it back.
namespace DevExpress.Xpf.Editors
{
    public delegate void SpinEventHandler(object sender, SpinEventArgs e);

    public partial class ButtonEdit
    {
        /// <summary>
        /// Spin is never raised in this stub, unlike DevExpress, which raises it when a spin button
        /// or key is used.
        /// </summary>
        public event SpinEventHandler Spin;
    }
}

namespace DevExpress.Xpf.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }

    public partial class TableView
    {
        public NewItemRowPosition NewItemRowPosition { get; set; }
        /// <summary>
        /// These commands are only stored in this stub and never run when a row is added, validated
        /// or deleted. CanSelectCell below is also never raised, unlike in the DevExpress grid.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AddingNewRowCommandProperty = System.Windows.DependencyProperty.Register("AddingNewRowCommand", typeof(System.Windows.Input.ICommand), typeof(TableView));
        public System.Windows.Input.ICommand AddingNewRowCommand { get => (System.Windows.Input.ICommand)GetValue(AddingNewRowCommandProperty); set => SetValue(AddingNewRowCommandProperty, value); }
        public static readonly System.Windows.DependencyProperty ValidateRowCommandProperty = System.Windows.DependencyProperty.Register("ValidateRowCommand", typeof(System.Windows.Input.ICommand), typeof(TableView));
        public System.Windows.Input.ICommand ValidateRowCommand { get => (System.Windows.Input.ICommand)GetValue(ValidateRowCommandProperty); set => SetValue(ValidateRowCommandProperty, value); }
        public static readonly System.Windows.DependencyProperty ValidateRowDeletionCommandProperty = System.Windows.DependencyProperty.Register("ValidateRowDeletionCommand", typeof(System.Windows.Input.ICommand), typeof(TableView));
        public System.Windows.Input.ICommand ValidateRowDeletionCommand { get => (System.Windows.Input.ICommand)GetValue(ValidateRowDeletionCommandProperty); set => SetValue(ValidateRowDeletionCommandProperty, value); }
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class TableView
    {
        public event System.EventHandler<CanSelectCellEventArgs> CanSelectCell;
    }
}
