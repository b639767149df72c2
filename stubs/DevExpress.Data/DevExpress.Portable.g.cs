// Stand-in for DevExpress.Data (DevExpress.Portable), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Portable
{
    public partial class PortablePadding
    {
        public PortablePadding(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public PortablePadding() { }
        public int Bottom { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
    }
}
