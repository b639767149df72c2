// Stand-in for DevExpress.Data (DevExpress.Export.Xl), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Export.Xl
{
    public partial class XlCellAlignment
    {
        public XlCellAlignment() { }
    }
    public partial class XlConditionalFormatting
    {
    }
    public enum XlHorizontalAlignment { Center, General, Justify, Left, Right }
    public enum XlVerticalAlignment { Top, Center, Bottom, Justify, Distributed }
    public enum XlPageUnits { Inches, Centimeters }
    public partial class XlPageMargins
    {
        public double Bottom { get; set; }
        public double Footer { get; set; }
        public double Header { get; set; }
        public double Left { get; set; }
        public XlPageUnits PageUnits { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
    }
    public partial class XlPrintOptions
    {
        public XlPrintOptions() { }
        public bool HorizontalCentered { get; set; }
        public bool VerticalCentered { get; set; }
    }
}
