// Generated-style binding of the native class IPanel of the app's widget framework. No file in the
// tree binds it; the members and their message shapes are the ones the app calls (ExplorerViewController),
// sent through entry points of this assembly's Messaging that nothing else used.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.Native {
	[global::Foundation.Register ("IPanel", true)]
	public unsafe partial class IPanel : global::AppKit.NSView {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("IPanel");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected IPanel (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal IPanel (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("initWithFrame:items:delegate:button:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public IPanel (global::CoreGraphics.CGRect frame, global::Foundation.NSArray items, global::Foundation.NSObject @delegate, global::AppKit.NSButton button) : base (global::Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_CGRect_NativeHandle_NativeHandle_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithFrame:items:delegate:button:"), frame, global::ObjCRuntime.NativeObjectExtensions.GetHandle (items), global::ObjCRuntime.NativeObjectExtensions.GetHandle (@delegate), global::ObjCRuntime.NativeObjectExtensions.GetHandle (button)), "initWithFrame:items:delegate:button:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_CGRect_NativeHandle_NativeHandle_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithFrame:items:delegate:button:"), frame, global::ObjCRuntime.NativeObjectExtensions.GetHandle (items), global::ObjCRuntime.NativeObjectExtensions.GetHandle (@delegate), global::ObjCRuntime.NativeObjectExtensions.GetHandle (button)), "initWithFrame:items:delegate:button:");
			}
			global::System.GC.KeepAlive (items);
			global::System.GC.KeepAlive (@delegate);
			global::System.GC.KeepAlive (button);
		}

		[global::Foundation.Export ("setSelected:info:template:commands:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SetSelected (int state, global::Foundation.NSString info, int template, int commands)
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_int_NativeHandle_int_int (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setSelected:info:template:commands:"), state, global::ObjCRuntime.NativeObjectExtensions.GetHandle (info), template, commands);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_int_NativeHandle_int_int (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setSelected:info:template:commands:"), state, global::ObjCRuntime.NativeObjectExtensions.GetHandle (info), template, commands);
			}
			global::System.GC.KeepAlive (info);
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSArray Items {
			[global::Foundation.Export ("items")]
			get {
				global::Foundation.NSArray ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSArray> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("items")), false)!;
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSArray> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("items")), false)!;
				}
				return ret;
			}
			[global::Foundation.Export ("setItems:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setItems:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setItems:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
				}
				global::System.GC.KeepAlive (value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSPopUpButton Button {
			[global::Foundation.Export ("button")]
			get {
				global::AppKit.NSPopUpButton ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSPopUpButton> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("button")), false)!;
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSPopUpButton> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("button")), false)!;
				}
				return ret;
			}
		}
	}
}
