// Stands in for the class tables of the Objective-C runtime: which native class implements which
// selector. Here the "native" classes are managed stand-ins marked [NativeClass ("Name")], found
// in every loaded assembly (and in NativeFrameworks, loaded on demand).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Foundation;

namespace ObjCRuntime
{
    /// <summary>
    /// Marks a static class as the stand-in implementation of the native Objective-C class of that
    /// name. Its static methods carrying [Export ("selector")] implement the selectors: a first
    /// parameter named <c>self</c> receives the receiving object (instance selectors); methods
    /// without it serve class selectors.
    /// </summary>
    [AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
    public sealed class NativeClassAttribute : Attribute
    {
        public NativeClassAttribute (string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    static class NativeClasses
    {
        static readonly object sync = new object ();
        static readonly Dictionary<(string, string, bool), MethodInfo> methods = new Dictionary<(string, string, bool), MethodInfo> ();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly> ();
        static bool initialized;

        internal static bool IsSelfParameter (ParameterInfo parameter) => parameter.Name == "self";

        internal static MethodInfo Find (string className, string selector, bool instance)
        {
            EnsureInitialized ();
            lock (sync)
                return methods.TryGetValue ((className, selector, instance), out var method) ? method : null;
        }

        static void EnsureInitialized ()
        {
            lock (sync) {
                if (initialized)
                    return;
                initialized = true;
            }
            AppDomain.CurrentDomain.AssemblyLoad += (sender, args) => Scan (args.LoadedAssembly);
            try {
                Assembly.Load ("NativeFrameworks");
            } catch (Exception) {
                // The native-framework stand-ins are optional.
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ())
                Scan (assembly);
        }

        internal static bool RefersToPlatform (Assembly assembly)
        {
            if (assembly == typeof (NSObject).Assembly)
                return true;
            if (assembly.IsDynamic)
                return false;
            try {
                return assembly.GetReferencedAssemblies ().Any (name => name.Name == typeof (NSObject).Assembly.GetName ().Name);
            } catch (Exception) {
                return false;
            }
        }

        static void Scan (Assembly assembly)
        {
            lock (sync) {
                if (!scanned.Add (assembly))
                    return;
            }
            if (!RefersToPlatform (assembly))
                return;
            ManagedTypes.Scan (assembly);
            foreach (var type in ManagedTypes.TypesOf (assembly)) {
                foreach (var nativeClass in type.GetCustomAttributes<NativeClassAttribute> (false)) {
                    foreach (var method in type.GetMethods (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
                        foreach (var export in method.GetCustomAttributes<ExportAttribute> (false)) {
                            var parameters = method.GetParameters ();
                            bool instance = parameters.Length > 0 && IsSelfParameter (parameters [0]);
                            lock (sync)
                                methods [(nativeClass.Name, export.Selector, instance)] = method;
                        }
                    }
                }
            }
        }
    }

    /// <summary>Managed types by the Objective-C class name they register.</summary>
    static class ManagedTypes
    {
        static readonly object sync = new object ();
        static readonly Dictionary<string, Type> byName = new Dictionary<string, Type> (StringComparer.Ordinal);
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly> ();

        internal static IEnumerable<Type> TypesOf (Assembly assembly)
        {
            try {
                return assembly.GetTypes ();
            } catch (ReflectionTypeLoadException e) {
                return e.Types.Where (type => type is not null);
            }
        }

        internal static void Scan (Assembly assembly)
        {
            lock (sync) {
                if (!scanned.Add (assembly))
                    return;
            }
            if (!NativeClasses.RefersToPlatform (assembly))
                return;
            foreach (var type in TypesOf (assembly)) {
                if (!typeof (NSObject).IsAssignableFrom (type))
                    continue;
                var register = type.GetCustomAttribute<RegisterAttribute> (false);
                if (register is null || string.IsNullOrEmpty (register.Name))
                    continue;
                lock (sync)
                    byName.TryAdd (register.Name, type);
            }
        }

        internal static Type Find (string name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ())
                Scan (assembly);
            lock (sync)
                return byName.TryGetValue (name, out var type) ? type : null;
        }
    }
}
