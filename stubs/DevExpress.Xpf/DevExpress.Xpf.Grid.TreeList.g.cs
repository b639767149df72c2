// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Grid.TreeList), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Grid.TreeList
{
    public partial class TreeListDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
    public partial class TreeListNodeEventArgs : System.EventArgs
    {
        public dynamic Node { get; set; }
    }
    public partial class TreeListRowData : RowData
    {
        public dynamic Indents { get; set; }
    }
}
