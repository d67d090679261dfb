/*
 * Binds a managed NSImageView subclass to the existing Objective-C class registered as
 * "IImageView". Each constructor first records whether the runtime type belongs to the same
 * assembly as Messaging.this_assembly. It then sends the matching init selector directly to the
 * object or, for a subclass declared elsewhere, to the superclass. Class and selector handles are
 * looked up once in static fields and reused.
 */
using System;
using System.ComponentModel;
using ApiDefinition;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.Native
{
	/// <summary>
	/// The second argument marks this type as a wrapper around an existing native class, not a new
	/// class to export.
	/// </summary>
	[Register ("IImageView", true)]
    public class IImageView : NSImageView
    {
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        const string selInitWithFrame_X = "initWithFrame:";

        /// <summary>
        /// Returning class_ptr makes the runtime treat instances as the native IImageView class.
        /// </summary>
        public override NativeHandle ClassHandle {
            get { return class_ptr; }
        }

        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        [Export ("init")]
        public IImageView () : base (NSObjectFlag.Empty)
        {
            // False for a subclass from another assembly, which then takes the objc_msgSendSuper
            // path below.
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
            if (IsDirectBinding) {
                InitializeHandle (Messaging.IntPtr_objc_msgSend (Handle, Selector.GetHandle ("init")), "init");
            } else {
                InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("init")), "init");
            }
        }

        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [DesignatedInitializer]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        [Export ("initWithCoder:")]
        public IImageView (NSCoder coder) : base (NSObjectFlag.Empty)
        {
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
            if (IsDirectBinding) {
                InitializeHandle (Messaging.IntPtr_objc_msgSend_IntPtr (Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
            } else {
                InitializeHandle (Messaging.IntPtr_objc_msgSendSuper_IntPtr (SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
            }
            // Keeps coder reachable until the native call that used its raw handle has returned.
            GC.KeepAlive (coder);
        }

        /// <summary>
        /// Sends no init message; passing NSObjectFlag.Empty lets a derived constructor create the
        /// native object itself.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected IImageView (NSObjectFlag t) : base (t)
        {
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
        }

        /// <summary>
        /// Wraps an already existing native object without sending any init message.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected internal IImageView (NativeHandle handle) : base (handle)
        {
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
        }

        [Export ("initWithFrame:")]
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public IImageView (CGRect frame) : base (NSObjectFlag.Empty)
        {
            IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
            if (IsDirectBinding) {
                InitializeHandle (Messaging.IntPtr_objc_msgSend_CGRect (Handle, selInitWithFrame_XHandle, frame), selInitWithFrame_X);
            } else {
                InitializeHandle (Messaging.IntPtr_objc_msgSendSuper_CGRect (SuperHandle, selInitWithFrame_XHandle, frame), selInitWithFrame_X);
            }
        }

        /// <summary>
        /// Resolved once and reused by every call to the CGRect constructor.
        /// </summary>
        static readonly NativeHandle selInitWithFrame_XHandle = Selector.GetHandle ("initWithFrame:");

        /// <summary>
        /// Looked up by class name once and returned by ClassHandle.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("IImageView");
    }
}
