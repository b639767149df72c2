// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm), not served here. Plain, compile-only: what
// Priletra.life's Configurator needs; a property may carry several new-item initializers.
namespace DevExpress.Mvvm.DataAnnotations
{
    [global::System.AttributeUsage(global::System.AttributeTargets.Property | global::System.AttributeTargets.Class, AllowMultiple = true)]
    public partial class NewItemInstanceInitializerAttribute
    {
    }
}
