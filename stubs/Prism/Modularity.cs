// Stand-in for Prism.Modularity (Prism.Core/Prism.Wpf): module catalogue, directory discovery and module initialization.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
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
            // Prism's ModuleCatalog validates the catalog after loading and throws on duplicate
            // module names or missing dependencies. Initialize here only loads once and checks
            // nothing.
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

    /// <summary>
    /// Finds the IModule classes in the assemblies (*.dll) of ModulePath from their metadata, without loading
    /// them (as Prism's reflection-only discovery did): a public, non-abstract class that implements IModule
    /// itself or through a base class, followed into the assemblies beside it, the program's and the runtime's.
    /// ModuleManager loads a module's assembly from its Ref when it initializes it.
    /// </summary>
    public class DirectoryModuleCatalog : ModuleCatalog
    {
        public string ModulePath { get; set; }

        protected override void InnerLoad()
        {
            if (string.IsNullOrEmpty(ModulePath))
                throw new InvalidOperationException("The ModulePath cannot contain a null value or be empty");
            if (!Directory.Exists(ModulePath))
                throw new InvalidOperationException($"Directory {ModulePath} could not be found.");

            var readers = new Dictionary<string, MetadataReader>(StringComparer.OrdinalIgnoreCase);
            var files = new List<PEReader>();
            var modulePath = Path.GetFullPath(ModulePath);
            string[] folders = { modulePath, Path.GetDirectoryName(modulePath), AppContext.BaseDirectory, Path.GetDirectoryName(typeof(object).Assembly.Location) };
            // the metadata of an assembly by its simple name (beside the modules, in the program's folders, or
            // where the program loaded it from), or null where none is found
            MetadataReader Open(string name)
            {
                if (readers.TryGetValue(name, out var known))
                    return known;
                var file = folders.Select(f => Path.Combine(f, name + ".dll")).FirstOrDefault(File.Exists)
                    ?? AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && a.GetName().Name == name)?.Location;
                MetadataReader reader = null;
                if (!string.IsNullOrEmpty(file))
                {
                    var pe = new PEReader(File.OpenRead(file));
                    files.Add(pe);
                    try
                    {
                        if (pe.HasMetadata)
                            reader = pe.GetMetadataReader();
                    }
                    catch (BadImageFormatException)
                    {
                        // not an assembly (a native library): no module in it
                    }
                }
                return readers[name] = reader;
            }
            try
            {
                foreach (var file in Directory.GetFiles(ModulePath, "*.dll"))
                {
                    var reader = Open(Path.GetFileNameWithoutExtension(file));
                    if (reader == null || !reader.IsAssembly)
                        continue;
                    var assemblyName = reader.GetAssemblyDefinition().GetAssemblyName().FullName;
                    foreach (var handle in reader.TypeDefinitions)
                    {
                        var type = reader.GetTypeDefinition(handle);
                        var attributes = type.Attributes;
                        if ((attributes & TypeAttributes.VisibilityMask) != TypeAttributes.Public || (attributes & (TypeAttributes.Abstract | TypeAttributes.Interface)) != 0
                            || !IsModule(reader, handle, Open))
                            continue;
                        // The module name is always the class name here. Prism's directory catalog
                        // takes it from a ModuleAttribute when there is one, and also reads module
                        // dependency and on-demand attributes; this stub looks at no attributes.
                        var name = reader.GetString(type.Name);
                        var ns = reader.GetString(type.Namespace);
                        AddModule(new ModuleInfo { ModuleName = name, ModuleType = $"{(ns.Length > 0 ? ns + "." : "")}{name}, {assemblyName}", Ref = new Uri(Path.GetFullPath(file)).AbsoluteUri });
                    }
                }
            }
            finally
            {
                files.ForEach(f => f.Dispose());
            }
        }

        private static bool IsModule(MetadataReader reader, TypeDefinitionHandle handle, Func<string, MetadataReader> open)
        {
            var type = reader.GetTypeDefinition(handle);
            foreach (var implementation in type.GetInterfaceImplementations())
                if (TypeName(reader, reader.GetInterfaceImplementation(implementation).Interface) == "Prism.Modularity.IModule")
                    return true;
            return Resolve(reader, type.BaseType, open) is { } found && IsModule(found.Item1, found.Item2, open);
        }

        /// <summary>The definition a base type names (the generic type of an instantiation), or null.</summary>
        private static (MetadataReader, TypeDefinitionHandle)? Resolve(MetadataReader reader, EntityHandle handle, Func<string, MetadataReader> open)
        {
            if (handle.IsNil)
                return null;
            if (handle.Kind == HandleKind.TypeDefinition)
                return (reader, (TypeDefinitionHandle)handle);
            if (handle.Kind == HandleKind.TypeSpecification)
            {
                var blob = reader.GetBlobReader(reader.GetTypeSpecification((TypeSpecificationHandle)handle).Signature);
                if (blob.ReadSignatureTypeCode() != SignatureTypeCode.GenericTypeInstance)
                    return null;
                blob.ReadSignatureTypeCode();
                return Resolve(reader, blob.ReadTypeHandle(), open);
            }
            if (handle.Kind != HandleKind.TypeReference)
                return null;
            var reference = reader.GetTypeReference((TypeReferenceHandle)handle);
            var target = reference.ResolutionScope.Kind switch
            {
                HandleKind.AssemblyReference => open(reader.GetString(reader.GetAssemblyReference((AssemblyReferenceHandle)reference.ResolutionScope).Name)),
                HandleKind.ModuleDefinition => reader,
                _ => null,
            };
            var fullName = TypeName(reader, handle);
            if (target != null)
                foreach (var definition in target.TypeDefinitions)
                    if (TypeName(target, definition) == fullName)
                        return (target, definition);
            return null;
        }

        private static string TypeName(MetadataReader reader, EntityHandle handle)
        {
            switch (handle.Kind)
            {
                case HandleKind.TypeDefinition:
                    var definition = reader.GetTypeDefinition((TypeDefinitionHandle)handle);
                    return reader.GetString(definition.Namespace) + "." + reader.GetString(definition.Name);
                case HandleKind.TypeReference:
                    var reference = reader.GetTypeReference((TypeReferenceHandle)handle);
                    return reader.GetString(reference.Namespace) + "." + reader.GetString(reference.Name);
                default:
                    return null;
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
            // Every module that has not started is initialized at once, in catalog order. Prism's
            // manager starts only modules marked to load when available, orders them by their
            // dependencies and wraps initialization failures in ModuleInitializeException. Here
            // any exception from loading, resolving or the module's own calls escapes unwrapped
            // and leaves the module in whatever state it had reached.
            foreach (var info in _catalog.Modules.Where(m => m.State == ModuleState.NotStarted).ToList())
            {
                info.State = ModuleState.LoadingTypes;
                // a module found in a folder is loaded from its file (Prism's FileModuleTypeLoader)
                var type = info.Ref == null
                    ? Type.GetType(info.ModuleType, throwOnError: true)
                    : Assembly.LoadFrom(new Uri(info.Ref).LocalPath).GetType(info.ModuleType.Split(',')[0], throwOnError: true);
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
