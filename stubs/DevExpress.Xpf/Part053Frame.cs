// Stand-in for DevExpress WPF editors' EditValueChanging event and arguments and CustomDisplayText event (DevExpress.Xpf.Editors), not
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

namespace DevExpress.Xpf.Editors
{
    // The editor's text hook that Priletra.life's select edits attach: a handler sets DisplayText
    // (and Handled) for the edit value.
    public partial class BaseEdit
    {
        public event System.EventHandler<CustomDisplayTextEventArgs> CustomDisplayText;
        // Raised before the edit value changes; a handler may set IsCancel (the participant filter's period).
        public event System.EventHandler<EditValueChangingEventArgs> EditValueChanging;
    }
}
