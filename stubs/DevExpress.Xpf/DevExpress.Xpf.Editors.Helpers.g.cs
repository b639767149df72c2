// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Editors.Helpers), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Editors.Helpers
{
    /// <summary>The OK and Cancel buttons of an editor's popup footer: one pair per editor, kept while the editor lives.</summary>
    public static class PopupBaseEditHelper
    {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<PopupBaseEdit, System.Windows.Controls.Button> ok = new(), cancel = new();
        public static System.Windows.Controls.Button GetOkButton(PopupBaseEdit edit) => ok.GetValue(edit, _ => new System.Windows.Controls.Button());
        public static System.Windows.Controls.Button GetCancelButton(PopupBaseEdit edit) => cancel.GetValue(edit, _ => new System.Windows.Controls.Button());
    }
}
