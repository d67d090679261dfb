// Stands in for DryIoc's Container, Rules, Reuse and the registrator/resolver API: a small working
// container with constructor injection, singleton/scoped/transient reuse, open generics and disposal.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DryIoc
{
    /// <summary>
    /// How long a resolved service lives.
    /// </summary>
    public interface IReuse
    {
        int Lifespan { get; }

        string Name { get; }
    }

    public static class Reuse
    {
        public static readonly IReuse Transient = new ReuseKind("Transient", 0);
        public static readonly IReuse Scoped = new ReuseKind("Scoped", 100);
        public static readonly IReuse Singleton = new ReuseKind("Singleton", 1000);

        private sealed class ReuseKind : IReuse
        {
            public ReuseKind(string name, int lifespan)
            {
                Name = name;
                Lifespan = lifespan;
            }

            public int Lifespan { get; }

            public string Name { get; }

            public override string ToString() => Name;
        }
    }

    /// <summary>
    /// Container rules; immutable, each With* returns a changed copy.
    /// </summary>
    public sealed class Rules
    {
        public static readonly Rules Default = new Rules();

        public bool TrackingDisposableTransients { get; private set; }

        public Rules WithTrackingDisposableTransients()
        {
            return new Rules { TrackingDisposableTransients = true };
        }
    }

    public enum IfUnresolved
    {
        Throw,
        ReturnDefault,
        ReturnDefaultIfNotRegistered
    }

    public enum IfAlreadyRegistered
    {
        AppendNotKeyed,
        Throw,
        Keep,
        Replace
    }

    public class ContainerException : InvalidOperationException
    {
        public ContainerException(string message) : base(message)
        {
        }

        public ContainerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public interface IResolver
    {
        object Resolve(Type serviceType, IfUnresolved ifUnresolved = IfUnresolved.Throw);

        IEnumerable<object> ResolveMany(Type serviceType);
    }

    public interface IRegistrator
    {
        void Register(Type serviceType, Type implementationType, IReuse reuse = null, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed);

        void RegisterDelegate(Type serviceType, Func<IResolverContext, object> factoryDelegate, IReuse reuse = null, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed);

        void RegisterInstance(Type serviceType, object instance, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed);

        bool IsRegistered(Type serviceType);

        void Unregister(Type serviceType);
    }

    public interface IResolverContext : IResolver, IDisposable
    {
        /// <summary>
        /// Opens a scope: Scoped services resolved through the returned context live until it is
        /// disposed.
        /// </summary>
        IResolverContext OpenScope();

        /// <summary>
        /// Constructs an unregistered concrete type, injecting its constructor parameters.
        /// </summary>
        object New(Type concreteType);

        bool IsDisposed { get; }
    }

    public interface IContainer : IRegistrator, IResolverContext
    {
        Rules Rules { get; }
    }

    public sealed class Container : IContainer
    {
        private sealed class Registration
        {
            public Type ServiceType;
            public Type ImplementationType;
            public Func<IResolverContext, object> FactoryDelegate;
            public object Instance;
            public bool HasInstance;
            public IReuse Reuse;
        }

        /// <summary>
        /// Registrations and singletons, shared by the root container and every scope opened from
        /// it.
        /// </summary>
        private sealed class Registry
        {
            public readonly object Lock = new object();
            public readonly Dictionary<Type, List<Registration>> Registrations = new Dictionary<Type, List<Registration>>();
            public readonly Dictionary<(Registration, Type), Lazy<object>> Singletons = new Dictionary<(Registration, Type), Lazy<object>>();
            public readonly List<object> Disposables = new List<object>();
        }

        private sealed class Scope
        {
            public readonly Dictionary<(Registration, Type), Lazy<object>> Items = new Dictionary<(Registration, Type), Lazy<object>>();
            public readonly List<object> Disposables = new List<object>();
        }

        [ThreadStatic]
        private static HashSet<Type> resolutionPath;

        private readonly Registry registry;
        private readonly Scope scope;

        public Container(Func<Rules, Rules> configure = null)
        {
            Rules = configure == null ? Rules.Default : configure(Rules.Default) ?? Rules.Default;
            registry = new Registry();
        }

        private Container(Container parent, Scope scope)
        {
            Rules = parent.Rules;
            registry = parent.registry;
            this.scope = scope;
        }

        public Rules Rules { get; }

        public bool IsDisposed { get; private set; }

        public void Register(Type serviceType, Type implementationType, IReuse reuse = null, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException(nameof(serviceType));
            }
            implementationType ??= serviceType;
            if (implementationType.IsAbstract || implementationType.IsInterface)
            {
                throw new ContainerException($"Unable to register abstract implementation type {implementationType} for {serviceType}.");
            }
            if (!serviceType.IsGenericTypeDefinition && !serviceType.IsAssignableFrom(implementationType))
            {
                throw new ContainerException($"Implementation type {implementationType} is not assignable to service type {serviceType}.");
            }
            if (serviceType.IsGenericTypeDefinition != implementationType.IsGenericTypeDefinition)
            {
                throw new ContainerException($"Open generic service {serviceType} needs an open generic implementation, got {implementationType}.");
            }
            // Unlike DryIoc, whose default rules throw when a disposable implementation is
            // registered with transient reuse (unless disposable transients are allowed or
            // tracked), this stub accepts such a registration; without
            // WithTrackingDisposableTransients, those transients are never disposed by this
            // container.
            Add(new Registration { ServiceType = serviceType, ImplementationType = implementationType, Reuse = reuse ?? Reuse.Transient }, ifAlreadyRegistered);
        }

        public void RegisterDelegate(Type serviceType, Func<IResolverContext, object> factoryDelegate, IReuse reuse = null, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed)
        {
            if (factoryDelegate == null)
            {
                throw new ArgumentNullException(nameof(factoryDelegate));
            }
            Add(new Registration { ServiceType = serviceType, FactoryDelegate = factoryDelegate, Reuse = reuse ?? Reuse.Transient }, ifAlreadyRegistered);
        }

        public void RegisterInstance(Type serviceType, object instance, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed)
        {
            if (instance != null && !serviceType.IsInstanceOfType(instance))
            {
                throw new ContainerException($"Instance of {instance.GetType()} is not assignable to service type {serviceType}.");
            }
            Add(new Registration { ServiceType = serviceType, Instance = instance, HasInstance = true, Reuse = Reuse.Singleton }, ifAlreadyRegistered);
        }

        private void Add(Registration registration, IfAlreadyRegistered ifAlreadyRegistered)
        {
            ThrowIfDisposed();
            lock (registry.Lock)
            {
                if (!registry.Registrations.TryGetValue(registration.ServiceType, out var list))
                {
                    registry.Registrations[registration.ServiceType] = list = new List<Registration>();
                }
                if (list.Count > 0)
                {
                    switch (ifAlreadyRegistered)
                    {
                        case IfAlreadyRegistered.Throw:
                            throw new ContainerException($"Service {registration.ServiceType} is already registered.");
                        case IfAlreadyRegistered.Keep:
                            return;
                        case IfAlreadyRegistered.Replace:
                            foreach (var old in list)
                            {
                                foreach (var key in registry.Singletons.Keys.Where(k => k.Item1 == old).ToList())
                                {
                                    registry.Singletons.Remove(key);
                                }
                            }
                            list.Clear();
                            break;
                    }
                }
                list.Add(registration);
            }
        }

        public bool IsRegistered(Type serviceType)
        {
            return FindRegistrations(serviceType).Count > 0;
        }

        public void Unregister(Type serviceType)
        {
            lock (registry.Lock)
            {
                registry.Registrations.Remove(serviceType);
            }
        }

        /// <summary>
        /// Registrations for the exact type first, then for its open generic definition.
        /// </summary>
        private List<Registration> FindRegistrations(Type serviceType)
        {
            lock (registry.Lock)
            {
                if (registry.Registrations.TryGetValue(serviceType, out var list) && list.Count > 0)
                {
                    return list.ToList();
                }
                if (serviceType.IsConstructedGenericType && registry.Registrations.TryGetValue(serviceType.GetGenericTypeDefinition(), out list))
                {
                    return list.ToList();
                }
                return new List<Registration>();
            }
        }

        public object Resolve(Type serviceType, IfUnresolved ifUnresolved = IfUnresolved.Throw)
        {
            ThrowIfDisposed();
            var registrations = FindRegistrations(serviceType);
            if (registrations.Count > 1)
            {
                throw new ContainerException($"Expecting a single default registration of {serviceType} but found {registrations.Count}.");
            }
            if (registrations.Count == 1)
            {
                return Produce(registrations[0], serviceType);
            }
            if (TryGetEnumerableItemType(serviceType, out var itemType))
            {
                return ToTypedArray(itemType, ResolveMany(itemType));
            }
            if (ifUnresolved == IfUnresolved.Throw)
            {
                throw new ContainerException($"Unable to resolve {serviceType}: it is not registered.");
            }
            return null;
        }

        public IEnumerable<object> ResolveMany(Type serviceType)
        {
            ThrowIfDisposed();
            return FindRegistrations(serviceType).Select(registration => Produce(registration, serviceType)).ToList();
        }

        public object New(Type concreteType)
        {
            ThrowIfDisposed();
            return Construct(concreteType);
        }

        public IResolverContext OpenScope()
        {
            ThrowIfDisposed();
            return new Container(this, new Scope());
        }

        /// <summary>
        /// Singletons and scoped services are created once per key, outside the container's lock
        /// (a constructor may wait for other threads that resolve too).
        /// </summary>
        private object Produce(Registration registration, Type serviceType)
        {
            if (registration.HasInstance)
            {
                return registration.Instance;
            }
            var key = (registration, serviceType);
            if (registration.Reuse == Reuse.Singleton)
            {
                Lazy<object> singleton;
                lock (registry.Lock)
                {
                    if (!registry.Singletons.TryGetValue(key, out singleton))
                    {
                        singleton = new Lazy<object>(() => Track(Create(registration, serviceType), registry.Disposables, registry.Lock));
                        registry.Singletons[key] = singleton;
                    }
                }
                return ValueOrForget(singleton, registry.Singletons, key, registry.Lock);
            }
            if (registration.Reuse == Reuse.Scoped)
            {
                if (scope == null)
                {
                    throw new ContainerException($"Unable to resolve scoped service {serviceType}: no scope is open (call OpenScope).");
                }
                Lazy<object> scoped;
                lock (scope)
                {
                    if (!scope.Items.TryGetValue(key, out scoped))
                    {
                        scoped = new Lazy<object>(() => Track(Create(registration, serviceType), scope.Disposables, scope));
                        scope.Items[key] = scoped;
                    }
                }
                return ValueOrForget(scoped, scope.Items, key, scope);
            }
            var transient = Create(registration, serviceType);
            if (Rules.TrackingDisposableTransients)
            {
                if (scope != null)
                {
                    Track(transient, scope.Disposables, scope);
                }
                else
                {
                    Track(transient, registry.Disposables, registry.Lock);
                }
            }
            return transient;
        }

        /// <summary>
        /// A failed creation is not kept: the next resolution tries again.
        /// </summary>
        private static object ValueOrForget(Lazy<object> lazy, Dictionary<(Registration, Type), Lazy<object>> cache, (Registration, Type) key, object sync)
        {
            try
            {
                return lazy.Value;
            }
            catch
            {
                lock (sync)
                {
                    if (cache.TryGetValue(key, out var cached) && cached == lazy)
                    {
                        cache.Remove(key);
                    }
                }
                throw;
            }
        }

        private static object Track(object created, List<object> disposables, object sync)
        {
            if (created is IDisposable)
            {
                lock (sync)
                {
                    disposables.Add(created);
                }
            }
            return created;
        }

        private object Create(Registration registration, Type serviceType)
        {
            if (registration.FactoryDelegate != null)
            {
                return registration.FactoryDelegate(this);
            }
            var implementationType = registration.ImplementationType;
            if (implementationType.IsGenericTypeDefinition)
            {
                implementationType = implementationType.MakeGenericType(serviceType.GetGenericArguments());
            }
            return Construct(implementationType);
        }

        /// <summary>
        /// Uses the public constructor with the most parameters that can all be supplied: each is
        /// registered, a collection of registered items, or has a default value.
        /// </summary>
        private object Construct(Type implementationType)
        {
            resolutionPath ??= new HashSet<Type>();
            if (!resolutionPath.Add(implementationType))
            {
                throw new ContainerException($"Recursive dependency detected while constructing {implementationType}.");
            }
            try
            {
                // DryIoc's default rules throw when an implementation type has more than one
                // public constructor and no constructor-selection rule is set. This stub instead
                // tries the constructors from most to fewest parameters and takes the first whose
                // parameters can all be supplied, so a type with several public constructors
                // resolves here but fails under DryIoc's defaults.
                var constructors = implementationType.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                    .OrderByDescending(constructor => constructor.GetParameters().Length);
                foreach (var constructor in constructors)
                {
                    var parameters = constructor.GetParameters();
                    if (!parameters.All(CanSupply))
                    {
                        continue;
                    }
                    var arguments = parameters.Select(Supply).ToArray();
                    try
                    {
                        return constructor.Invoke(arguments);
                    }
                    catch (TargetInvocationException exception) when (exception.InnerException != null)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                    }
                }
                throw new ContainerException($"Unable to construct {implementationType}: no public constructor has parameters that can all be resolved.");
            }
            finally
            {
                resolutionPath.Remove(implementationType);
            }
        }

        private bool CanSupply(ParameterInfo parameter)
        {
            return IsRegistered(parameter.ParameterType)
                || TryGetEnumerableItemType(parameter.ParameterType, out _)
                || parameter.HasDefaultValue;
        }

        private object Supply(ParameterInfo parameter)
        {
            if (IsRegistered(parameter.ParameterType) || TryGetEnumerableItemType(parameter.ParameterType, out _))
            {
                return Resolve(parameter.ParameterType);
            }
            return parameter.DefaultValue;
        }

        private static bool TryGetEnumerableItemType(Type type, out Type itemType)
        {
            itemType = null;
            if (type.IsArray)
            {
                itemType = type.GetElementType();
            }
            else if (type.IsConstructedGenericType)
            {
                var definition = type.GetGenericTypeDefinition();
                if (definition == typeof(IEnumerable<>) || definition == typeof(IReadOnlyCollection<>) || definition == typeof(IReadOnlyList<>) || definition == typeof(IList<>) || definition == typeof(ICollection<>))
                {
                    itemType = type.GetGenericArguments()[0];
                }
            }
            return itemType != null;
        }

        private static Array ToTypedArray(Type itemType, IEnumerable<object> items)
        {
            var list = items.ToList();
            var array = Array.CreateInstance(itemType, list.Count);
            for (var i = 0; i < list.Count; i++)
            {
                array.SetValue(list[i], i);
            }
            return array;
        }

        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ContainerException("Container is disposed.");
            }
        }

        /// <summary>
        /// A scope disposes what it created; the root container disposes its singletons, tracked
        /// transients and registered disposable instances, newest first.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;
            List<object> disposables;
            if (scope != null)
            {
                lock (scope)
                {
                    disposables = scope.Disposables.ToList();
                    scope.Items.Clear();
                    scope.Disposables.Clear();
                }
            }
            else
            {
                lock (registry.Lock)
                {
                    disposables = registry.Disposables.ToList();
                    disposables.AddRange(registry.Registrations.Values.SelectMany(list => list)
                        .Where(registration => registration.HasInstance && registration.Instance is IDisposable)
                        .Select(registration => registration.Instance)
                        .Where(instance => !disposables.Contains(instance)));
                    registry.Singletons.Clear();
                    registry.Disposables.Clear();
                    registry.Registrations.Clear();
                }
            }
            for (var i = disposables.Count - 1; i >= 0; i--)
            {
                ((IDisposable)disposables[i]).Dispose();
            }
        }
    }
}
