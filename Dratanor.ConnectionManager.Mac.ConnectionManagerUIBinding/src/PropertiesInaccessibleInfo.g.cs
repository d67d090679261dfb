// Generated-style counterpart of the native class PropertiesInaccessibleInfo, which the binding generator input ApiDefinition.PropertiesInaccessibleInfoAndPasswordDialog.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Register ("PropertiesInaccessibleInfo", true)]
	public unsafe partial class PropertiesInaccessibleInfo : global::Foundation.NSObject {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("PropertiesInaccessibleInfo");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.Export ("init")]
		public PropertiesInaccessibleInfo () : base (global::Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected PropertiesInaccessibleInfo (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal PropertiesInaccessibleInfo (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string [] Messages {
			[global::Foundation.Export ("messages")]
			get {
				string [] ret;
				if (IsDirectBinding) {
					ret = global::CoreFoundation.CFArray.StringArrayFromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("messages")), false)!;
				} else {
					ret = global::CoreFoundation.CFArray.StringArrayFromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("messages")), false)!;
				}
				return ret;
			}
			[global::Foundation.Export ("setMessages:")]
			set {
				var nsa_value = value is null ? null : global::Foundation.NSArray.FromStrings (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setMessages:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (nsa_value));
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setMessages:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (nsa_value));
				}
				nsa_value?.Dispose ();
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

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::System.Action ButtonAction {
			[global::Foundation.Export ("buttonAction")]
			get {
				global::System.Action ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Trampolines.NIDAction.Create (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("buttonAction")))!;
				} else {
					ret = global::ObjCRuntime.Trampolines.NIDAction.Create (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("buttonAction")))!;
				}
				return ret;
			}
			[global::Foundation.Export ("setButtonAction:")]
			set {
				global::ObjCRuntime.BlockLiteral block_value = global::ObjCRuntime.Trampolines.SDAction.CreateNullableBlock (value);
				global::ObjCRuntime.BlockLiteral* block_ptr_value = value is null ? null : &block_value;
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setButtonAction:"), (global::System.IntPtr) block_ptr_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setButtonAction:"), (global::System.IntPtr) block_ptr_value);
				}
				block_value.Dispose ();
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string ButtonTitle {
			[global::Foundation.Export ("buttonTitle")]
			get {
				string ret;
				if (IsDirectBinding) {
					ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("buttonTitle")), releaseHandle: false)!;
				} else {
					ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("buttonTitle")), releaseHandle: false)!;
				}
				return ret;
			}
			[global::Foundation.Export ("setButtonTitle:")]
			set {
				var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setButtonTitle:"), nsvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setButtonTitle:"), nsvalue);
				}
				global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual CheckedOutByOtherUserInfo CheckedOutInfo {
			[global::Foundation.Export ("checkedOutInfo")]
			get {
				CheckedOutByOtherUserInfo ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<CheckedOutByOtherUserInfo> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("checkedOutInfo")), false)!;
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<CheckedOutByOtherUserInfo> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("checkedOutInfo")), false)!;
				}
				return ret;
			}
			[global::Foundation.Export ("setCheckedOutInfo:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setCheckedOutInfo:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setCheckedOutInfo:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
				}
				global::System.GC.KeepAlive (value);
			}
		}
	}
}
