// Stand-in for DevExpress WPF Scheduling's recurrence window view model (DevExpress.Xpf.Scheduling),
// not served here. Plain and compile-only: the members Priletra.life's RecurrenceEditViewModel uses;
// properties keep the value set, the series is the appointment's RecurrenceInfo.
namespace DevExpress.Xpf.Scheduling
{
    public partial class AppointmentItem
    {
        public bool HasExceptions { get; set; }
        public void DeleteExceptions() { HasExceptions = false; }
    }

    public class RecurrenceWindowViewModel : global::DevExpress.Mvvm.ViewModelBase
    {
        public RecurrenceWindowViewModel(AppointmentWindowViewModel appointmentWindowViewModel)
            : this(appointmentWindowViewModel, (global::DevExpress.XtraScheduler.RecurrenceType[])global::System.Enum.GetValues(typeof(global::DevExpress.XtraScheduler.RecurrenceType)))
        {
        }

        public RecurrenceWindowViewModel(AppointmentWindowViewModel appointmentWindowViewModel, global::DevExpress.XtraScheduler.RecurrenceType[] availableRecurrenceTypes)
        {
            AvailableRecurrenceTypes = availableRecurrenceTypes;
            Pattern = new AppointmentItem();
        }

        public global::System.Collections.Generic.IEnumerable<global::DevExpress.XtraScheduler.RecurrenceType> AvailableRecurrenceTypes { get; }
        public global::DevExpress.XtraScheduler.IRecurrenceInfo RecurrenceInfo { get; set; } = new global::DevExpress.XtraScheduler.RecurrenceInfo();
        public AppointmentItem Pattern { get; set; }
        public global::System.DateTime Start { get; set; }
        public global::System.DateTime End { get; set; }
        public global::System.TimeSpan Duration { get; set; }
        public global::System.Windows.Input.ICommand SaveCommand { get; set; }
        public global::System.Windows.Input.ICommand DeleteCommand { get; set; }
    }
}

namespace DevExpress.Xpf.Scheduling
{
    public partial class AppointmentItem
    {
        public string Subject { get; set; }
        public global::DevExpress.XtraScheduler.IRecurrenceInfo RecurrenceInfo { get; set; }
    }

    // The scheduler's view kinds, as SchedulerPage names them in its view menu.
    public class AgendaView { }
    public class DayView : DayViewBase { }
    public class WeekView : DayViewBase { }
    public class MonthView { }
    public class TimelineView { }

    /// <summary>A resource or item as the scheduler wraps it: its id.</summary>
    public class SourceObjectContainer
    {
        public object Id { get; set; }
    }
}
