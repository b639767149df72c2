// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Map), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Map
{
    public partial class MapItem
    {
        public dynamic Attributes { get; set; }
    }
    public partial class ShapesLoadedEventArgs : System.EventArgs
    {
        public dynamic Shapes { get; set; }
    }
}
