// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Diagram), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Diagram
{
    public partial class DiagramContentItem : System.Windows.Controls.ContentControl
    {
        public object BackgroundId { get; set; }
        public bool CanDelete { get; set; }
        public object Content { get; set; }
        public object ContentTemplate { get; set; }
        public int Height { get; set; }
        public object ThemeStyleId { get; set; }
        public int Width { get; set; }
        protected virtual object CreateContentItemController() { return default; }
    }
    public partial class DiagramDesignerControl : System.Windows.Controls.Control
    {
        public DiagramDesignerControl() { }
    }
    public partial class DiagramShape : System.Windows.Controls.Control
    {
        protected virtual object CreateShapeController() { return default; }
    }
}
