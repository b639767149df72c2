// Stand-in for DevExpress.Xpf (DevExpress.Xpf.DocumentViewer), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.DocumentViewer
{
    public partial class CommandCheckItems : System.Windows.Input.ICommand
    {
        public System.Collections.ObjectModel.ObservableCollection<object> Items { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
        public object CheckState { get; set; }
        public event System.EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) { }
    }
    public partial class CommandToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public int GroupIndex { get; set; }
    }
}
