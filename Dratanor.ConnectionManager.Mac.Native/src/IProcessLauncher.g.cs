// Generated-style counterpart of the native class IProcessLauncher, which the binding generator input IProcessLauncher.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.Native {
	[global::Foundation.Register ("IProcessLauncher", true)]
	public unsafe partial class IProcessLauncher : global::Foundation.NSObject {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("IProcessLauncher");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.Export ("init")]
		public IProcessLauncher () : base (global::Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected IProcessLauncher (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal IProcessLauncher (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("launchTask:arguments:fileToRun:appsToTrack:stopping:recording:allWindows:delegate:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static IProcessLauncher LaunchTask (string launchPath, string arguments, string fileToRun, global::Foundation.NSArray appsToTrack, bool stopping, bool recording, bool allWindows, global::Foundation.NSObject @delegate)
		{
			var nslaunchPath = global::CoreFoundation.CFString.CreateNative (launchPath);
			var nsarguments = global::CoreFoundation.CFString.CreateNative (arguments);
			var nsfileToRun = global::CoreFoundation.CFString.CreateNative (fileToRun);
			IProcessLauncher ret = global::ObjCRuntime.Runtime.GetNSObject<IProcessLauncher> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_bool_bool_bool_NativeHandle (class_ptr, global::ObjCRuntime.Selector.GetHandle ("launchTask:arguments:fileToRun:appsToTrack:stopping:recording:allWindows:delegate:"), nslaunchPath, nsarguments, nsfileToRun, global::ObjCRuntime.NativeObjectExtensions.GetHandle (appsToTrack), stopping ? (byte) 1 : (byte) 0, recording ? (byte) 1 : (byte) 0, allWindows ? (byte) 1 : (byte) 0, global::ObjCRuntime.NativeObjectExtensions.GetHandle (@delegate)), false)!;
			global::CoreFoundation.CFString.ReleaseNative (nslaunchPath);
			global::CoreFoundation.CFString.ReleaseNative (nsarguments);
			global::CoreFoundation.CFString.ReleaseNative (nsfileToRun);
			global::System.GC.KeepAlive (appsToTrack);
			global::System.GC.KeepAlive (@delegate);
			return ret;
		}

		[global::Foundation.Export ("activate")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void Activate ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("activate"));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("activate"));
			}
		}

		[global::Foundation.Export ("stop")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void Stop ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("stop"));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("stop"));
			}
		}

		[global::Foundation.Export ("startWatchDog")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static void StartWatchDog ()
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (class_ptr, global::ObjCRuntime.Selector.GetHandle ("startWatchDog"));
		}

		[global::Foundation.Export ("stopWatchDog")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static void StopWatchDog ()
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (class_ptr, global::ObjCRuntime.Selector.GetHandle ("stopWatchDog"));
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSObject Watchdog {
			[global::Foundation.Export ("watchdog")]
			get {
				global::Foundation.NSObject ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSObject> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("watchdog")), false)!;
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSObject> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("watchdog")), false)!;
				}
				return ret;
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSImage ScreenShot {
			[global::Foundation.Export ("screenShot")]
			get {
				global::AppKit.NSImage ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("screenShot")), false)!;
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("screenShot")), false)!;
				}
				return ret;
			}
		}
	}
}
