// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.UI.Native), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Mvvm.UI.Native
{
    public partial class DependencyPropertyRegistrator<T>
    {
        public object Register(string p0, out object p1, object p2, object p3) { p1 = default; return default; }
        public object Register(string p0, out object p1, bool p2, global::System.Action<dynamic> p3) { p1 = default; return default; }
    }
}
