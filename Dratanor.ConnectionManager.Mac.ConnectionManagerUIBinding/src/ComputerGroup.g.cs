// Generated-style counterpart of the native class ComputerGroup, which the binding generator input ConnectionManagerUIBinding.CertificateColorsComputerGroup.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Register ("ComputerGroup", true)]
	public unsafe partial class ComputerGroup : global::Foundation.NSObject {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("ComputerGroup");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected ComputerGroup (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal ComputerGroup (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("initWithName:computers:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public ComputerGroup (string name, string [] computers) : base (global::Foundation.NSObjectFlag.Empty)
		{
			var nsname = global::CoreFoundation.CFString.CreateNative (name);
			var nsa_computers = computers is null ? null : global::Foundation.NSArray.FromStrings (computers);
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithName:computers:"), nsname, global::ObjCRuntime.NativeObjectExtensions.GetHandle (nsa_computers)), "initWithName:computers:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithName:computers:"), nsname, global::ObjCRuntime.NativeObjectExtensions.GetHandle (nsa_computers)), "initWithName:computers:");
			}
			global::CoreFoundation.CFString.ReleaseNative (nsname);
			nsa_computers?.Dispose ();
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string Name {
			[global::Foundation.Export ("name")]
			get {
				string ret;
				if (IsDirectBinding) {
					ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("name")), releaseHandle: false)!;
				} else {
					ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("name")), releaseHandle: false)!;
				}
				return ret;
			}
			[global::Foundation.Export ("setName:")]
			set {
				var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setName:"), nsvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setName:"), nsvalue);
				}
				global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string [] Computers {
			[global::Foundation.Export ("computers")]
			get {
				string [] ret;
				if (IsDirectBinding) {
					ret = global::CoreFoundation.CFArray.StringArrayFromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("computers")), false)!;
				} else {
					ret = global::CoreFoundation.CFArray.StringArrayFromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("computers")), false)!;
				}
				return ret;
			}
			[global::Foundation.Export ("setComputers:")]
			set {
				var nsa_value = value is null ? null : global::Foundation.NSArray.FromStrings (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setComputers:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (nsa_value));
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setComputers:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (nsa_value));
				}
				nsa_value?.Dispose ();
			}
		}
	}
}
