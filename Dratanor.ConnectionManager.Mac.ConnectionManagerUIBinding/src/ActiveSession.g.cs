// Generated-style counterpart of the native class ActiveSession, which the binding generator input ConnectionManagerUIBinding.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Register ("ActiveSession", true)]
	public unsafe partial class ActiveSession : global::Foundation.NSObject {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("ActiveSession");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected ActiveSession (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal ActiveSession (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("initWithSessionId:title:screenshot:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public ActiveSession (string sessionId, string title, global::AppKit.NSImage screenshot) : base (global::Foundation.NSObjectFlag.Empty)
		{
			var nssessionId = global::CoreFoundation.CFString.CreateNative (sessionId);
			var nstitle = global::CoreFoundation.CFString.CreateNative (title);
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithSessionId:title:screenshot:"), nssessionId, nstitle, global::ObjCRuntime.NativeObjectExtensions.GetHandle (screenshot)), "initWithSessionId:title:screenshot:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithSessionId:title:screenshot:"), nssessionId, nstitle, global::ObjCRuntime.NativeObjectExtensions.GetHandle (screenshot)), "initWithSessionId:title:screenshot:");
			}
			global::CoreFoundation.CFString.ReleaseNative (nssessionId);
			global::CoreFoundation.CFString.ReleaseNative (nstitle);
			global::System.GC.KeepAlive (screenshot);
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSImage Screenshot {
			[global::Foundation.Export ("screenshot")]
			get {
				global::AppKit.NSImage ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("screenshot")), false)!;
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("screenshot")), false)!;
				}
				return ret;
			}
			[global::Foundation.Export ("setScreenshot:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setScreenshot:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setScreenshot:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
				}
				global::System.GC.KeepAlive (value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string SessionId {
			[global::Foundation.Export ("sessionId")]
			get {
				string ret;
				if (IsDirectBinding) {
					ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("sessionId")), releaseHandle: false)!;
				} else {
					ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("sessionId")), releaseHandle: false)!;
				}
				return ret;
			}
			[global::Foundation.Export ("setSessionId:")]
			set {
				var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setSessionId:"), nsvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setSessionId:"), nsvalue);
				}
				global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string Title {
			[global::Foundation.Export ("title")]
			get {
				string ret;
				if (IsDirectBinding) {
					ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("title")), releaseHandle: false)!;
				} else {
					ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("title")), releaseHandle: false)!;
				}
				return ret;
			}
			[global::Foundation.Export ("setTitle:")]
			set {
				var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setTitle:"), nsvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setTitle:"), nsvalue);
				}
				global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			}
		}
	}
}
