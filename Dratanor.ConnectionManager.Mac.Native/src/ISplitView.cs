/*
 * Exposes a native split-view class registered as ISplitView, a subclass of NSSplitView, to
 * managed code. Each public constructor first sets IsDirectBinding. It then sends an init message
 * either to the object itself or, for managed subclasses declared in another assembly, to its
 * superclass, and adopts the returned pointer as this wrapper's handle. The two static factory
 * methods wrap native instances that already exist, and no init message is sent for them.
 */
using System;
using ObjCRuntime;
using CoreFoundation;
using CoreGraphics;
using Foundation;
using AppKit;
using CoreAnimation;
using CoreLocation;
using Network;
using ModelIO;
using SceneKit;
using QuartzCore;

#nullable enable

namespace Dratanor.ConnectionManager.Mac.Native;

[global::Foundation.Register ("ISplitView", true)]
public class ISplitView : global::AppKit.NSSplitView {
	/// <summary>
	/// Resolved once, because initWithFrame: is sent from the frame constructor; the init and
	/// initWithCoder: selectors are instead looked up on each call.
	/// </summary>
	static readonly NativeHandle selInitWithFrame_XHandle = Selector.GetHandle ("initWithFrame:");
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)] static readonly NativeHandle class_ptr = Class.GetHandle ("ISplitView");

	/// <summary>
	/// Returns the native class looked up once at load; the runtime reads it to know which native
	/// class backs this wrapper.
	/// </summary>
	public override NativeHandle ClassHandle {
		get { return class_ptr; }
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	[global::Foundation.Export ("init")]
	public ISplitView () : base (NSObjectFlag.Empty)
	{
		// True only when the object's exact type is declared in the same assembly as the messaging
		// helpers. A subclass from another assembly may register its own native class with
		// overridden methods, so its messages go through objc_msgSendSuper to reach this class's
		// implementation instead of looping back into the override.
		IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		if (IsDirectBinding) {
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
		} else {
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
		}
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	[global::ObjCRuntime.DesignatedInitializer]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	[global::Foundation.Export ("initWithCoder:")]
	public ISplitView (global::Foundation.NSCoder coder) : base (NSObjectFlag.Empty)
	{
		IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		if (IsDirectBinding) {
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
		} else {
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
		}
		// Only the raw handle was passed, so this keeps coder from being collected before the
		// native call returns.
		GC.KeepAlive (coder);
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected ISplitView (NSObjectFlag t) : base (t)
	{
		IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected internal ISplitView (NativeHandle handle) : base (handle)
	{
		IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
	}

	[global::Foundation.Export ("initWithFrame:")]
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public ISplitView (global::CoreGraphics.CGRect frame) : base (NSObjectFlag.Empty)
	{
		IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		if (IsDirectBinding) {
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_CGRect (this.Handle, selInitWithFrame_XHandle, frame), "initWithFrame:");
		} else {
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_CGRect (this.SuperHandle, selInitWithFrame_XHandle, frame), "initWithFrame:");
		}
	}

	// Constructor used by FromObject
	public static NSObject _Xamarin_ConstructNSObject (NativeHandle nativeHandle)
	{
		// Wraps an already existing native object through the handle constructor; no init message
		// is sent.
		return new ISplitView (nativeHandle);
	}

	// Constructor used by FromObject
	public static INativeObject _Xamarin_ConstructINativeObject (NativeHandle nativeHandle, bool owns)
	{
		var ret = new ISplitView (nativeHandle);
		// When owns is true the caller hands over a reference it holds; that reference is released
		// here so the native object is not retained twice for one wrapper.
		if (ret is not null && owns)
			ObjCRuntime.Runtime.TryReleaseINativeObject (ret);
		return ret;
	}

}
