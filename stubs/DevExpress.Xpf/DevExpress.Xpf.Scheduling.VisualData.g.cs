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
        public global::System.Windows.Input.ICommand DismissAllCommand { get; set; }
        public global::System.Windows.Input.ICommand DismissCommand { get; set; }
        public event System.EventHandler<global::System.ComponentModel.PropertyChangedEventArgs> PropertyChanged;
        public void RaisePropertyChanged(string p0) { }
        public global::System.Collections.IList SelectedReminders { get; set; } = new global::System.Collections.ArrayList();
        public dynamic SnoozeValue { get; set; }
        public global::System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Scheduling.TriggeredReminder> TriggeredReminders { get; set; } = new();
    }
}
