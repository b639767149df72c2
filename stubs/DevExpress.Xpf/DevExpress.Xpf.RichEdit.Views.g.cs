// Stand-in for DevExpress.Xpf (DevExpress.Xpf.RichEdit.Views), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.RichEdit.Views
{
    public partial class XpfPrintLayoutView
    {
    }
    public partial class XpfSimpleView
    {
        public global::DevExpress.Portable.PortablePadding Padding { get; set; }
    }
}
