// Generated-style counterpart of the native class AuthorizationPrompt, which the binding generator input ConnectionManagerUIBinding.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Register ("AuthorizationPrompt", true)]
	public unsafe partial class AuthorizationPrompt : global::Foundation.NSObject {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("AuthorizationPrompt");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected AuthorizationPrompt (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal AuthorizationPrompt (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("initWithQuestion:answerCallBack:isSecret:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public AuthorizationPrompt (string question, global::System.Action<global::Foundation.NSString> answerCallBack, bool isSecret) : base (global::Foundation.NSObjectFlag.Empty)
		{
			var nsquestion = global::CoreFoundation.CFString.CreateNative (question);
			global::ObjCRuntime.BlockLiteral block_answerCallBack = global::ObjCRuntime.Trampolines.SDActionArity1V0.CreateNullableBlock (answerCallBack);
			global::ObjCRuntime.BlockLiteral* block_ptr_answerCallBack = answerCallBack is null ? null : &block_answerCallBack;
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_NativeHandle_bool (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithQuestion:answerCallBack:isSecret:"), nsquestion, (global::System.IntPtr) block_ptr_answerCallBack, isSecret ? (byte) 1 : (byte) 0), "initWithQuestion:answerCallBack:isSecret:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_bool (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithQuestion:answerCallBack:isSecret:"), nsquestion, (global::System.IntPtr) block_ptr_answerCallBack, isSecret ? (byte) 1 : (byte) 0), "initWithQuestion:answerCallBack:isSecret:");
			}
			global::CoreFoundation.CFString.ReleaseNative (nsquestion);
			block_answerCallBack.Dispose ();
		}
	}
}
