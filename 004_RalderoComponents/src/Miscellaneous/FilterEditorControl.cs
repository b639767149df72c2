namespace Raldero.Components.Miscellaneous
{
    /// <summary>
    /// The filter editor the group filters use: the DevExpress editor under the components' own name,
    /// so behaviours can attach to it (QueryFields, QueryOperators, ApplyFilter).
    /// </summary>
    public class FilterEditorControl : DevExpress.Xpf.Core.FilteringUI.FilterEditorControl
    {
    }
}
