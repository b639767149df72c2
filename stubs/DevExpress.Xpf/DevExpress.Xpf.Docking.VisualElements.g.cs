// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Docking.VisualElements), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Docking.VisualElements
{
    public partial class DockPane : System.Windows.Controls.Control
    {
        public static void SetHitTestType(object p0, object p1) { }
    }
}
