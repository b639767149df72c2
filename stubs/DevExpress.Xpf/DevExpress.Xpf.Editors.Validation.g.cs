// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Editors.Validation), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Editors.Validation
{
    public partial class BaseValidationError
    {
        public BaseValidationError(object p0) { }
        public BaseValidationError(string p0, object p1, global::DevExpress.XtraEditors.DXErrorProvider.ErrorType p2) { }
        public BaseValidationError() { }
        public global::DevExpress.XtraEditors.DXErrorProvider.ErrorType ErrorType { get; set; }
    }
    public partial interface ISupportDXValidation
    {
    }
}
