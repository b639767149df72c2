// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.DataAnnotations), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Mvvm.DataAnnotations
{
    public partial class NewItemInstanceInitializerAttribute : System.Attribute
    {
        public NewItemInstanceInitializerAttribute(global::System.Type p0, string p1 = null) { Type = p0; Name = p1; }
        public global::System.Type Type { get; }
        public string Name { get; }
        public virtual object CreateInstance() { return default; }
    }
}
