// Stand-in for DevExpress.Data (DevExpress.XtraScheduler.Native), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraScheduler.Native
{
    public partial class TimeZoneEngineBase
    {
        public static dynamic ConvertTime(global::System.DateTime p0, global::System.TimeZoneInfo p1, object p2) {  return default; }
    }
}
