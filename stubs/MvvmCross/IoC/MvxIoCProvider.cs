// Stands in for MvvmCross's default IoC provider: singletons (eager and lazy), types constructed per
// resolution, open generic types, and constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.IoC
{
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private sealed class Entry
        {
            public bool IsSingleton;
            public object Instance;
            public bool HasInstance;
            public Func<object> Constructor;
            public Type ConstructType;
            public Lazy<object> Creation;
        }

        private readonly object sync = new object();
        private readonly Dictionary<Type, Entry> entries = new Dictionary<Type, Entry>();

        [ThreadStatic]
        private static HashSet<Type> constructionPath;

        public bool CanResolve(Type type)
        {
            return FindEntry(type) != null;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            var entry = FindEntry(type);
            if (entry == null)
            {
                resolved = null;
                return false;
            }
            resolved = Produce(entry, type);
            return true;
        }

        public object Resolve(Type type)
        {
            if (!TryResolve(type, out var resolved))
            {
                // An unregistered type throws InvalidOperationException in this stub, unlike
                // MvvmCross, which throws its own MvxIoCResolveException.
                throw new InvalidOperationException($"Failed to resolve type {type.FullName}: it is not registered.");
            }
            return resolved;
        }

        public object GetSingleton(Type type)
        {
            var entry = FindEntry(type);
            if (entry == null || !entry.IsSingleton)
            {
                throw new InvalidOperationException($"No singleton is registered for {type.FullName}.");
            }
            return Produce(entry, type);
        }

        public object Create(Type type)
        {
            var entry = FindEntry(type);
            if (entry == null || entry.IsSingleton)
            {
                throw new InvalidOperationException($"No type (non-singleton) is registered for {type.FullName}.");
            }
            return Produce(entry, type);
        }

        public void RegisterType(Type serviceType, Type constructType)
        {
            Set(serviceType, new Entry { ConstructType = constructType });
        }

        public void RegisterType(Type serviceType, Func<object> constructor)
        {
            Set(serviceType, new Entry { Constructor = constructor });
        }

        public void RegisterSingleton(Type serviceType, object instance)
        {
            Set(serviceType, new Entry { IsSingleton = true, Instance = instance, HasInstance = true });
        }

        public void RegisterSingleton(Type serviceType, Func<object> constructor)
        {
            Set(serviceType, new Entry { IsSingleton = true, Constructor = constructor });
        }

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool TryResolve<T>(out T resolved) where T : class
        {
            resolved = TryResolve(typeof(T), out var value) ? value as T : null;
            return resolved != null;
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public T GetSingleton<T>() where T : class => (T)GetSingleton(typeof(T));

        public T Create<T>() where T : class => (T)Create(typeof(T));

        public void RegisterType<TService, TConstruct>() where TService : class where TConstruct : class, TService
            => RegisterType(typeof(TService), typeof(TConstruct));

        public void RegisterType<TService>(Func<TService> constructor) where TService : class
            => RegisterType(typeof(TService), () => constructor());

        public void RegisterSingleton<TService>(TService instance) where TService : class
            => RegisterSingleton(typeof(TService), (object)instance);

        public void RegisterSingleton<TService>(Func<TService> constructor) where TService : class
            => RegisterSingleton(typeof(TService), () => constructor());

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        private void Set(Type serviceType, Entry entry)
        {
            lock (sync)
            {
                entries[serviceType] = entry;
            }
        }

        private Entry FindEntry(Type type)
        {
            lock (sync)
            {
                if (entries.TryGetValue(type, out var entry))
                {
                    return entry;
                }
                if (type.IsConstructedGenericType && entries.TryGetValue(type.GetGenericTypeDefinition(), out entry) && entry.ConstructType != null)
                {
                    return entry;
                }
                return null;
            }
        }

        private object Produce(Entry entry, Type requestedType)
        {
            if (entry.IsSingleton)
            {
                Lazy<object> creation;
                lock (sync)
                {
                    if (entry.HasInstance)
                    {
                        return entry.Instance;
                    }
                    creation = entry.Creation ??= new Lazy<object>(() => entry.Constructor != null ? entry.Constructor() : IoCConstruct(entry.ConstructType));
                }
                object instance;
                try
                {
                    instance = creation.Value;
                }
                catch
                {
                    lock (sync)
                    {
                        if (entry.Creation == creation)
                        {
                            entry.Creation = null;
                        }
                    }
                    throw;
                }
                lock (sync)
                {
                    entry.Instance = instance;
                    entry.HasInstance = true;
                }
                return instance;
            }
            if (entry.Constructor != null)
            {
                return entry.Constructor();
            }
            var constructType = entry.ConstructType;
            if (constructType.IsGenericTypeDefinition)
            {
                constructType = constructType.MakeGenericType(requestedType.GetGenericArguments());
            }
            return IoCConstruct(constructType);
        }

        /// <summary>
        /// Uses the public constructor with the most parameters that can all be resolved (or have
        /// default values).
        /// </summary>
        public object IoCConstruct(Type type)
        {
            constructionPath ??= new HashSet<Type>();
            if (!constructionPath.Add(type))
            {
                throw new InvalidOperationException($"Recursive dependency while constructing {type.FullName}.");
            }
            try
            {
                foreach (var constructor in type.GetConstructors(BindingFlags.Public | BindingFlags.Instance).OrderByDescending(c => c.GetParameters().Length))
                {
                    var parameters = constructor.GetParameters();
                    if (!parameters.All(parameter => CanResolve(parameter.ParameterType) || parameter.HasDefaultValue))
                    {
                        continue;
                    }
                    var arguments = parameters.Select(parameter => CanResolve(parameter.ParameterType) ? Resolve(parameter.ParameterType) : parameter.DefaultValue).ToArray();
                    try
                    {
                        return constructor.Invoke(arguments);
                    }
                    catch (TargetInvocationException exception) when (exception.InnerException != null)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                    }
                }
                // When no constructor fits, this stub throws InvalidOperationException, where
                // MvvmCross throws MvxIoCResolveException.
                throw new InvalidOperationException($"Failed to construct {type.FullName}: no public constructor has parameters that can all be resolved.");
            }
            finally
            {
                constructionPath.Remove(type);
            }
        }
    }
}
