// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Bars.Native), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Bars.Native
{
    public partial class ScopeSearchSettings
    {
        public static object Ancestors { get; set; }
        public static object Descendants { get; set; }
    }
}
