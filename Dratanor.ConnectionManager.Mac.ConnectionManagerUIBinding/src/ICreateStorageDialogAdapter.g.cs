// Generated-style counterpart of the CreateStorageDialogAdapter protocol, which the binding generator input CreateStorageDialogAdapter.Header.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Protocol (Name = "CreateStorageDialogAdapter")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CreateNew", Selector = "CreateNew", PropertyType = typeof (bool), GetterSelector = "CreateNew", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "HasCancelButton", Selector = "HasCancelButton", PropertyType = typeof (bool), GetterSelector = "HasCancelButton", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ErrorMessage", Selector = "ErrorMessage", PropertyType = typeof (string), GetterSelector = "ErrorMessage", SetterSelector = "setErrorMessage:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "HasErrors", Selector = "HasErrors", PropertyType = typeof (bool), GetterSelector = "HasErrors", SetterSelector = "setHasErrors:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "EditableFolderPath", Selector = "EditableFolderPath", PropertyType = typeof (bool), GetterSelector = "EditableFolderPath", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "DataFolder", Selector = "DataFolder", PropertyType = typeof (string), GetterSelector = "DataFolder", SetterSelector = "setDataFolder:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "BackUpFile", Selector = "BackUpFile", PropertyType = typeof (string), GetterSelector = "BackUpFile", SetterSelector = "setBackUpFile:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CreateButtonEnabled", Selector = "CreateButtonEnabled", PropertyType = typeof (bool), GetterSelector = "CreateButtonEnabled", SetterSelector = "setCreateButtonEnabled:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Interactor", Selector = "interactor", PropertyType = typeof (ICreateStorageInteractor), GetterSelector = "interactor", SetterSelector = "setInteractor:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnCancel", Selector = "onCancel")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnCreateStorage", Selector = "onCreateStorage")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "SetPassword", Selector = "setPassword:", ParameterType = new global::System.Type [] { typeof (SecStrHandle) }, ParameterByRef = new bool [] { false })]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "SetConfirmPassword", Selector = "setConfirmPassword:", ParameterType = new global::System.Type [] { typeof (SecStrHandle) }, ParameterByRef = new bool [] { false })]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "StateChanged", Selector = "stateChanged")]
	public interface ICreateStorageDialogAdapter : global::ObjCRuntime.INativeObject, global::System.IDisposable {
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool CreateNew {
			[global::Foundation.Export ("CreateNew")]
			get {
				return _GetCreateNew (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetCreateNew (ICreateStorageDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("CreateNew")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool HasCancelButton {
			[global::Foundation.Export ("HasCancelButton")]
			get {
				return _GetHasCancelButton (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetHasCancelButton (ICreateStorageDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("HasCancelButton")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string ErrorMessage {
			[global::Foundation.Export ("ErrorMessage")]
			get {
				return _GetErrorMessage (this);
			}
			[global::Foundation.Export ("setErrorMessage:")]
			set {
				_SetErrorMessage (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetErrorMessage (ICreateStorageDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("ErrorMessage")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetErrorMessage (ICreateStorageDialogAdapter This, string value)
		{
			var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setErrorMessage:"), nsvalue);
			global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool HasErrors {
			[global::Foundation.Export ("HasErrors")]
			get {
				return _GetHasErrors (this);
			}
			[global::Foundation.Export ("setHasErrors:")]
			set {
				_SetHasErrors (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetHasErrors (ICreateStorageDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("HasErrors")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetHasErrors (ICreateStorageDialogAdapter This, bool value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_bool (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setHasErrors:"), value ? (byte) 1 : (byte) 0);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool EditableFolderPath {
			[global::Foundation.Export ("EditableFolderPath")]
			get {
				return _GetEditableFolderPath (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetEditableFolderPath (ICreateStorageDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("EditableFolderPath")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string DataFolder {
			[global::Foundation.Export ("DataFolder")]
			get {
				return _GetDataFolder (this);
			}
			[global::Foundation.Export ("setDataFolder:")]
			set {
				_SetDataFolder (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetDataFolder (ICreateStorageDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("DataFolder")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetDataFolder (ICreateStorageDialogAdapter This, string value)
		{
			var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setDataFolder:"), nsvalue);
			global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string BackUpFile {
			[global::Foundation.Export ("BackUpFile")]
			get {
				return _GetBackUpFile (this);
			}
			[global::Foundation.Export ("setBackUpFile:")]
			set {
				_SetBackUpFile (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetBackUpFile (ICreateStorageDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("BackUpFile")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetBackUpFile (ICreateStorageDialogAdapter This, string value)
		{
			var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setBackUpFile:"), nsvalue);
			global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool CreateButtonEnabled {
			[global::Foundation.Export ("CreateButtonEnabled")]
			get {
				return _GetCreateButtonEnabled (this);
			}
			[global::Foundation.Export ("setCreateButtonEnabled:")]
			set {
				_SetCreateButtonEnabled (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetCreateButtonEnabled (ICreateStorageDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("CreateButtonEnabled")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetCreateButtonEnabled (ICreateStorageDialogAdapter This, bool value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_bool (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setCreateButtonEnabled:"), value ? (byte) 1 : (byte) 0);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		ICreateStorageInteractor Interactor {
			[global::Foundation.Export ("interactor")]
			get {
				return _GetInteractor (this);
			}
			[global::Foundation.Export ("setInteractor:")]
			set {
				_SetInteractor (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static ICreateStorageInteractor _GetInteractor (ICreateStorageDialogAdapter This)
		{
			var ret = global::ObjCRuntime.Runtime.GetINativeObject<ICreateStorageInteractor> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("interactor")), false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetInteractor (ICreateStorageDialogAdapter This, ICreateStorageInteractor value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setInteractor:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
			global::System.GC.KeepAlive (value);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onCancel")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnCancel () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnCancel (ICreateStorageDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onCancel"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onCreateStorage")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnCreateStorage () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnCreateStorage (ICreateStorageDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onCreateStorage"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("setPassword:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void SetPassword (SecStrHandle handle) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetPassword (ICreateStorageDialogAdapter This, SecStrHandle handle)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setPassword:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (handle));
			global::System.GC.KeepAlive (handle);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("setConfirmPassword:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void SetConfirmPassword (SecStrHandle handle) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetConfirmPassword (ICreateStorageDialogAdapter This, SecStrHandle handle)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setConfirmPassword:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (handle));
			global::System.GC.KeepAlive (handle);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("stateChanged")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void StateChanged () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _StateChanged (ICreateStorageDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("stateChanged"));
			global::System.GC.KeepAlive (This);
		}
	}
}
