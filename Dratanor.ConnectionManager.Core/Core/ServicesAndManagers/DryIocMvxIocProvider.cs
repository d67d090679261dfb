using System;
using DryIoc;
using MvvmCross.IoC;

namespace Dratanor.ConnectionManager.Core.ServicesAndManagers
{
    /// <summary>
    /// MvvmCross's IoC over the DryIoc container. Services are resolved through the application
    /// scope, so services registered with Reuse.Scoped resolve too (one per scope); a caller that
    /// needs its own instances opens a scope with OpenScope. Registrations made through MvvmCross
    /// replace earlier ones of the same service, as MvvmCross does.
    /// </summary>
    public class DryIocMvxIocProvider : IMvxIoCProvider, IDisposable
    {
        private readonly IContainer container;
        private readonly IResolverContext applicationScope;

        public DryIocMvxIocProvider(IContainer container)
        {
            this.container = container ?? throw new ArgumentNullException(nameof(container));
            applicationScope = container.OpenScope();
            container.RegisterInstance(typeof(IMvxIoCProvider), this, IfAlreadyRegistered.Replace);
            container.RegisterInstance(typeof(IContainer), container, IfAlreadyRegistered.Replace);
        }

        public IContainer Container => container;

        /// <summary>
        /// A new scope: Scoped services resolved through it live until it is disposed.
        /// </summary>
        public IResolverContext OpenScope()
        {
            return container.OpenScope();
        }

        public bool CanResolve(Type type)
        {
            if (type == null)
            {
                return false;
            }
            if (container.IsRegistered(type))
            {
                return true;
            }
            return type.IsConstructedGenericType && container.IsRegistered(type.GetGenericTypeDefinition());
        }

        public bool TryResolve(Type type, out object resolved)
        {
            if (!CanResolve(type))
            {
                resolved = null;
                return false;
            }
            resolved = applicationScope.Resolve(type, IfUnresolved.ReturnDefault);
            return resolved != null;
        }

        public object Resolve(Type type)
        {
            return applicationScope.Resolve(type);
        }

        public object GetSingleton(Type type)
        {
            return applicationScope.Resolve(type);
        }

        public object Create(Type type)
        {
            return applicationScope.Resolve(type);
        }

        public void RegisterType(Type serviceType, Type constructType)
        {
            container.Register(serviceType, constructType, Reuse.Transient, IfAlreadyRegistered.Replace);
        }

        public void RegisterType(Type serviceType, Func<object> constructor)
        {
            container.RegisterDelegate(serviceType, _ => constructor(), Reuse.Transient, IfAlreadyRegistered.Replace);
        }

        public void RegisterSingleton(Type serviceType, object instance)
        {
            container.RegisterInstance(serviceType, instance, IfAlreadyRegistered.Replace);
        }

        public void RegisterSingleton(Type serviceType, Func<object> constructor)
        {
            container.RegisterDelegate(serviceType, _ => constructor(), Reuse.Singleton, IfAlreadyRegistered.Replace);
        }

        /// <summary>
        /// Builds the type (registered or not), injecting its constructor parameters.
        /// </summary>
        public object IoCConstruct(Type type)
        {
            return applicationScope.New(type);
        }

        public void Dispose()
        {
            applicationScope.Dispose();
            container.Dispose();
        }
    }
}
