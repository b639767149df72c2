// Stand-in for DevExpress.Data (DevExpress.Spreadsheet.Drawings), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Spreadsheet.Drawings
{
    public partial class GradientStopInfo
    {
        public GradientStopInfo() { }
        public System.Drawing.Color Color { get; set; }
        public double Position { get; set; }
    }
    public partial class ShapeFill
    {
        public ShapeFillType FillType { get; set; }
        public ShapeGradientFill GradientFill { get; set; }
        public ShapePatternFill PatternFill { get; set; }
        public void SetGradientFill(ShapeGradientType p0, global::DevExpress.Spreadsheet.Drawings.GradientStopInfo[] p1) { }
        public void SetPatternFill(global::System.Drawing.Color p0, global::System.Drawing.Color p1, ShapeFillPatternType p2) { }
        public void SetSolidFill(global::System.Drawing.Color p0) { }
        public ShapeSolidFill SolidFill { get; set; }
    }
    public partial class ShapeSolidFill
    {
        public global::System.Drawing.Color Color { get; set; }
    }
    public partial class ShapeGradientFill
    {
        public global::DevExpress.Spreadsheet.GradientStopCollection Stops { get; } = new global::DevExpress.Spreadsheet.GradientStopCollection();
        public ShapeGradientType GradientType { get; set; }
    }
    public enum ShapeGradientType { Linear, Circle, Rectangle, Shape }
    public partial class ShapePatternFill
    {
        public global::System.Drawing.Color ForegroundColor { get; set; }
        public global::System.Drawing.Color BackgroundColor { get; set; }
        public ShapeFillPatternType PatternType { get; set; }
    }
    public enum ShapeFillPatternType { None, Percent5, Percent10, Horizontal, Vertical, Cross }
    public enum ShapeFillType { Gradient, Pattern, Solid }
    public partial class ShapeOutline
    {
        public global::DevExpress.Spreadsheet.Drawings.ShapeFillType FillType { get; set; }
        public ShapeSolidFill SolidFill { get; set; }
    }
}
