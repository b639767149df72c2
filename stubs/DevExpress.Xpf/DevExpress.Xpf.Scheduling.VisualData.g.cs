// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Scheduling.VisualData), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Scheduling.VisualData
{
    public partial class GotoDateWindowViewModel
    {
        public global::System.Windows.Input.ICommand GoToDateCommand { get; set; }
    }
    public partial class RemindersWindowViewModel
    {
        public RemindersWindowViewModel(object p0) { }
        public RemindersWindowViewModel() { }
        public string Description { get; set; }
        public dynamic DismissAllCommand { get; set; }
        public dynamic DismissCommand { get; set; }
        public event System.EventHandler<global::System.ComponentModel.PropertyChangedEventArgs> PropertyChanged;
        public void RaisePropertyChanged(string p0) { }
        public dynamic SelectedReminders { get; set; }
        public dynamic SnoozeValue { get; set; }
        public dynamic TriggeredReminders { get; set; }
    }
}
