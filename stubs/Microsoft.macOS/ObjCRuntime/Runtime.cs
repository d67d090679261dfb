// Stands in for ObjCRuntime.Runtime of Apple's platform assembly together with the Objective-C
// runtime itself (objc_msgSend and friends): a managed handle table, interned class and selector
// names, and message dispatch to native-framework stand-ins ([NativeClass]) and to managed
// [Export]/[Action] methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Foundation;

namespace ObjCRuntime
{
    public delegate void MarshalObjectiveCExceptionHandler (object sender, MarshalObjectiveCExceptionEventArgs args);

    public delegate void MarshalManagedExceptionHandler (object sender, MarshalManagedExceptionEventArgs args);

    public static partial class Runtime
    {
        static readonly object sync = new object ();
        /// <summary>
        /// Handles here are counter values rather than native addresses. Each new object, selector
        /// or class handle takes the next step of 16, so the first is 0x100010, and none of them
        /// can be dereferenced as a pointer.
        /// </summary>
        static long nextHandle = 0x100000;
        static readonly Dictionary<IntPtr, NSObject> objects = new Dictionary<IntPtr, NSObject> ();
        static readonly Dictionary<string, IntPtr> selectorHandles = new Dictionary<string, IntPtr> (StringComparer.Ordinal);
        static readonly Dictionary<IntPtr, string> selectorNames = new Dictionary<IntPtr, string> ();
        static readonly Dictionary<string, IntPtr> classHandles = new Dictionary<string, IntPtr> (StringComparer.Ordinal);
        static readonly Dictionary<IntPtr, string> classNames = new Dictionary<IntPtr, string> ();
        static readonly Dictionary<IntPtr, Dictionary<string, object>> propertyBags = new Dictionary<IntPtr, Dictionary<string, object>> ();
        static readonly HashSet<string> traced = new HashSet<string> ();
        static readonly bool trace = Environment.GetEnvironmentVariable ("DRATANOR_TRACE") == "1";

        public static event MarshalObjectiveCExceptionHandler MarshalObjectiveCException;

        public static event MarshalManagedExceptionHandler MarshalManagedException;

        /// <summary>A managed exception that went back to native code reaches managed code again as an NSException.</summary>
        internal static void RaiseObjectiveCException (Exception e)
        {
            MarshalObjectiveCException?.Invoke (null, new MarshalObjectiveCExceptionEventArgs { Exception = new NSException (e.GetType ().FullName, e.Message, null) });
        }

        /// <summary>The handlers of an ended run go with its process (a later Main in the same process starts afresh).</summary>
        internal static void RemoveExceptionHandlers () => MarshalObjectiveCException = null;

        public static bool IsARM64CallingConvention => RuntimeInformation.ProcessArchitecture == Architecture.Arm64;

        // ---- handle table -------------------------------------------------------------------

        static IntPtr NextHandle () => new IntPtr (Interlocked.Add (ref nextHandle, 16));

        internal static NativeHandle AllocateHandle (NSObject obj)
        {
            var handle = NextHandle ();
            lock (sync)
                objects [handle] = obj;
            return handle;
        }

        /// <summary>Registers obj for handle unless another object already holds it.</summary>
        internal static void RegisterHandle (NativeHandle handle, NSObject obj)
        {
            if (handle == IntPtr.Zero)
                return;
            lock (sync) {
                if (!objects.ContainsKey (handle))
                    objects [handle] = obj;
            }
        }

        internal static void UnregisterHandle (NativeHandle handle, NSObject obj)
        {
            lock (sync) {
                if (objects.TryGetValue (handle, out var current) && ReferenceEquals (current, obj)) {
                    objects.Remove (handle);
                    propertyBags.Remove (handle);
                }
            }
        }

        internal static NSObject Lookup (IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (sync)
                return objects.TryGetValue (handle, out var obj) ? obj : null;
        }

        // ---- classes and selectors ----------------------------------------------------------

        internal static NativeHandle InternSelector (string name)
        {
            name ??= string.Empty;
            lock (sync) {
                if (!selectorHandles.TryGetValue (name, out var handle)) {
                    handle = NextHandle ();
                    selectorHandles [name] = handle;
                    selectorNames [handle] = name;
                }
                return handle;
            }
        }

        internal static string SelectorName (IntPtr handle)
        {
            lock (sync)
                return selectorNames.TryGetValue (handle, out var name) ? name : null;
        }

        /// <summary>
        /// Any name gets a class handle, registered or not. This differs from objc_getClass, which
        /// gives nil for a class the runtime does not know.
        /// </summary>
        internal static NativeHandle InternClass (string name)
        {
            name ??= string.Empty;
            lock (sync) {
                if (!classHandles.TryGetValue (name, out var handle)) {
                    handle = NextHandle ();
                    classHandles [name] = handle;
                    classNames [handle] = name;
                }
                return handle;
            }
        }

        internal static string ClassName (IntPtr handle)
        {
            lock (sync)
                return classNames.TryGetValue (handle, out var name) ? name : null;
        }

        internal static bool IsClassHandle (IntPtr handle)
        {
            lock (sync)
                return classNames.ContainsKey (handle);
        }

        /// <summary>The Objective-C class name of a managed type: its own [Register] name, else its full name.</summary>
        public static string GetRegisteredName (Type type)
        {
            var register = type.GetCustomAttribute<RegisterAttribute> (false);
            if (register is not null && !string.IsNullOrEmpty (register.Name))
                return register.Name;
            return type.FullName ?? type.Name;
        }

        // ---- object look-up -----------------------------------------------------------------

        public static NSObject GetNSObject (IntPtr ptr) => Lookup (ptr);

        /// <summary>
        /// Only objects already in the handle table are found, and an unknown handle gives null.
        /// The platform's GetNSObject instead creates a managed wrapper for a native object that
        /// has none. The owns flag in these overloads is ignored.
        /// </summary>
        public static NSObject GetNSObject (NativeHandle ptr) => Lookup (ptr);

        public static NSObject GetNSObject (NativeHandle ptr, bool owns) => Lookup (ptr);

        public static T GetNSObject<T> (IntPtr ptr) where T : NSObject => Lookup (ptr) as T;

        public static T GetNSObject<T> (NativeHandle ptr) where T : NSObject => Lookup (ptr) as T;

        public static T GetNSObject<T> (NativeHandle ptr, bool owns) where T : NSObject => Lookup (ptr) as T;

        /// <summary>
        /// The same table look-up serves INativeObject. No instance is created for an unknown
        /// handle, and forced_type and owns have no effect. The platform's GetINativeObject instead
        /// constructs the requested type around the handle.
        /// </summary>
        public static T GetINativeObject<T> (IntPtr ptr, bool owns) where T : class, INativeObject => Lookup (ptr) as T;

        public static T GetINativeObject<T> (NativeHandle ptr, bool owns) where T : class, INativeObject => Lookup (ptr) as T;

        public static T GetINativeObject<T> (NativeHandle ptr, bool forced_type, bool owns) where T : class, INativeObject => Lookup (ptr) as T;

        /// <summary>Retain counts are not kept: every object stays in the table while it is alive.</summary>
        public static void TryReleaseINativeObject (INativeObject obj)
        {
        }

        // ---- property bags: objects keep what is set on them --------------------------------

        static Dictionary<string, object> Bag (IntPtr handle, bool create)
        {
            lock (sync) {
                if (!propertyBags.TryGetValue (handle, out var bag) && create) {
                    bag = new Dictionary<string, object> (StringComparer.Ordinal);
                    propertyBags [handle] = bag;
                }
                return bag;
            }
        }

        /// <summary>Stores a value under a property key of an object (used by the built-in setter fallback and by stand-ins).</summary>
        public static void SetProperty (NSObject obj, string key, object value)
        {
            var bag = Bag (obj.Handle, true);
            lock (sync)
                bag [key] = value;
        }

        public static bool TryGetProperty (NSObject obj, string key, out object value)
        {
            value = null;
            var bag = Bag (obj.Handle, false);
            if (bag is null)
                return false;
            lock (sync)
                return bag.TryGetValue (key, out value);
        }

        // ---- message sending ----------------------------------------------------------------

        public static T Send<T> (IntPtr receiver, IntPtr selector, params object [] args)
        {
            return (T) ConvertReturn (Dispatch (receiver, selector, false, args ?? Array.Empty<object> ()), typeof (T));
        }

        public static T SendSuper<T> (IntPtr receiver, IntPtr selector, params object [] args)
        {
            return (T) ConvertReturn (Dispatch (receiver, selector, true, args ?? Array.Empty<object> ()), typeof (T));
        }

        public static void SendVoid (IntPtr receiver, IntPtr selector, params object [] args)
        {
            Dispatch (receiver, selector, false, args ?? Array.Empty<object> ());
        }

        public static void SendSuperVoid (IntPtr receiver, IntPtr selector, params object [] args)
        {
            Dispatch (receiver, selector, true, args ?? Array.Empty<object> ());
        }

        /// <summary>True when a message with this selector would reach an implementation (stand-in, managed export or property).</summary>
        public static bool RespondsToSelector (NSObject obj, string selector)
        {
            if (obj is null)
                return false;
            for (var type = obj.GetType (); type is not null && type != typeof (object); type = type.BaseType) {
                if (!IsWrapper (type) && FindManagedExport (type, selector) is not null)
                    return true;
                var name = DeclaredRegisterName (type);
                if (name is not null && NativeClasses.Find (name, selector, true) is not null)
                    return true;
            }
            return FindInterfaceExport (obj.GetType (), selector) is not null;
        }

        static object Dispatch (IntPtr receiver, IntPtr selector, bool super, object [] args)
        {
            if (receiver == IntPtr.Zero)
                return null;
            var sel = SelectorName (selector) ?? string.Empty;
            var className = ClassName (receiver);
            if (className is not null)
                return DispatchClass (className, sel, args);

            var obj = Lookup (receiver);
            if (obj is null) {
                Trace ("-[<unknown 0x" + receiver.ToString ("x") + "> " + sel + "]");
                return null;
            }
            // From the most derived type up: a managed [Export] of an app subclass overrides the stand-in
            // of its bound base class, as in Objective-C; send-super and wrapper types go to the stand-in.
            for (var type = obj.GetType (); type is not null && type != typeof (object); type = type.BaseType) {
                if (!super && !IsWrapper (type)) {
                    var member = FindManagedExport (type, sel);
                    if (member is not null)
                        return InvokeMethod (member, obj, args);
                }
                var name = DeclaredRegisterName (type);
                if (name is not null) {
                    var native = NativeClasses.Find (name, sel, true);
                    if (native is not null)
                        return InvokeStandIn (native, obj, args);
                }
            }
            if (!super) {
                var target = FindInterfaceExport (obj.GetType (), sel);
                if (target is not null)
                    return InvokeMethod (target, obj, args);
            }
            return BuiltIn (obj, sel, args);
        }

        static object DispatchClass (string className, string sel, object [] args)
        {
            var names = new List<string> { className };
            var type = ManagedTypes.Find (className);
            for (var baseType = type?.BaseType; baseType is not null && baseType != typeof (object); baseType = baseType.BaseType) {
                var name = DeclaredRegisterName (baseType);
                if (name is not null)
                    names.Add (name);
            }
            foreach (var name in names) {
                var native = NativeClasses.Find (name, sel, false);
                if (native is not null)
                    return InvokeStandIn (native, null, args);
            }
            // For alloc or new, the managed type's parameterless constructor runs at once through
            // Activator, private ones included. Objective-C's alloc only allocates memory.
            if (sel == "alloc" || sel == "new")
                return type is null ? null : Activator.CreateInstance (type, true);
            // An unimplemented class selector yields null, or zero for a value return. When
            // DRATANOR_TRACE is 1, it also writes one line on standard error per distinct message.
            // The Objective-C runtime raises an unrecognized-selector exception instead.
            Trace ("+[" + className + " " + sel + "]");
            return null;
        }

        static object BuiltIn (NSObject obj, string sel, object [] args)
        {
            // An init or initWith selector that no implementation claims returns the receiver
            // unchanged, whatever its arguments, rather than running any setup.
            if (sel == "init" || sel.StartsWith ("initWith", StringComparison.Ordinal) || sel == "self")
                return obj;
            if (sel == "respondsToSelector:" && args.Length == 1)
                return RespondsToSelector (obj, SelectorName (ToIntPtr (args [0])));
            // Setters and getters of properties no implementation claims: the object keeps the value.
            if (args.Length == 1 && sel.Length > 4 && sel.StartsWith ("set", StringComparison.Ordinal) && char.IsUpper (sel [3]) && sel.EndsWith (":", StringComparison.Ordinal)) {
                var key = char.ToLowerInvariant (sel [3]) + sel.Substring (4, sel.Length - 5);
                SetProperty (obj, key, args [0]);
                return null;
            }
            if (args.Length == 0) {
                if (TryGetProperty (obj, sel, out var value))
                    return value;
                if (sel.Length > 2 && sel.StartsWith ("is", StringComparison.Ordinal) && char.IsUpper (sel [2])
                    && TryGetProperty (obj, char.ToLowerInvariant (sel [2]) + sel.Substring (3), out value))
                    return value;
            }
            // An instance selector that nothing implements returns null instead of raising an
            // unrecognized-selector exception. The setter fallback above likewise stores values
            // that Objective-C would reject.
            Trace ("-[" + GetRegisteredName (obj.GetType ()) + " " + sel + "]");
            return null;
        }

        static void Trace (string message)
        {
            if (!trace)
                return;
            lock (sync) {
                if (!traced.Add (message))
                    return;
            }
            Console.Error.WriteLine ("unhandled " + message);
        }

        // ---- finding implementations --------------------------------------------------------

        static string DeclaredRegisterName (Type type)
        {
            var register = type.GetCustomAttribute<RegisterAttribute> (false);
            return register is null || string.IsNullOrEmpty (register.Name) ? null : register.Name;
        }

        /// <summary>A type bound to a native class ([Register (name, true)]): its exported members forward to the native side.</summary>
        static bool IsWrapper (Type type)
        {
            var register = type.GetCustomAttribute<RegisterAttribute> (false);
            return register is not null && register.IsWrapper;
        }

        const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<(Type, string), MethodInfo> exportCache = new Dictionary<(Type, string), MethodInfo> ();

        static MethodInfo FindManagedExport (Type type, string sel)
        {
            lock (sync) {
                if (exportCache.TryGetValue ((type, sel), out var cached))
                    return cached;
            }
            MethodInfo found = null;
            foreach (var method in type.GetMethods (DeclaredInstance)) {
                if (method.GetCustomAttribute<BindingImplAttribute> () is not null)
                    continue;
                if (SelectorOf (method) == sel) {
                    found = method;
                    break;
                }
            }
            if (found is null) {
                foreach (var property in type.GetProperties (DeclaredInstance)) {
                    var export = property.GetCustomAttribute<ExportAttribute> (false);
                    if (export?.Selector is null)
                        continue;
                    if (export.Selector == sel && property.GetMethod is not null)
                        found = property.GetMethod;
                    else if (SetterSelector (export.Selector) == sel && property.SetMethod is not null)
                        found = property.SetMethod;
                    if (found is not null)
                        break;
                }
            }
            lock (sync)
                exportCache [(type, sel)] = found;
            return found;
        }

        static string SelectorOf (MethodInfo method)
        {
            var export = method.GetCustomAttribute<ExportAttribute> (false);
            if (export is null)
                return null;
            if (export.Selector is null && export is ActionAttribute)
                return char.ToLowerInvariant (method.Name [0]) + method.Name.Substring (1) + ":";
            return export.Selector;
        }

        static string SetterSelector (string getter)
        {
            if (string.IsNullOrEmpty (getter))
                return null;
            return "set" + char.ToUpperInvariant (getter [0]) + getter.Substring (1) + ":";
        }

        static MethodInfo FindInterfaceExport (Type type, string sel)
        {
            foreach (var iface in type.GetInterfaces ()) {
                MethodInfo declared = null;
                foreach (var method in iface.GetMethods ()) {
                    if (SelectorOf (method) == sel) {
                        declared = method;
                        break;
                    }
                }
                if (declared is null) {
                    foreach (var property in iface.GetProperties ()) {
                        var export = property.GetCustomAttribute<ExportAttribute> (false);
                        if (export?.Selector is null)
                            continue;
                        if (export.Selector == sel)
                            declared = property.GetMethod;
                        else if (SetterSelector (export.Selector) == sel)
                            declared = property.SetMethod;
                        if (declared is not null)
                            break;
                    }
                }
                if (declared is null || type.IsInterface)
                    continue;
                var map = type.GetInterfaceMap (iface);
                var index = Array.IndexOf (map.InterfaceMethods, declared);
                if (index < 0)
                    continue;
                var target = map.TargetMethods [index];
                // A default interface body of a generated protocol forwards to the native side; skip it.
                if (target.DeclaringType == iface && (target.GetCustomAttribute<BindingImplAttribute> () is not null || target.IsAbstract))
                    continue;
                return target;
            }
            return null;
        }

        // ---- invocation and conversion ------------------------------------------------------

        static object InvokeMethod (MethodInfo method, NSObject self, object [] args)
        {
            var parameters = method.GetParameters ();
            var converted = new object [parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                converted [i] = i < args.Length ? ConvertArgument (args [i], parameters [i].ParameterType) : DefaultOf (parameters [i].ParameterType);
            return Invoke (method, method.IsStatic ? null : self, converted);
        }

        static object InvokeStandIn (MethodInfo method, NSObject self, object [] args)
        {
            var parameters = method.GetParameters ();
            var converted = new object [parameters.Length];
            int offset = 0;
            if (self is not null && parameters.Length > 0 && NativeClasses.IsSelfParameter (parameters [0])) {
                converted [0] = parameters [0].ParameterType.IsInstanceOfType (self) ? self : null;
                offset = 1;
            }
            for (int i = offset; i < parameters.Length; i++)
                converted [i] = i - offset < args.Length ? ConvertArgument (args [i - offset], parameters [i].ParameterType) : DefaultOf (parameters [i].ParameterType);
            return Invoke (method, null, converted);
        }

        static object Invoke (MethodInfo method, object target, object [] arguments)
        {
            try {
                return method.Invoke (target, arguments);
            } catch (TargetInvocationException e) when (e.InnerException is not null) {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
                throw;
            }
        }

        static object DefaultOf (Type type) => type.IsValueType && type != typeof (void) ? Activator.CreateInstance (type) : null;

        internal static IntPtr ToIntPtr (object value)
        {
            switch (value) {
            case null: return IntPtr.Zero;
            case IntPtr p: return p;
            case NativeHandle h: return h.Handle;
            case UIntPtr u: return (IntPtr) (long) (ulong) u;
            case INativeObject o: return o.Handle;
            default: return IsNumeric (value) ? new IntPtr (ToInt64 (value)) : IntPtr.Zero;
            }
        }

        static bool IsNumeric (object value) => value is byte || value is sbyte || value is short || value is ushort || value is int || value is uint
            || value is long || value is ulong || value is IntPtr || value is UIntPtr || value is float || value is double || value is NFloat
            || value is bool || value is Enum || value is decimal;

        static long ToInt64 (object value)
        {
            switch (value) {
            case IntPtr p: return (long) p;
            case UIntPtr u: return (long) (ulong) u;
            case NativeHandle h: return (long) h.Handle;
            case NFloat f: return (long) f.Value;
            case bool b: return b ? 1 : 0;
            case Enum e: return Convert.ToInt64 (e);
            case ulong ul: return unchecked ((long) ul);
            default: return Convert.ToInt64 (value);
            }
        }

        static double ToDouble (object value)
        {
            switch (value) {
            case NFloat f: return f.Value;
            case double d: return d;
            case float f2: return f2;
            default: return ToInt64 (value);
            }
        }

        /// <summary>Turns a value as it travels through objc_msgSend into the type a managed parameter wants.</summary>
        public static object ConvertArgument (object value, Type type)
        {
            if (type.IsByRef)
                type = type.GetElementType ();
            if (value is null)
                return DefaultOf (type);
            if (type.IsInstanceOfType (value) && !(value is IntPtr && type == typeof (object)))
                return value;
            bool handleLike = value is IntPtr || value is NativeHandle || value is UIntPtr;
            if (type == typeof (object))
                return handleLike ? (object) Lookup (ToIntPtr (value)) ?? value : value;
            if (type == typeof (IntPtr))
                return ToIntPtr (value);
            if (type == typeof (NativeHandle))
                return new NativeHandle (ToIntPtr (value));
            if (type == typeof (UIntPtr))
                return (UIntPtr) (ulong) ToInt64 (value);
            if (type == typeof (string)) {
                if (handleLike)
                    return Lookup (ToIntPtr (value))?.ToString ();
                return value.ToString ();
            }
            if (typeof (Delegate).IsAssignableFrom (type)) {
                if (handleLike) {
                    var target = BlockLiteral.GetTargetDelegate (ToIntPtr (value));
                    return type.IsInstanceOfType (target) ? target : null;
                }
                return null;
            }
            if (type.IsArray && handleLike) {
                var array = Lookup (ToIntPtr (value)) as NSArray;
                if (array is null)
                    return null;
                var elementType = type.GetElementType ();
                var items = array.Items;
                var result = Array.CreateInstance (elementType, items.Count);
                for (int i = 0; i < items.Count; i++)
                    result.SetValue (ConvertArgument (items [i], elementType), i);
                return result;
            }
            if (type == typeof (bool))
                return handleLike ? ToIntPtr (value) != IntPtr.Zero : ToInt64 (value) != 0;
            if (type.IsEnum)
                return Enum.ToObject (type, ToInt64 (value));
            if (type == typeof (NFloat))
                return new NFloat (ToDouble (value));
            if (type == typeof (double))
                return ToDouble (value);
            if (type == typeof (float))
                return (float) ToDouble (value);
            if (type.IsPrimitive && IsNumeric (value))
                return Convert.ChangeType (ToInt64 (value), type);
            if (type == typeof (Selector) && handleLike)
                return Selector.FromHandle (new NativeHandle (ToIntPtr (value)));
            if (!type.IsValueType && handleLike) {
                var obj = Lookup (ToIntPtr (value));
                return type.IsInstanceOfType (obj) ? obj : null;
            }
            if (!type.IsValueType && value is NSObject nsobj && type == typeof (string))
                return nsobj.ToString ();
            return type.IsValueType ? DefaultOf (type) : null;
        }

        /// <summary>Turns what an implementation returned into the type the sending binding expects.</summary>
        public static object ConvertReturn (object value, Type type)
        {
            if (type == typeof (void))
                return null;
            if (value is null)
                return DefaultOf (type);
            if (type == typeof (IntPtr) || type == typeof (NativeHandle)) {
                IntPtr handle;
                switch (value) {
                case string s:
                    handle = new NSString (s).Handle;
                    break;
                // A delegate returned where a handle is expected becomes a zero handle, since no
                // block is created for it.
                case Delegate:
                    handle = IntPtr.Zero;
                    break;
                default:
                    handle = ToIntPtr (value);
                    break;
                }
                return type == typeof (IntPtr) ? handle : new NativeHandle (handle);
            }
            if (type.IsInstanceOfType (value))
                return value;
            return ConvertArgument (value, type);
        }
    }

    public class MarshalObjectiveCExceptionEventArgs : EventArgs
    {
        public NSException Exception { get; set; }

        public MarshalObjectiveCExceptionMode ExceptionMode { get; set; }
    }

    public class MarshalManagedExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; set; }

        public MarshalManagedExceptionMode ExceptionMode { get; set; }
    }

    public enum MarshalObjectiveCExceptionMode
    {
        Default,
        UnwindManagedCode,
        ThrowManagedException,
        Abort,
        Disable,
    }

    public enum MarshalManagedExceptionMode
    {
        Default,
        UnwindNativeCode,
        ThrowObjectiveCException,
        Abort,
        Disable,
    }
}
