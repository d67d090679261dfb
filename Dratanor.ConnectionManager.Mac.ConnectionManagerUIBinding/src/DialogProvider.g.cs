// Generated-style counterpart of the native class DialogProvider, which the binding generator input
// DialogProvider.cs only describes (that file is left out of the build). Same form as the generated
// classes beside it; the error comes back through a pointer to a handle, as generated out
// parameters do.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Register ("DialogProvider", true)]
	public unsafe partial class DialogProvider : global::Foundation.NSObject {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("DialogProvider");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected DialogProvider (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal DialogProvider (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("showDialog::waitUntilDone:error:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static bool ShowDialog (global::Foundation.NSObject adapter, global::AppKit.NSWindow window, bool waitUntilDone, out global::Foundation.NSError error)
		{
			global::System.IntPtr errorValue = global::System.IntPtr.Zero;
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend_NativeHandle_NativeHandle_bool_IntPtr (class_ptr, global::ObjCRuntime.Selector.GetHandle ("showDialog::waitUntilDone:error:"), global::ObjCRuntime.NativeObjectExtensions.GetNonNullHandle (adapter, nameof (adapter)), global::ObjCRuntime.NativeObjectExtensions.GetHandle (window), waitUntilDone ? (byte) 1 : (byte) 0, (global::System.IntPtr) (&errorValue));
			error = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSError> (errorValue)!;
			global::System.GC.KeepAlive (adapter);
			global::System.GC.KeepAlive (window);
			return ret != 0;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static global::AppKit.NSWindow CreateWindow {
			[global::Foundation.Export ("createWindow")]
			get {
				return global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSWindow> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, global::ObjCRuntime.Selector.GetHandle ("createWindow")), false)!;
			}
		}
	}
}
