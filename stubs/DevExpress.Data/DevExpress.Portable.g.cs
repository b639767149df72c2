// Stand-in for DevExpress.Data (DevExpress.Portable), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Portable
{
    public partial class PortablePadding
    {
        public PortablePadding(int p0, int p1, int p2, int p3) { }
        public PortablePadding() { }
        public object Bottom { get; set; }
        public object Left { get; set; }
        public object Right { get; set; }
        public object Top { get; set; }
    }
}
