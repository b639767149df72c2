// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.UI.Native), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Mvvm.UI.Native
{
}
