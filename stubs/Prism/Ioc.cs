// Stand-in for Prism.Ioc (Prism.Core) and its DryIoc container: a small container of its own that registers
// types, instances and factories and resolves them with constructor injection (unregistered concrete types too).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        IContainerRegistry RegisterSingleton(Type type, Func<object> factory);
        IContainerRegistry RegisterManySingleton(Type type, params Type[] serviceTypes);
        IContainerRegistry Register(Type from, Type to);
        IContainerRegistry Register(Type type, Func<object> factory);
        bool IsRegistered(Type type);
        IContainerRegistry RegisterInstance<TInterface>(TInterface instance) => RegisterInstance(typeof(TInterface), instance);
        IContainerRegistry RegisterSingleton<T>() => RegisterSingleton(typeof(T), typeof(T));
        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom => RegisterSingleton(typeof(TFrom), typeof(TTo));
        IContainerRegistry RegisterSingleton<T>(Func<object> factory) => RegisterSingleton(typeof(T), factory);
        IContainerRegistry RegisterManySingleton<T>(params Type[] serviceTypes) => RegisterManySingleton(typeof(T), serviceTypes);
        IContainerRegistry Register<T>() => Register(typeof(T), typeof(T));
        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom => Register(typeof(TFrom), typeof(TTo));
        IContainerRegistry Register<T>(Func<object> factory) => Register(typeof(T), factory);
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);
        bool IsRegistered(Type type);
        T Resolve<T>() => (T)Resolve(typeof(T));
        bool IsRegistered<T>() => IsRegistered(typeof(T));
    }

    public interface IContainerExtension : IContainerRegistry, IContainerProvider
    {
    }

    public static class ContainerRegistryExtensions
    {
        public static bool IsRegistered<T>(this IContainerRegistry registry) => registry.IsRegistered(typeof(T));
    }

    /// <summary>Holds the application's container (set by PrismApplication).</summary>
    public static class ContainerLocator
    {
        private static Lazy<IContainerExtension> _lazyContainer;
        private static IContainerExtension _current;

        public static IContainerExtension Current => _current ??= _lazyContainer?.Value;
        public static IContainerProvider Container => Current;

        public static void SetContainerExtension(Func<IContainerExtension> factory) => _lazyContainer = new Lazy<IContainerExtension>(factory);

        public static void ResetContainer()
        {
            _current = null;
            _lazyContainer = null;
        }
    }

    /// <summary>The container: the last registration of a type wins; singletons are created once.</summary>
    public class ContainerExtension : IContainerExtension
    {
        private sealed class Registration
        {
            public Func<ContainerExtension, object> Create;
            public bool Singleton;
            public object Instance;
            public bool Created;
            public readonly object Sync = new();
        }

        private readonly Dictionary<Type, Registration> _registrations = new();

        public ContainerExtension()
        {
            RegisterInstance(typeof(IContainerExtension), this);
            RegisterInstance(typeof(IContainerProvider), this);
            RegisterInstance(typeof(IContainerRegistry), this);
        }

        private IContainerRegistry Add(Type type, Registration registration)
        {
            lock (_registrations)
                _registrations[type] = registration;
            return this;
        }

        public IContainerRegistry RegisterInstance(Type type, object instance) => Add(type, new Registration { Singleton = true, Created = true, Instance = instance });
        public IContainerRegistry RegisterSingleton(Type from, Type to) => Add(from, new Registration { Singleton = true, Create = c => c.CreateInstance(to) });
        public IContainerRegistry RegisterSingleton(Type type, Func<object> factory) => Add(type, new Registration { Singleton = true, Create = _ => factory() });
        public IContainerRegistry Register(Type from, Type to) => Add(from, new Registration { Create = c => c.CreateInstance(to) });
        public IContainerRegistry Register(Type type, Func<object> factory) => Add(type, new Registration { Create = _ => factory() });

        public IContainerRegistry RegisterManySingleton(Type type, params Type[] serviceTypes)
        {
            // one instance shared by all the service types
            var shared = new Registration { Singleton = true, Create = c => c.CreateInstance(type) };
            foreach (var serviceType in serviceTypes.Length == 0 ? type.GetInterfaces().Append(type) : serviceTypes)
                Add(serviceType, shared);
            return this;
        }

        public bool IsRegistered(Type type)
        {
            lock (_registrations)
                return _registrations.ContainsKey(type);
        }

        public object Resolve(Type type)
        {
            Registration registration;
            lock (_registrations)
                _registrations.TryGetValue(type, out registration);
            if (registration == null)
            {
                if (type.IsAbstract || type.IsInterface)
                    throw new InvalidOperationException($"Unable to resolve {type.FullName}: it is not registered.");
                return CreateInstance(type);
            }
            if (!registration.Singleton)
                return registration.Create(this);
            lock (registration.Sync)
            {
                if (!registration.Created)
                {
                    registration.Instance = registration.Create(this);
                    registration.Created = true;
                }
                return registration.Instance;
            }
        }

        private object CreateInstance(Type type)
        {
            // the public constructor with the most parameters that can all be resolved
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                if (parameters.All(p => IsRegistered(p.ParameterType) || p.HasDefaultValue || (!p.ParameterType.IsAbstract && !p.ParameterType.IsInterface && !p.ParameterType.IsPrimitive && p.ParameterType != typeof(string))))
                    return ctor.Invoke(parameters.Select(p => !IsRegistered(p.ParameterType) && p.HasDefaultValue ? p.DefaultValue : Resolve(p.ParameterType)).ToArray());
            }
            throw new InvalidOperationException($"Unable to resolve {type.FullName}: no constructor whose parameters can be resolved.");
        }
    }
}
