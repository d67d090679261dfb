// Generated-style counterpart of the native class SSHTerminalNSView, which the binding generator input SSHTerminalNSView.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Register ("SSHTerminalNSView", true)]
	public unsafe partial class SSHTerminalNSView : global::AppKit.NSView {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("SSHTerminalNSView");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected SSHTerminalNSView (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal SSHTerminalNSView (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("initWithFrame:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public SSHTerminalNSView (global::CoreGraphics.CGRect frameRect) : base (global::Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_CGRect (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithFrame:"), frameRect), "initWithFrame:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_CGRect (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithFrame:"), frameRect), "initWithFrame:");
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual nint Scrollback {
			[global::Foundation.Export ("scrollback")]
			get {
				nint ret;
				if (IsDirectBinding) {
					ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("scrollback"));
				} else {
					ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("scrollback"));
				}
				return ret;
			}
			[global::Foundation.Export ("setScrollback:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setScrollback:"), value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setScrollback:"), value);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool OptionAsMetaKey {
			[global::Foundation.Export ("optionAsMetaKey")]
			get {
				bool ret;
				if (IsDirectBinding) {
					ret = global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("optionAsMetaKey")) != 0;
				} else {
					ret = global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("optionAsMetaKey")) != 0;
				}
				return ret;
			}
			[global::Foundation.Export ("setOptionAsMetaKey:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setOptionAsMetaKey:"), value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setOptionAsMetaKey:"), value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::System.Action<global::Foundation.NSString> OnSend {
			[global::Foundation.Export ("onSend")]
			get {
				global::System.Action<global::Foundation.NSString> ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Trampolines.NIDActionArity1V0.Create (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("onSend")))!;
				} else {
					ret = global::ObjCRuntime.Trampolines.NIDActionArity1V0.Create (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("onSend")))!;
				}
				return ret;
			}
			[global::Foundation.Export ("setOnSend:")]
			set {
				global::ObjCRuntime.BlockLiteral block_value = global::ObjCRuntime.Trampolines.SDActionArity1V0.CreateNullableBlock (value);
				global::ObjCRuntime.BlockLiteral* block_ptr_value = value is null ? null : &block_value;
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setOnSend:"), (global::System.IntPtr) block_ptr_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setOnSend:"), (global::System.IntPtr) block_ptr_value);
				}
				block_value.Dispose ();
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::System.Action<nint, nint> OnResize {
			[global::Foundation.Export ("onResize")]
			get {
				global::System.Action<nint, nint> ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Trampolines.NIDActionArity2V1.Create (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("onResize")))!;
				} else {
					ret = global::ObjCRuntime.Trampolines.NIDActionArity2V1.Create (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("onResize")))!;
				}
				return ret;
			}
			[global::Foundation.Export ("setOnResize:")]
			set {
				global::ObjCRuntime.BlockLiteral block_value = global::ObjCRuntime.Trampolines.SDActionArity2V1.CreateNullableBlock (value);
				global::ObjCRuntime.BlockLiteral* block_ptr_value = value is null ? null : &block_value;
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setOnResize:"), (global::System.IntPtr) block_ptr_value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setOnResize:"), (global::System.IntPtr) block_ptr_value);
				}
				block_value.Dispose ();
			}
		}

		[global::Foundation.Export ("dataReceived:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void DataReceived (string data)
		{
			var nsdata = global::CoreFoundation.CFString.CreateNative (data);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("dataReceived:"), nsdata);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("dataReceived:"), nsdata);
			}
			global::CoreFoundation.CFString.ReleaseNative (nsdata);
		}

		[global::Foundation.Export ("sendCommand:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SendCommand (string text)
		{
			var nstext = global::CoreFoundation.CFString.CreateNative (text);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("sendCommand:"), nstext);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("sendCommand:"), nstext);
			}
			global::CoreFoundation.CFString.ReleaseNative (nstext);
		}

		[global::Foundation.Export ("sendCtrlShortcut:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SendCtrlShortcut (byte char_)
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_byte (this.Handle, global::ObjCRuntime.Selector.GetHandle ("sendCtrlShortcut:"), char_);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_byte (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("sendCtrlShortcut:"), char_);
			}
		}

		[global::Foundation.Export ("copyAction")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void CopyAction ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("copyAction"));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("copyAction"));
			}
		}

		[global::Foundation.Export ("pasteAction")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void PasteAction ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("pasteAction"));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("pasteAction"));
			}
		}

		[global::Foundation.Export ("selectAllAction")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SelectAllAction ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("selectAllAction"));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("selectAllAction"));
			}
		}

		[global::Foundation.Export ("setStyleWithFont:textColor:backgroundColor:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SetStyleWithFont (global::AppKit.NSFont font, global::AppKit.NSColor textColor, global::AppKit.NSColor backgroundColor)
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setStyleWithFont:textColor:backgroundColor:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (font), global::ObjCRuntime.NativeObjectExtensions.GetHandle (textColor), global::ObjCRuntime.NativeObjectExtensions.GetHandle (backgroundColor));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setStyleWithFont:textColor:backgroundColor:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (font), global::ObjCRuntime.NativeObjectExtensions.GetHandle (textColor), global::ObjCRuntime.NativeObjectExtensions.GetHandle (backgroundColor));
			}
			global::System.GC.KeepAlive (font);
			global::System.GC.KeepAlive (textColor);
			global::System.GC.KeepAlive (backgroundColor);
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSImage Snapshot {
			[global::Foundation.Export ("snapshot")]
			get {
				global::AppKit.NSImage ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("snapshot")), false)!;
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("snapshot")), false)!;
				}
				return ret;
			}
		}

		[global::Foundation.Export ("showAuthorizationPrompt")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void ShowAuthorizationPrompt ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("showAuthorizationPrompt"));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("showAuthorizationPrompt"));
			}
		}

		[global::Foundation.Export ("hideAuthorizationPrompt")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void HideAuthorizationPrompt ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("hideAuthorizationPrompt"));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("hideAuthorizationPrompt"));
			}
		}

		[global::Foundation.Export ("setAuthorizationPrompt:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SetAuthorizationPrompt (AuthorizationPrompt prompt)
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setAuthorizationPrompt:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (prompt));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setAuthorizationPrompt:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (prompt));
			}
			global::System.GC.KeepAlive (prompt);
		}
	}
}
