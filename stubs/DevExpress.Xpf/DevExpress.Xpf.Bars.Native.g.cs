// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Bars.Native), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Bars.Native
{
    [System.Flags]
    public enum ScopeSearchSettings
    {
        Local = 1,
        Ancestors = 2,
        Descendants = 4,
    }
}
