// Stand-in for Prism.Modularity (Prism.Core/Prism.Wpf): module catalogue, directory discovery and module initialization.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Prism.Ioc;

namespace Prism.Modularity
{
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
        void OnInitialized(IContainerProvider containerProvider);
    }

    public enum ModuleState
    {
        NotStarted,
        LoadingTypes,
        ReadyForInitialization,
        Initializing,
        Initialized
    }

    public interface IModuleInfo
    {
        string ModuleName { get; set; }
        string ModuleType { get; set; }
        string Ref { get; set; }
        ModuleState State { get; set; }
    }

    public class ModuleInfo : IModuleInfo
    {
        public string ModuleName { get; set; }
        public string ModuleType { get; set; }
        public string Ref { get; set; }
        public ModuleState State { get; set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<IModuleInfo> Modules { get; }
        void Initialize();
        IModuleCatalog AddModule(IModuleInfo moduleInfo);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<IModuleInfo> _items = new();
        private bool _isLoaded;

        public IEnumerable<IModuleInfo> Modules => _items;

        public IModuleCatalog AddModule(IModuleInfo moduleInfo)
        {
            _items.Add(moduleInfo);
            return this;
        }

        public void Initialize()
        {
            if (!_isLoaded)
            {
                _isLoaded = true;
                InnerLoad();
            }
        }

        protected virtual void InnerLoad()
        {
        }
    }

    /// <summary>Finds the IModule classes in the assemblies (*.dll) of ModulePath.</summary>
    public class DirectoryModuleCatalog : ModuleCatalog
    {
        public string ModulePath { get; set; }

        protected override void InnerLoad()
        {
            if (string.IsNullOrEmpty(ModulePath))
                throw new InvalidOperationException("The ModulePath cannot contain a null value or be empty");
            if (!Directory.Exists(ModulePath))
                throw new InvalidOperationException($"Directory {ModulePath} could not be found.");

            foreach (var file in Directory.GetFiles(ModulePath, "*.dll"))
            {
                Assembly assembly;
                try
                {
                    assembly = Assembly.LoadFrom(file);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = assembly.GetExportedTypes();
                }
                catch (Exception ex) when (ex is ReflectionTypeLoadException or FileNotFoundException or FileLoadException)
                {
                    continue;
                }
                foreach (var type in types.Where(t => typeof(IModule).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
                    AddModule(new ModuleInfo { ModuleName = type.Name, ModuleType = type.AssemblyQualifiedName, Ref = new Uri(Path.GetFullPath(file)).AbsoluteUri });
            }
        }
    }

    /// <summary>Creates each module through the container, then calls RegisterTypes and OnInitialized.</summary>
    public class ModuleManager
    {
        private readonly IModuleCatalog _catalog;
        private readonly IContainerExtension _container;

        public ModuleManager(IModuleCatalog catalog, IContainerExtension container)
        {
            _catalog = catalog;
            _container = container;
        }

        public void Run()
        {
            _catalog.Initialize();
            foreach (var info in _catalog.Modules.Where(m => m.State == ModuleState.NotStarted).ToList())
            {
                info.State = ModuleState.LoadingTypes;
                var type = Type.GetType(info.ModuleType, throwOnError: true);
                info.State = ModuleState.ReadyForInitialization;
                var module = (IModule)_container.Resolve(type);
                info.State = ModuleState.Initializing;
                module.RegisterTypes(_container);
                module.OnInitialized(_container);
                info.State = ModuleState.Initialized;
            }
        }
    }
}
