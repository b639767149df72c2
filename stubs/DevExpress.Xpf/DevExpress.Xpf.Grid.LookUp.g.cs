// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Grid.LookUp), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Grid.LookUp
{
    public partial class LookUpEdit : DevExpress.Xpf.Editors.PopupBaseEdit
    {
    }
}

namespace DevExpress.Xpf.Grid.LookUp
{
    public partial class LookUpEdit
    {
        public global::DevExpress.Xpf.Grid.GridControl GetGridControl() { return default; }
    }
}
