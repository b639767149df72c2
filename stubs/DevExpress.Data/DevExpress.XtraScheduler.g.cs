// Stand-in for DevExpress.Data (DevExpress.XtraScheduler), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraScheduler
{
    public partial class AppointmentType
    {
        public static dynamic ChangedOccurrence { get; set; }
        public static dynamic DeletedOccurrence { get; set; }
        public static dynamic Normal { get; set; }
        public static object Occurrence { get; set; }
        public static object Pattern { get; set; }
    }
    public partial class Compatibility
    {
        public static dynamic StaticAppointmentFactory { get; set; }
    }
    public partial class OccurrenceCalculator
    {
        public static dynamic CreateInstance(object p0) {  return default; }
    }
    public enum RecurrenceType { Daily, Monthly, Weekly, Yearly }
    public partial class SchedulerGroupType
    {
    }
    public partial class TimeInterval
    {
        public TimeInterval(global::System.DateTime p0, global::System.DateTime p1) { }
        public TimeInterval() { }
        public static global::DevExpress.XtraScheduler.TimeInterval Empty { get; set; }
        public global::System.DateTime End { get; set; }
        public global::System.DateTime Start { get; set; }
    }
    public enum WeekDays { EveryDay, Friday, Monday, Saturday, Sunday, Thursday, Tuesday, Wednesday, WeekendDays, WorkDays }
}
