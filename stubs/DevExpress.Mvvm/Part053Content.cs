// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.Xpf), not served here. Plain and compile-only: the
// members that Priletra.life's Content view models use; properties keep the value set.
namespace DevExpress.Mvvm.Xpf
{
    public class GroupDisplayTextArgs
    {
        public string FieldName { get; set; }
        public object Value { get; set; }
        public string DisplayText { get; set; }
    }
}
