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
