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
