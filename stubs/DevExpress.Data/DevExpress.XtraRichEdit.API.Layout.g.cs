// Stand-in for DevExpress.Data (DevExpress.XtraRichEdit.API.Layout), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraRichEdit.API.Layout
{
    public partial class PlainTextBox
    {
        public object Parent { get; set; }
        public dynamic Range { get; set; }
        public string Text { get; set; }
    }
}
