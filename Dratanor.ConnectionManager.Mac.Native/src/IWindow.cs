/*
 * Wraps the native IWindow class, an NSWindow subclass, exposing instance properties and
 * class-level calls. The instance properties are a tab control, a locker object, a waiting flag
 * and a window ID string; the class-level calls query and toggle full-screen state for a view,
 * read the current screen, and invoke initializeAppium. Instance members choose objc_msgSend or
 * objc_msgSendSuper through IsDirectBinding, while static members message the class object
 * directly. The Control and Locker accessors also store the last wrapper they saw in private
 * fields, which Dispose clears once the native handle is gone.
 */
using System;
using AppKit;
using CoreFoundation;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.Native
{
    /// <summary>
    /// Binds this type to the existing Objective-C class IWindow as a wrapper, not a new class
    /// registered from managed code.
    /// </summary>
    [Register ("IWindow", true)]
    public unsafe class IWindow : NSWindow
    {
        /// <summary>
        /// Selector names as text. The sends below use the handle fields, not these strings.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selControlX = "control";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selCurrentScreenX = "currentScreen";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selInitializeAppiumX = "initializeAppium";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selIsInFullScreenMode_X = "isInFullScreenMode:";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selLockerX = "locker";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selSetControl_X = "setControl:";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selSetLocker_X = "setLocker:";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selSetWaiting_X = "setWaiting:";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selSetWindowID_X = "setWindowID:";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selToggleFullScreenForView_Identifier_X = "toggleFullScreenForView:identifier:";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selViewTagInFullScreenModeX = "viewTagInFullScreenMode";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selWaitingX = "waiting";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selWindowIDX = "windowID";

        /// <summary>
        /// Each handle is looked up once at type initialization and reused for every send of that
        /// selector.
        /// </summary>
        static readonly NativeHandle selControlXHandle = Selector.GetHandle ("control");
        static readonly NativeHandle selCurrentScreenXHandle = Selector.GetHandle ("currentScreen");
        static readonly NativeHandle selInitializeAppiumXHandle = Selector.GetHandle ("initializeAppium");
        static readonly NativeHandle selIsInFullScreenMode_XHandle = Selector.GetHandle ("isInFullScreenMode:");
        static readonly NativeHandle selLockerXHandle = Selector.GetHandle ("locker");
        static readonly NativeHandle selSetControl_XHandle = Selector.GetHandle ("setControl:");
        static readonly NativeHandle selSetLocker_XHandle = Selector.GetHandle ("setLocker:");
        static readonly NativeHandle selSetWaiting_XHandle = Selector.GetHandle ("setWaiting:");
        static readonly NativeHandle selSetWindowID_XHandle = Selector.GetHandle ("setWindowID:");
        static readonly NativeHandle selToggleFullScreenForView_Identifier_XHandle = Selector.GetHandle ("toggleFullScreenForView:identifier:");
        static readonly NativeHandle selViewTagInFullScreenModeXHandle = Selector.GetHandle ("viewTagInFullScreenMode");
        static readonly NativeHandle selWaitingXHandle = Selector.GetHandle ("waiting");
        static readonly NativeHandle selWindowIDXHandle = Selector.GetHandle ("windowID");
        /// <summary>
        /// Hold the most recent managed wrappers read from or assigned to Control and Locker. Both
        /// are declared with non-retaining or copying semantics, and these fields keep the managed
        /// side reachable while this window lives.
        /// </summary>
        object? __mt_Control_var;
        object? __mt_Locker_var;

        /// <summary>
        /// Native class object for IWindow; static members send their messages straight to it.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("IWindow");

        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public override NativeHandle ClassHandle {
            get { return class_ptr; }
        }

        /// <summary>
        /// Sends init to the freshly allocated native window and adopts the returned handle.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [Export ("init")]
        public IWindow () : base (NSObjectFlag.Empty)
        {
            // When the runtime type comes from another assembly, objc_msgSendSuper is used so a
            // managed override of the same selector is not re-entered.
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
            if (IsDirectBinding) {
                this.InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
            } else {
                this.InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
            }
        }

        /// <summary>
        /// Designated initializer that restores a window from an NSCoder. coder.Handle is read
        /// directly, so a null coder throws NullReferenceException before any message is sent.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        [global::ObjCRuntime.DesignatedInitializer]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [Export ("initWithCoder:")]
        public IWindow (global::Foundation.NSCoder coder) : base (NSObjectFlag.Empty)
        {
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
            if (IsDirectBinding) {
                this.InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
            } else {
                this.InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
            }
            // Keeps the coder wrapper alive until initWithCoder: has finished with its handle.
            GC.KeepAlive (coder);
        }

        /// <summary>
        /// For subclasses that perform their own native initialization; only the dispatch mode is
        /// set here.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected IWindow (NSObjectFlag t) : base (t)
        {
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
        }

        /// <summary>
        /// Wraps an already existing native window handle without sending any initializer.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected internal IWindow (NativeHandle handle) : base (handle)
        {
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
        }

        /// <summary>
        /// Class method with no arguments or result, sent to the IWindow class object rather than
        /// to an instance.
        /// </summary>
        [Export ("initializeAppium")]
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public static void InitializeAppium ()
        {
            global::ApiDefinition.Messaging.void_objc_msgSend (class_ptr, selInitializeAppiumXHandle);
        }

        /// <summary>
        /// Asks the class whether the given view is in full-screen mode; a null view throws
        /// ArgumentNullException from GetNonNullHandle.
        /// </summary>
        [Export ("isInFullScreenMode:")]
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public static bool IsInFullScreenMode (NSView view)
        {
            var native_view = view.GetNonNullHandle (nameof (view));
            var retval = global::ApiDefinition.Messaging.bool_objc_msgSend_NativeHandle (class_ptr, selIsInFullScreenMode_XHandle, native_view);
            GC.KeepAlive (view);
            // The native BOOL arrives as a byte; any nonzero value counts as true.
            return retval != 0;
        }

        /// <summary>
        /// Class method that toggles full-screen for the view under the given identifier string.
        /// </summary>
        [Export ("toggleFullScreenForView:identifier:")]
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public static void ToggleFullScreenForView (NSView view, string identifier)
        {
            var native_view = view.GetNonNullHandle (nameof (view));
            // Native copy of the identifier, owned here and released right after the send and the
            // KeepAlive.
            var native_identifier = CFString.CreateNative (identifier);
            global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (class_ptr, selToggleFullScreenForView_Identifier_XHandle, native_view, native_identifier);
            GC.KeepAlive (view);
            CFString.ReleaseNative (native_identifier);
        }

        /// <summary>
        /// Tab control attached to the window, declared with assign semantics, so the native side
        /// does not retain it.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual ITabControl? Control {
            [Export ("control", ArgumentSemantic.Assign)]
            get {
                ITabControl? ret;
                if (IsDirectBinding) {
                    // Runtime.GetNSObject returns the existing managed wrapper for the handle or
                    // creates one; a nil result becomes null.
                    ret = Runtime.GetNSObject<ITabControl> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selControlXHandle));
                } else {
                    ret = Runtime.GetNSObject<ITabControl> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selControlXHandle));
                }
                // Flags the object as carrying managed state before the wrapper is stored, so the
                // runtime keeps this window's managed object paired with the native one.
                MarkDirty ();
                __mt_Control_var = ret;
                return ret;
            }
            [Export ("setControl:", ArgumentSemantic.Assign)]
            set {
                // GetHandle yields a zero handle for null, so assigning null clears the native
                // property instead of throwing.
                var native_value = value.GetHandle ();
                if (IsDirectBinding) {
                    global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetControl_XHandle, native_value);
                } else {
                    global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetControl_XHandle, native_value);
                }
                GC.KeepAlive (value);
                MarkDirty ();
                // Stored after the send so the assigned control stays reachable even though the
                // native property does not retain it.
                __mt_Control_var = value;
            }
        }

        /// <summary>
        /// Class-level property; null when the native class returns nil.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public static NSScreen? CurrentScreen {
            [Export ("currentScreen", ArgumentSemantic.Assign)]
            get {
                return Runtime.GetNSObject<NSScreen> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, selCurrentScreenXHandle));
            }
        }

        /// <summary>
        /// Arbitrary native object with copy semantics; the getter and setter cache the wrapper in
        /// the same way as Control.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual NSObject? Locker {
            [Export ("locker", ArgumentSemantic.Copy)]
            get {
                NSObject? ret;
                if (IsDirectBinding) {
                    ret = Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selLockerXHandle));
                } else {
                    ret = Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selLockerXHandle));
                }
                MarkDirty ();
                __mt_Locker_var = ret;
                return ret;
            }
            [Export ("setLocker:", ArgumentSemantic.Copy)]
            set {
                var native_value = value.GetHandle ();
                if (IsDirectBinding) {
                    global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetLocker_XHandle, native_value);
                } else {
                    global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetLocker_XHandle, native_value);
                }
                GC.KeepAlive (value);
                MarkDirty ();
                __mt_Locker_var = value;
            }
        }

        /// <summary>
        /// Class-level string read without taking ownership, hence releaseHandle false; the
        /// null-forgiving operator adds no runtime check.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public static string ViewTagInFullScreenMode {
            [Export ("viewTagInFullScreenMode", ArgumentSemantic.Assign)]
            get {
                return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, selViewTagInFullScreenModeXHandle), releaseHandle : false)!;
            }
        }

        /// <summary>
        /// Boolean exchanged as a byte in both directions, with no cached managed state.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual bool Waiting {
            [Export ("waiting")]
            get {
                byte retval;
                if (IsDirectBinding) {
                    retval = global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selWaitingXHandle);
                } else {
                    retval = global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selWaitingXHandle);
                }
                return retval != 0;
            }
            [Export ("setWaiting:")]
            set {
                if (IsDirectBinding) {
                    // True is sent as 1 and false as 0, matching the native BOOL encoding.
                    global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetWaiting_XHandle, value ? (byte) 1 : (byte) 0);
                } else {
                    global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetWaiting_XHandle, value ? (byte) 1 : (byte) 0);
                }
            }
        }

        /// <summary>
        /// String property with copy semantics; the getter reads the native string without
        /// releasing it.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual string WindowID {
            [Export ("windowID", ArgumentSemantic.Copy)]
            get {
                string? ret;
                if (IsDirectBinding) {
                    ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selWindowIDXHandle), releaseHandle : false);
                } else {
                    ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selWindowIDXHandle), releaseHandle : false);
                }
                return ret!;
            }
            [Export ("setWindowID:", ArgumentSemantic.Copy)]
            set {
                // Null is rejected before a native string is created, so the throw leaves nothing
                // to release.
                if (value is null)
                    throw new ArgumentNullException (nameof (value));
                // Created here and released once the setter message has been sent.
                var native_value = CFString.CreateNative (value);
                if (IsDirectBinding) {
                    global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetWindowID_XHandle, native_value);
                } else {
                    global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetWindowID_XHandle, native_value);
                }
                CFString.ReleaseNative (native_value);
            }
        }

        /// <summary>
        /// Drops the cached Control and Locker wrappers only when base disposal has cleared the
        /// native handle; if the handle remains, the references are kept.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        protected override void Dispose (bool disposing)
        {
            base.Dispose (disposing);
            if (Handle == IntPtr.Zero) {
                __mt_Control_var = null;
                __mt_Locker_var = null;
            }
        }
    }
}
