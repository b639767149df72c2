// Stand-in for DevExpress.Mvvm.ModuleInjection, not served here: module contracts and the default
// module manager, with the members the parts use.
namespace DevExpress.Mvvm.ModuleInjection
{
    public partial interface IModule
    {
        string Key { get; }
        Func<object> ViewModelFactory { get; }
        string ViewModelName { get; }
        string ViewName { get; }
        Type ViewType { get; }
    }

    public partial interface IModuleManager
    {
    }

    public partial class ModuleManager : IModuleManager
    {
        static IModuleManager defaultManager;
        public static IModuleManager DefaultManager
        {
            get => defaultManager ??= new ModuleManager();
            set => defaultManager = value;
        }
    }
}
