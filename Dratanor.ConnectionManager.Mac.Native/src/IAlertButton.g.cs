// Generated-style counterpart of the native class IAlertButton, which the binding generator input IAlertButton.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.Native {
	[global::Foundation.Register ("IAlertButton", true)]
	public unsafe partial class IAlertButton : global::AppKit.NSButton {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("IAlertButton");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.Export ("init")]
		public IAlertButton () : base (global::Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected IAlertButton (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal IAlertButton (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("buttonWithFrame:target:action:keyEquivalent:title:type:superview:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static IAlertButton ButtonWithFrame (global::CoreGraphics.CGRect frame, global::Foundation.NSObject target, global::ObjCRuntime.Selector action, global::Foundation.NSString keyEquivalent, global::Foundation.NSString title, int type, global::AppKit.NSView superview)
		{
			IAlertButton ret = global::ObjCRuntime.Runtime.GetNSObject<IAlertButton> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_CGRect_NativeHandle_NativeHandle_NativeHandle_NativeHandle_int_NativeHandle (class_ptr, global::ObjCRuntime.Selector.GetHandle ("buttonWithFrame:target:action:keyEquivalent:title:type:superview:"), frame, global::ObjCRuntime.NativeObjectExtensions.GetHandle (target), action is null ? global::ObjCRuntime.NativeHandle.Zero : action.Handle, global::ObjCRuntime.NativeObjectExtensions.GetHandle (keyEquivalent), global::ObjCRuntime.NativeObjectExtensions.GetHandle (title), type, global::ObjCRuntime.NativeObjectExtensions.GetHandle (superview)), false)!;
			global::System.GC.KeepAlive (target);
			global::System.GC.KeepAlive (keyEquivalent);
			global::System.GC.KeepAlive (title);
			global::System.GC.KeepAlive (superview);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual int Time {
			[global::Foundation.Export ("time")]
			get {
				int ret;
				if (IsDirectBinding) {
					ret = global::ApiDefinition.Messaging.int_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("time"));
				} else {
					ret = global::ApiDefinition.Messaging.int_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("time"));
				}
				return ret;
			}
			[global::Foundation.Export ("setTime:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_int (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setTime:"), value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_int (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setTime:"), value);
				}
			}
		}
	}
}
