/*
 * Wraps the native IViewAnimator Objective-C class so managed code can create it with a duration
 * and reaction value, queue animations of a named property on an NSView, and then commit them.
 * Each call converts its managed arguments to native handles, then sends the matching selector
 * with one of two dispatch modes. Direct mode sends to the object itself; the other sends to its
 * superclass. Any native strings or blocks created for a call are released again after the send
 * returns.
 */
using System;
using AppKit;
using CoreFoundation;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.Native
{
    /// <summary>
    /// Binds this managed type to the existing Objective-C class named IViewAnimator; the true
    /// argument marks it as a wrapper of that class rather than a new class to register.
    /// </summary>
    [Register ("IViewAnimator", true)]
    public unsafe class IViewAnimator : NSObject
    {
        /// <summary>
        /// Selector names as text; only the initializer name is used, as the label passed to
        /// InitializeHandle. Message sends use the cached handles below.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selAnimate_What_With_X = "animate:what:with:";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selAnimate_What_With_When_X = "animate:what:with:when:";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selAnimate_What_With_When_Completion_X = "animate:what:with:when:completion:";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selCommitAnimationsX = "commitAnimations";
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        const string selInitWithDuration_Reaction_X = "initWithDuration:reaction:";

        /// <summary>
        /// Resolved once when the type is initialized, so each message send reuses the selector
        /// handle instead of looking it up again.
        /// </summary>
        static readonly NativeHandle selAnimate_What_With_XHandle = Selector.GetHandle ("animate:what:with:");
        static readonly NativeHandle selAnimate_What_With_When_XHandle = Selector.GetHandle ("animate:what:with:when:");
        static readonly NativeHandle selAnimate_What_With_When_Completion_XHandle = Selector.GetHandle ("animate:what:with:when:completion:");
        static readonly NativeHandle selCommitAnimationsXHandle = Selector.GetHandle ("commitAnimations");
        static readonly NativeHandle selInitWithDuration_Reaction_XHandle = Selector.GetHandle ("initWithDuration:reaction:");

        /// <summary>
        /// Native class object for IViewAnimator; ClassHandle returns it, so instances are
        /// allocated as that native class.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("IViewAnimator");

        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public override NativeHandle ClassHandle {
            get { return class_ptr; }
        }

        /// <summary>
        /// Sends plain init to the newly allocated native object and adopts the handle it returns.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [Export ("init")]
        public IViewAnimator () : base (NSObjectFlag.Empty)
        {
            // True only when the runtime type lives in this binding's own assembly. A managed
            // subclass elsewhere may override these exported selectors, and sending to this.Handle
            // would re-enter that override. Those instances use objc_msgSendSuper so the native
            // IViewAnimator implementation runs.
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
            if (IsDirectBinding) {
                this.InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
            } else {
                this.InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
            }
        }

        /// <summary>
        /// Lets a subclass skip the native init here and run its own initializer; only the dispatch
        /// mode is set.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected IViewAnimator (NSObjectFlag t) : base (t)
        {
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
        }

        /// <summary>
        /// Wraps a native object that already exists, for example when the runtime surfaces one
        /// through Runtime.GetNSObject; no init message is sent.
        /// </summary>
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected internal IViewAnimator (NativeHandle handle) : base (handle)
        {
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
        }

        /// <summary>
        /// Initializes the native object through initWithDuration:reaction:. Both doubles pass
        /// through unchanged, with no range check on this side.
        /// </summary>
        [Export ("initWithDuration:reaction:")]
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public IViewAnimator (double duration, double reaction) : base (NSObjectFlag.Empty)
        {
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;

            if (IsDirectBinding) {
                // The selector name is passed alongside the returned handle so InitializeHandle
                // can name the initializer it came from.
                InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_Double_Double (this.Handle, selInitWithDuration_Reaction_XHandle, duration, reaction), selInitWithDuration_Reaction_X);
            } else {
                InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_Double_Double (this.SuperHandle, selInitWithDuration_Reaction_XHandle, duration, reaction), selInitWithDuration_Reaction_X);
            }
        }

        /// <summary>
        /// Sends animate:what:with:, passing the view, the name of what to animate as a native
        /// string, and the target value as an nfloat.
        /// </summary>
        [Export ("animate:what:with:")]
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual void Animate (NSView view, string what, nfloat value)
        {
            // Throws ArgumentNullException for a null view before any native string is created, so
            // nothing needs releasing on that path.
            var native_view = view.GetNonNullHandle (nameof (view));
            if (what is null)
                throw new ArgumentNullException (nameof (what));
            // Creates a native string that this method owns; the native side gets it only for the
            // duration of the send.
            var native_what = CFString.CreateNative (what);

            if (IsDirectBinding) {
                global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_nfloat (this.Handle, selAnimate_What_With_XHandle, native_view, native_what, value);
            } else {
                global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle_nfloat (this.SuperHandle, selAnimate_What_With_XHandle, native_view, native_what, value);
            }
            // Keeps the managed view wrapper reachable until the native call that used its raw
            // handle has returned.
            GC.KeepAlive (view);
            // Releases the string made by CFString.CreateNative; without this each call would
            // leave one native string behind.
            CFString.ReleaseNative (native_what);
        }

        /// <summary>
        /// Same as the three-argument form, with an extra 32-bit int when argument sent through
        /// animate:what:with:when:.
        /// </summary>
        [Export ("animate:what:with:when:")]
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual void Animate (NSView view, string what, nfloat value, int when)
        {
            var native_view = view.GetNonNullHandle (nameof (view));
            if (what is null)
                throw new ArgumentNullException (nameof (what));
            var native_what = CFString.CreateNative (what);

            if (IsDirectBinding) {
                global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_nfloat_int (this.Handle, selAnimate_What_With_When_XHandle, native_view, native_what, value, when);
            } else {
                global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle_nfloat_int (this.SuperHandle, selAnimate_What_With_When_XHandle, native_view, native_what, value, when);
            }
            GC.KeepAlive (view);
            CFString.ReleaseNative (native_what);
        }

        /// <summary>
        /// Variant that also passes a completion callback, wrapped as an Objective-C block.
        /// </summary>
        [Export ("animate:what:with:when:completion:")]
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual void Animate (NSView view, string what, nfloat value, int when, [global::ObjCRuntime.BlockProxy (typeof (global::ObjCRuntime.Trampolines.NIDAnimatorCompletion))] AnimatorCompletion completion)
        {
            var native_view = view.GetNonNullHandle (nameof (view));
            if (what is null)
                throw new ArgumentNullException (nameof (what));
            // Completion is checked before the native string and block exist, so these throws
            // leave nothing to clean up.
            if (completion is null)
                throw new ArgumentNullException (nameof (completion));
            var native_what = CFString.CreateNative (what);
            // Builds a block literal that calls the managed AnimatorCompletion delegate; it lives
            // on this method's stack.
            var block_completion = global::ObjCRuntime.Trampolines.SDAnimatorCompletion.CreateBlock (completion);
            try {
                // The native method receives the address of the stack block. By Objective-C block
                // rules, native code that keeps it past this call must copy it first.
                BlockLiteral* block_ptr_completion = &block_completion;
                if (IsDirectBinding) {
                    global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_nfloat_int_NativeHandle (this.Handle, selAnimate_What_With_When_Completion_XHandle, native_view, native_what, value, when, (NativeHandle) (IntPtr) block_ptr_completion);
                } else {
                    global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle_nfloat_int_NativeHandle (this.SuperHandle, selAnimate_What_With_When_Completion_XHandle, native_view, native_what, value, when, (NativeHandle) (IntPtr) block_ptr_completion);
                }
                GC.KeepAlive (view);
                CFString.ReleaseNative (native_what);
            } finally {
                // Disposes the block literal even if the send throws, releasing what it holds on
                // to for the delegate.
                block_completion.Dispose ();
            }
        }

        /// <summary>
        /// Sends commitAnimations with no arguments, using the same direct or superclass dispatch
        /// as the other instance calls.
        /// </summary>
        [Export ("commitAnimations")]
        [global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual void CommitAnimations ()
        {
            if (IsDirectBinding) {
                global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, selCommitAnimationsXHandle);
            } else {
                global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, selCommitAnimationsXHandle);
            }
        }
    }
}
