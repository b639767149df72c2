// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Editors.Internal), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Editors.Internal
{
    public partial class TakePictureControl : System.Windows.Controls.Control
    {
        public void Cancel() { }
    }
    public partial class TakePictureViewModel : DevExpress.Mvvm.ViewModelBase
    {
        public TakePictureViewModel(object p0) { }
        public TakePictureViewModel() { }
        public string CancelCaption { get; set; }
        public string CaptureCaption { get; set; }
        public bool HasCapture { get; set; }
        public object Image { get; set; }
        public string SaveCaption { get; set; }
    }
}
