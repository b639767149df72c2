// Stand-in for DevExpress WPF editors' EditValueChanging arguments (DevExpress.Xpf.Editors), not
// served here. Compile-only: the members Priletra.life's participant filter reads and sets.
namespace DevExpress.Xpf.Editors
{
    public partial class EditValueChangingEventArgs : System.Windows.RoutedEventArgs
    {
        public object OldValue { get; set; }
        public object NewValue { get; set; }
        /// <summary>Set by a handler to keep the old value.</summary>
        public bool IsCancel { get; set; }
    }
}
