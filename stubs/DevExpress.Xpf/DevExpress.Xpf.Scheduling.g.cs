// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Scheduling), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Scheduling
{
    public partial class Appointment
    {
    }
    public partial class AppointmentItem
    {
        public AppointmentItem() { }
        public bool AllDay { get; set; }
        public dynamic CreateNewReminder() {  return default; }
        public global::System.DateTime End { get; set; }
        public bool IsRecurring { get; set; }
        public int LabelId { get; set; }
        public string Location { get; set; }
        public bool LongerThanADay { get; set; }
        public int ResourceId { get; set; }
        public object SourceObject { get; set; }
        public dynamic Start { get; set; }
        public int StatusId { get; set; }
        public string TimeZoneId { get; set; }
        public global::DevExpress.XtraScheduler.AppointmentType Type { get; set; }
    }
    public partial class AppointmentLabelItem
    {
        public object Id { get; set; }
        public object SourceObject { get; set; }
    }
    public partial class AppointmentWindowViewModel
    {
        public AppointmentWindowViewModel(object p0, object p1) { }
        public AppointmentWindowViewModel() { }
        public bool AllDay { get; set; }
        public dynamic Appointment { get; set; }
        public void ClearPropertiesChanged() { }
        public dynamic CustomFields { get; set; }
        public dynamic EditAppointment { get; set; }
        public bool IsNewAppointment { get; set; }
        public global::DevExpress.Xpf.Scheduling.AppointmentLabelItem Label { get; set; }
        public void RaisePropertyChanged(global::System.Func<object> p0) { }
        public dynamic Resource { get; set; }
        public dynamic SaveAndCloseAppointmentCommand { get; set; }
        public void SaveAppointment() { }
        public dynamic TimeInterval { get; set; }
    }
    public partial class DayViewBase
    {
        public global::System.TimeSpan TopRowTime { get; set; }
    }
    public partial class ListView
    {
    }
    public partial class SchedulerControl : System.Windows.Controls.Control
    {
        public SchedulerControl() { }
        public global::DevExpress.Xpf.Scheduling.DayViewBase ActiveView { get; set; }
        public global::DevExpress.Xpf.Scheduling.ViewType ActiveViewType { get; set; }
        public bool AllowReminders { get; set; }
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.AppointmentAddedEventArgs> AppointmentAdded;
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.AppointmentAddingEventArgs> AppointmentAdding;
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.AppointmentEditedEventArgs> AppointmentEdited;
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.AppointmentEditingEventArgs> AppointmentEditing;
        public global::System.Collections.Generic.IReadOnlyList<global::DevExpress.Xpf.Scheduling.AppointmentItem> AppointmentItems { get; set; } = [];
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.AppointmentRemovedEventArgs> AppointmentRemoved;
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.AppointmentRemovingEventArgs> AppointmentRemoving;
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.AppointmentRestoredEventArgs> AppointmentRestored;
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.AppointmentRestoringEventArgs> AppointmentRestoring;
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.AppointmentWindowShowingEventArgs> AppointmentWindowShowing;
        public dynamic Commands { get; set; }
        public dynamic CreateAppointmentItem() {  return default; }
        public global::DevExpress.Xpf.Scheduling.AppointmentItem GetAppointmentItemBySourceObject(object p0) {  return default; }
        public global::System.Collections.Generic.IReadOnlyList<global::DevExpress.Xpf.Scheduling.AppointmentItem> GetAppointments(global::DevExpress.Mvvm.DateTimeRange p0, bool p1) { return []; }
        public global::System.Collections.Generic.IReadOnlyList<global::DevExpress.Xpf.Scheduling.AppointmentItem> GetOccurrencesAndExceptions(object p0, global::DevExpress.Mvvm.DateTimeRange p1) { return []; }
        public dynamic GetPattern(global::DevExpress.Xpf.Scheduling.AppointmentItem p0) {  return default; }
        public global::DevExpress.XtraScheduler.SchedulerGroupType GroupType { get; set; }
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.AppointmentItemEventArgs> InitNewAppointment;
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.RecurrenceWindowShowingEventArgs> RecurrenceWindowShowing;
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.RemindersWindowShowingEventArgs> RemindersWindowShowing;
        public global::System.Collections.Generic.IReadOnlyList<global::DevExpress.Xpf.Scheduling.ResourceItem> ResourceItems { get; set; } = [];
        public dynamic SelectedAppointments { get; set; }
        public dynamic SelectedResource { get; set; }
        public void ShowAppointmentWindow(object p0) { }
        public void SnoozeReminder(object p0, dynamic p1) { }
        public global::System.DateTime Start { get; set; }
        public global::System.TimeZoneInfo TimeZone { get; set; }
        public event System.EventHandler<global::DevExpress.Xpf.Scheduling.VisibleIntervalsChangedEventArgs> VisibleIntervalsChanged;
        public dynamic VisibleResources { get; set; }
    }
    public partial class TriggeredReminder
    {
        public object AlertTime { get; set; }
        public global::DevExpress.Xpf.Scheduling.AppointmentItem Appointment { get; set; }
        public object Reminder { get; set; }
    }
    public partial class ViewType
    {
        public static global::DevExpress.Xpf.Scheduling.ViewType Agenda { get; set; }
        public static global::DevExpress.Xpf.Scheduling.ViewType Day { get; set; }
    }
}
