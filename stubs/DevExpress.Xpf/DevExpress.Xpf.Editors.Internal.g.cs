// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Editors.Internal), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Editors.Internal
{
    public partial class TakePictureControl : System.Windows.Controls.Control
    {
        public void Cancel() { }
        public object GetValue(object p0) {  return default; }
        public object SetValue(object p0, object p1) {  return default; }
    }
    public partial class TakePictureViewModel
    {
        public TakePictureViewModel(object p0) { }
        public TakePictureViewModel() { }
        public string CancelCaption { get; set; }
        public string CaptureCaption { get; set; }
        public object GetValue<TM>() {  return default; }
        public bool HasCapture { get; set; }
        public object Image { get; set; }
        public string SaveCaption { get; set; }
        public object SetValue(object p0) {  return default; }
    }
}
