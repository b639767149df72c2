// Stand-in for DevExpress.Data (DevExpress.Data.Async.Helpers), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Data.Async.Helpers
{
    public partial class NotLoadedObject
    {
    }
    public partial class ReadonlyThreadSafeProxyForObjectFromAnotherThread
    {
        public static dynamic ExtractOriginalRow(object p0) {  return default; }
    }
}
