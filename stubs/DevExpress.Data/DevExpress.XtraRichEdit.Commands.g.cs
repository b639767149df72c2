// Stand-in for DevExpress.Data (DevExpress.XtraRichEdit.Commands), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraRichEdit.Commands
{
    public partial class CopySelectionCommand : RichEditCommand
    {
        public CopySelectionCommand(global::DevExpress.XtraRichEdit.IRichEditControl p0) { }
        public CopySelectionCommand() { }
        public dynamic Control { get; set; }
        protected virtual void ExecuteCore() { }
    }
    public partial class RichEditCommand
    {
    }
    public enum RichEditCommandId { CopySelection }
}
