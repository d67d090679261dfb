/*
 * Exposes two native Objective-C classes, NativeTerminalLauncher and NativeViewProvider, to C# as
 * static calls sent to each class object, which is looked up by its registered name. Each call
 * first checks its arguments for null. It then either turns strings into native CFString handles
 * or passes an adapter's Handle, and sends the cached selector. Afterwards it releases the
 * strings, or keeps the adapter alive until the send returns. The view factories wrap the returned
 * pointer as an NSView through Runtime.GetNSObject. The static calls need no instance; the
 * constructors only create or wrap native instances.
 */
using System;
using System.ComponentModel;
using Foundation;
using ObjCRuntime;
using AppKit;
using CoreGraphics;
using CoreFoundation;
using ApiDefinition;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    [Register ("NativeTerminalLauncher", true)]
    public class NativeTerminalLauncher : NSObject
    {
        /// <summary>
        /// Returns the class object resolved once in class_ptr, so instances and the static sends
        /// share the same native class.
        /// </summary>
        public override NativeHandle ClassHandle { get { return class_ptr; } }
        [BindingImpl (BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        [Export ("init")]
        public NativeTerminalLauncher () :
            base (NSObjectFlag.Empty)
        {
            // True only when the runtime type is this binding class itself; a subclass from
            // another assembly is registered as its own native class and must send init through
            // super instead.
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
            if (IsDirectBinding) {
                InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
            } else {
                InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
            }
        }
        /// <summary>
        /// Passes the flag through without sending init, leaving the native handle for the caller
        /// or subclass to set up.
        /// </summary>
        [BindingImpl (BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected NativeTerminalLauncher (NSObjectFlag t) : base (t)
        {
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
        }

        /// <summary>
        /// Wraps a native object that already exists, such as one handed back by the runtime,
        /// without sending init again.
        /// </summary>
        [BindingImpl (BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected internal NativeTerminalLauncher (NativeHandle handle) : base (handle)
        {
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
        }
        /// <summary>
        /// Both selectors are resolved once per type, so each LaunchSSH call skips the name lookup.
        /// </summary>
        static readonly NativeHandle selLaunchSSH_XHandle = Selector.GetHandle ("launchSSH:");
        static readonly NativeHandle selLaunchSSH_Username_Password_Port_EnvironmentPath_XHandle = Selector.GetHandle ("launchSSH:username:password:port:environmentPath:");
        [Export ("launchSSH:username:password:port:environmentPath:")]
        [BindingImpl (BindingImplOptions.Optimizable)]
        public static void LaunchSSH (string host, string username, string password, nint port, string environmentPath)
        {
            // All four strings are checked before any native string is created, so a null argument
            // throws before anything needs releasing.
            if (host is null)
                ThrowHelper.ThrowArgumentNullException (nameof (host));
            if (username is null)
                ThrowHelper.ThrowArgumentNullException (nameof (username));
            if (password is null)
                ThrowHelper.ThrowArgumentNullException (nameof (password));
            if (environmentPath is null)
                ThrowHelper.ThrowArgumentNullException (nameof (environmentPath));
            // Each CFString created here stays alive through the send and is released right after
            // it; port goes across as a native integer without conversion.
            var native_host = CFString.CreateNative (host);
            var native_username = CFString.CreateNative (username);
            var native_password = CFString.CreateNative (password);
            var native_environmentPath = CFString.CreateNative (environmentPath);
            Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_IntPtr_NativeHandle (class_ptr, selLaunchSSH_Username_Password_Port_EnvironmentPath_XHandle, native_host, native_username, native_password, port, native_environmentPath);
            CFString.ReleaseNative (native_host);
            CFString.ReleaseNative (native_username);
            CFString.ReleaseNative (native_password);
            CFString.ReleaseNative (native_environmentPath);
        }

        /// <summary>
        /// Single-argument form: the whole parameters string is sent as one native string to
        /// launchSSH:.
        /// </summary>
        [Export ("launchSSH:")]
        [BindingImpl (BindingImplOptions.Optimizable)]
        public static void LaunchSSH (string parameters)
        {
            if (parameters is null)
                ThrowHelper.ThrowArgumentNullException (nameof (parameters));
            var native_parameters = CFString.CreateNative (parameters);
            Messaging.void_objc_msgSend_NativeHandle (class_ptr, selLaunchSSH_XHandle, native_parameters);
            CFString.ReleaseNative (native_parameters);
        }
        /// <summary>
        /// Resolved by class name when the type initializes; every static send in this class
        /// targets this handle.
        /// </summary>
        [BindingImpl (BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("NativeTerminalLauncher");
    }

    [Register ("NativeViewProvider", true)]
    public class NativeViewProvider : NSObject
    {
        /// <summary>
        /// Shares class_ptr with the static factory sends below.
        /// </summary>
        public override NativeHandle ClassHandle { get { return class_ptr; } }
        [BindingImpl (BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        [Export ("init")]
        public NativeViewProvider () :
            base (NSObjectFlag.Empty)
        {
            // Same direct-or-subclass test as in NativeTerminalLauncher: only the binding class
            // itself sends init directly.
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
            if (IsDirectBinding) {
                InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
            } else {
                InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
            }
        }
        [BindingImpl (BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected NativeViewProvider (NSObjectFlag t) : base (t)
        {
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected internal NativeViewProvider (NativeHandle handle) : base (handle)
        {
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
        }

        /// <summary>
        /// Each factory selector is cached once per type, as in the launcher.
        /// </summary>
        static readonly NativeHandle selCreatePropertiesPanelView_XHandle = Selector.GetHandle ("createPropertiesPanelView:");
        [Export ("createPropertiesPanelView:")]
        [BindingImpl (BindingImplOptions.Optimizable)]
        public static NSView CreatePropertiesPanelView (IPropertiesPanelAdapter adapter)
        {
            // Only the adapter's Handle crosses to native code; the managed adapter itself is
            // never passed.
            if (adapter is null)
                ThrowHelper.ThrowArgumentNullException (nameof (adapter));
            var nativeHandle = adapter.Handle;
            // A nil result from the native side becomes null rather than an NSView.
            var __ret = Runtime.GetNSObject<NSView> (Messaging.NativeHandle_objc_msgSend_NativeHandle (class_ptr, selCreatePropertiesPanelView_XHandle, nativeHandle));
            // Keeps the managed adapter reachable until the send has returned, so it cannot be
            // finalized and release its native object mid-call.
            GC.KeepAlive (adapter);
            return __ret;
        }
        static readonly NativeHandle selCreateRDPSessionView_XHandle = Selector.GetHandle ("createRDPSessionView:");
        [Export ("createRDPSessionView:")]
        [BindingImpl (BindingImplOptions.Optimizable)]
        public static NSView CreateRDPSessionView (IRdpSessionAdapter adapter)
        {
            if (adapter is null)
                ThrowHelper.ThrowArgumentNullException (nameof (adapter));
            var nativeHandle = adapter.Handle;
            var __ret = Runtime.GetNSObject<NSView> (Messaging.NativeHandle_objc_msgSend_NativeHandle (class_ptr, selCreateRDPSessionView_XHandle, nativeHandle));
            GC.KeepAlive (adapter);
            return __ret;
        }
        static readonly NativeHandle selCreateEmptyPanelViewXHandle = Selector.GetHandle ("createEmptyPanelView");
        [BindingImpl (BindingImplOptions.Optimizable)]
        public static NSView CreateEmptyPanelView {
            [Export ("createEmptyPanelView")]
            get {
                var __ret = Runtime.GetNSObject<NSView> (Messaging.NativeHandle_objc_msgSend (class_ptr, selCreateEmptyPanelViewXHandle));
                return __ret;
            }
        }
        static readonly NativeHandle selCreateWebSessionViewXHandle = Selector.GetHandle ("createWebSessionView");
        [BindingImpl (BindingImplOptions.Optimizable)]
        public static NSView CreateWebSessionView {
            [Export ("createWebSessionView")]
            get {
                var __ret = Runtime.GetNSObject<NSView> (Messaging.NativeHandle_objc_msgSend (class_ptr, selCreateWebSessionViewXHandle));
                return __ret;
            }
        }
        static readonly NativeHandle selCreateSSHGroupView_XHandle = Selector.GetHandle ("createSSHGroupView:");
        [Export ("createSSHGroupView:")]
        [BindingImpl (BindingImplOptions.Optimizable)]
        public static NSView CreateSSHGroupView (ISSHGroupAdapter adapter)
        {
            if (adapter is null)
                ThrowHelper.ThrowArgumentNullException (nameof (adapter));
            var nativeHandle = adapter.Handle;
            var __ret = Runtime.GetNSObject<NSView> (Messaging.NativeHandle_objc_msgSend_NativeHandle (class_ptr, selCreateSSHGroupView_XHandle, nativeHandle));
            GC.KeepAlive (adapter);
            return __ret;
        }
        /// <summary>
        /// Looked up by the native class name NativeViewProvider; ClassHandle and all the factories
        /// above depend on it.
        /// </summary>
        [BindingImpl (BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("NativeViewProvider");
    }
}
