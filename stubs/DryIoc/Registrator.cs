// Stands in for DryIoc's generic Register/Resolve extension methods and ReflectionTools.IsAssignableTo.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DryIoc
{
    public static class Registrator
    {
        /// <summary>
        /// DryIoc's own generic Register also takes made, setup and serviceKey. This stub offers
        /// only reuse and ifAlreadyRegistered, and so do the overloads and RegisterDelegate below.
        /// </summary>
        public static void Register<TService, TImplementation>(this IRegistrator registrator, IReuse reuse = null, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed)
            where TImplementation : TService
        {
            registrator.Register(typeof(TService), typeof(TImplementation), reuse, ifAlreadyRegistered);
        }

        public static void Register<TServiceAndImplementation>(this IRegistrator registrator, IReuse reuse = null, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed)
        {
            registrator.Register(typeof(TServiceAndImplementation), typeof(TServiceAndImplementation), reuse, ifAlreadyRegistered);
        }

        public static void RegisterInstance<TService>(this IRegistrator registrator, TService instance, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed)
        {
            registrator.RegisterInstance(typeof(TService), instance, ifAlreadyRegistered);
        }

        public static void RegisterDelegate<TService>(this IRegistrator registrator, Func<IResolverContext, TService> factoryDelegate, IReuse reuse = null, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.AppendNotKeyed)
        {
            registrator.RegisterDelegate(typeof(TService), context => factoryDelegate(context), reuse, ifAlreadyRegistered);
        }

        public static bool IsRegistered<TService>(this IRegistrator registrator)
        {
            return registrator.IsRegistered(typeof(TService));
        }
    }

    public static class Resolver
    {
        public static TService Resolve<TService>(this IResolver resolver, IfUnresolved ifUnresolved = IfUnresolved.Throw)
        {
            var service = resolver.Resolve(typeof(TService), ifUnresolved);
            return service == null ? default : (TService)service;
        }

        public static IEnumerable<TService> ResolveMany<TService>(this IResolver resolver)
        {
            return resolver.ResolveMany(typeof(TService)).Cast<TService>();
        }

        public static TService New<TService>(this IResolverContext context)
        {
            return (TService)context.New(typeof(TService));
        }
    }

    public static class ReflectionTools
    {
        public static bool IsAssignableTo<T>(this Type type)
        {
            return type != null && typeof(T).IsAssignableFrom(type);
        }
    }
}
