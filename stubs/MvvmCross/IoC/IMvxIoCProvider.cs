// Stands in for MvvmCross's Mvx static and IMvxIoCProvider. An implementation supplies the
// Type-based members; the generic ones have default bodies built on them.
using System;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        /// <summary>
        /// The provider set by the setup (MvxSetup.InitializePrimary).
        /// </summary>
        public static IMvxIoCProvider IoCProvider { get; set; }
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve(Type type);

        bool TryResolve(Type type, out object resolved);

        object Resolve(Type type);

        /// <summary>
        /// Resolves a service that must have been registered as a singleton.
        /// </summary>
        object GetSingleton(Type type);

        /// <summary>
        /// Resolves a service that must have been registered as a type (a new object each time).
        /// </summary>
        object Create(Type type);

        void RegisterType(Type serviceType, Type constructType);

        void RegisterType(Type serviceType, Func<object> constructor);

        void RegisterSingleton(Type serviceType, object instance);

        /// <summary>
        /// The constructor runs once, on first resolution.
        /// </summary>
        void RegisterSingleton(Type serviceType, Func<object> constructor);

        /// <summary>
        /// Constructs a (not necessarily registered) concrete type, resolving its constructor
        /// parameters.
        /// </summary>
        object IoCConstruct(Type type);

        bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        bool TryResolve<T>(out T resolved) where T : class
        {
            var found = TryResolve(typeof(T), out var value);
            resolved = found ? value as T : null;
            return found && resolved != null;
        }

        T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        T GetSingleton<T>() where T : class => (T)GetSingleton(typeof(T));

        T Create<T>() where T : class => (T)Create(typeof(T));

        void RegisterType<TService, TConstruct>() where TService : class where TConstruct : class, TService
            => RegisterType(typeof(TService), typeof(TConstruct));

        void RegisterType<TService>(Func<TService> constructor) where TService : class
            => RegisterType(typeof(TService), () => constructor());

        void RegisterSingleton<TService>(TService instance) where TService : class
            => RegisterSingleton(typeof(TService), (object)instance);

        void RegisterSingleton<TService>(Func<TService> constructor) where TService : class
            => RegisterSingleton(typeof(TService), () => constructor());

        T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));
    }

    public static class MvxIoCContainerExtensions
    {
        public static TService ConstructAndRegisterSingleton<TService, TType>(this IMvxIoCProvider iocProvider)
            where TService : class
            where TType : class, TService
        {
            var instance = iocProvider.IoCConstruct<TType>();
            iocProvider.RegisterSingleton<TService>(instance);
            return instance;
        }

        public static void LazyConstructAndRegisterSingleton<TService, TType>(this IMvxIoCProvider iocProvider)
            where TService : class
            where TType : class, TService
        {
            iocProvider.RegisterSingleton<TService>(() => iocProvider.IoCConstruct<TType>());
        }

        public static void LazyConstructAndRegisterSingleton(this IMvxIoCProvider iocProvider, Type serviceType, Type constructType)
        {
            iocProvider.RegisterSingleton(serviceType, () => iocProvider.IoCConstruct(constructType));
        }

        public static object ConstructAndRegisterSingleton(this IMvxIoCProvider iocProvider, Type serviceType, Type constructType)
        {
            var instance = iocProvider.IoCConstruct(constructType);
            iocProvider.RegisterSingleton(serviceType, instance);
            return instance;
        }
    }
}
