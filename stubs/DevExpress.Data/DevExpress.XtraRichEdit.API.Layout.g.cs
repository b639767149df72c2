// Stand-in for DevExpress.Data (DevExpress.XtraRichEdit.API.Layout), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraRichEdit.API.Layout
{
    // a row of the document's layout and the boxes (text pieces) it is made of
    public abstract partial class Box
    {
    }
    public partial class LayoutRow
    {
        public global::System.Collections.Generic.List<Box> Boxes { get; } = new();
    }
    public partial class PlainTextBox : Box
    {
        public object Parent { get; set; }
        public dynamic Range { get; set; }
        public string Text { get; set; }
    }
}
