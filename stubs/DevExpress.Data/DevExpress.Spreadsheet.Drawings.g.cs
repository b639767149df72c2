// Stand-in for DevExpress.Data (DevExpress.Spreadsheet.Drawings), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Spreadsheet.Drawings
{
    public partial class GradientStopCollection
    {
    }
    public partial class GradientStopInfo
    {
        public GradientStopInfo() { }
        public System.Drawing.Color Color { get; set; }
        public object Position { get; set; }
    }
    public partial class ShapeFill
    {
        public object FillType { get; set; }
        public dynamic GradientFill { get; set; }
        public dynamic PatternFill { get; set; }
        public void SetGradientFill(object p0, global::DevExpress.Spreadsheet.Drawings.GradientStopInfo[] p1) { }
        public void SetPatternFill(global::System.Drawing.Color p0, global::System.Drawing.Color p1, object p2) { }
        public void SetSolidFill(global::System.Drawing.Color p0) { }
        public dynamic SolidFill { get; set; }
    }
    public enum ShapeFillType { Gradient, Pattern, Solid }
    public partial class ShapeOutline
    {
        public global::DevExpress.Spreadsheet.Drawings.ShapeFillType FillType { get; set; }
        public dynamic SolidFill { get; set; }
    }
}
