// Stand-in for Prism.DryIoc.PrismApplication (Prism.DryIoc.Wpf): the start order of a Prism WPF application
// (container, module catalogue, registrations, shell, modules, OnInitialized) on the container of Ioc.cs.
using System.Windows;
using Prism.Ioc;
using Prism.Modularity;

namespace Prism.DryIoc
{
    public abstract class PrismApplication : Application
    {
        private IContainerExtension _containerExtension;
        private IModuleCatalog _moduleCatalog;

        public IContainerProvider Container => _containerExtension;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Initialize();
        }

        protected virtual void Initialize()
        {
            ContainerLocator.SetContainerExtension(CreateContainerExtension);
            _containerExtension = ContainerLocator.Current;
            _moduleCatalog = CreateModuleCatalog();
            _containerExtension.RegisterInstance(typeof(IModuleCatalog), _moduleCatalog);
            _containerExtension.RegisterSingleton(typeof(ModuleManager), () => new ModuleManager(_moduleCatalog, _containerExtension));
            RegisterTypes(_containerExtension);

            var shell = CreateShell();
            if (shell != null)
            {
                InitializeShell(shell);
            }
            InitializeModules();
            OnInitialized();
        }

        protected virtual IContainerExtension CreateContainerExtension() => new ContainerExtension();

        protected virtual IModuleCatalog CreateModuleCatalog() => new ModuleCatalog();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract Window CreateShell();

        protected virtual void InitializeShell(Window shell) => MainWindow = shell;

        protected virtual void InitializeModules() => _containerExtension.Resolve<ModuleManager>().Run();

        protected virtual void OnInitialized() => MainWindow?.Show();
    }
}
