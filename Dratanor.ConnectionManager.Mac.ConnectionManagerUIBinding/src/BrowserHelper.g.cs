// Generated-style counterpart of the native class _TtC19ConnectionManagerUI13BrowserHelper, which the binding generator input ConnectionManagerUIBinding.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Register ("_TtC19ConnectionManagerUI13BrowserHelper", true)]
	public unsafe partial class BrowserHelper : global::Foundation.NSObject {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("_TtC19ConnectionManagerUI13BrowserHelper");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.Export ("init")]
		public BrowserHelper () : base (global::Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected BrowserHelper (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal BrowserHelper (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("openBrowserWithType:completion:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static void OpenBrowserWithType (BrowserType type, global::System.Action<bool, global::Foundation.NSError> completion)
		{
			global::ObjCRuntime.BlockLiteral block_completion = global::ObjCRuntime.Trampolines.SDActionArity2V0.CreateNullableBlock (completion);
			global::ObjCRuntime.BlockLiteral* block_ptr_completion = completion is null ? null : &block_completion;
			global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr_NativeHandle (class_ptr, global::ObjCRuntime.Selector.GetHandle ("openBrowserWithType:completion:"), (global::System.IntPtr) (long) type, (global::System.IntPtr) block_ptr_completion);
			block_completion.Dispose ();
		}

		[global::Foundation.Export ("openBrowserWithType:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static void OpenBrowserWithType (BrowserType type)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (class_ptr, global::ObjCRuntime.Selector.GetHandle ("openBrowserWithType:"), (global::System.IntPtr) (long) type);
		}
	}
}
