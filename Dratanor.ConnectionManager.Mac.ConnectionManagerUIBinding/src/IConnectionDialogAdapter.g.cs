// Generated-style counterpart of the ConnectionDialogAdapter protocol, which the binding generator input ConnectionDialogAdapter.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Protocol (Name = "ConnectionDialogAdapter")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Interactor", Selector = "interactor", PropertyType = typeof (IConnectionDialogInteractor), GetterSelector = "interactor", SetterSelector = "setInteractor:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Title", Selector = "title", PropertyType = typeof (string), GetterSelector = "title", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CurrentStep", Selector = "currentStep", PropertyType = typeof (VaultCreatingStep), GetterSelector = "currentStep", SetterSelector = "setCurrentStep:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ConnectionName", Selector = "connectionName", PropertyType = typeof (string), GetterSelector = "connectionName", SetterSelector = "setConnectionName:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ConnectionUrl", Selector = "connectionUrl", PropertyType = typeof (string), GetterSelector = "connectionUrl", SetterSelector = "setConnectionUrl:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "AuthType", Selector = "authType", PropertyType = typeof (VaultType), GetterSelector = "authType", SetterSelector = "setAuthType:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "AuthTypes", Selector = "authTypes", PropertyType = typeof (global::Foundation.NSNumber []), GetterSelector = "authTypes", SetterSelector = "setAuthTypes:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Username", Selector = "username", PropertyType = typeof (string), GetterSelector = "username", SetterSelector = "setUsername:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "PasswordHandle", Selector = "passwordHandle", PropertyType = typeof (SecStrHandle), GetterSelector = "passwordHandle", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Domain", Selector = "domain", PropertyType = typeof (string), GetterSelector = "domain", SetterSelector = "setDomain:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "TwoFactorAuthType", Selector = "twoFactorAuthType", PropertyType = typeof (TwoFactorAuthType), GetterSelector = "twoFactorAuthType", SetterSelector = "setTwoFactorAuthType:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "PinCode", Selector = "pinCode", PropertyType = typeof (string), GetterSelector = "pinCode", SetterSelector = "setPinCode:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "StoreCredentials", Selector = "storeCredentials", PropertyType = typeof (bool), GetterSelector = "storeCredentials", SetterSelector = "setStoreCredentials:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "DisableStoreCredentials", Selector = "disableStoreCredentials", PropertyType = typeof (bool), GetterSelector = "disableStoreCredentials", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsLaunchAutomatically", Selector = "isLaunchAutomatically", PropertyType = typeof (bool), GetterSelector = "isLaunchAutomatically", SetterSelector = "setIsLaunchAutomatically:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CorrectSecretServerVersion", Selector = "correctSecretServerVersion", PropertyType = typeof (bool), GetterSelector = "correctSecretServerVersion", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsLoading", Selector = "isLoading", PropertyType = typeof (bool), GetterSelector = "isLoading", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ErrorMessage", Selector = "errorMessage", PropertyType = typeof (string), GetterSelector = "errorMessage", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "HasErrors", Selector = "hasErrors", PropertyType = typeof (bool), GetterSelector = "hasErrors", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsPlatformLogin", Selector = "isPlatformLogin", PropertyType = typeof (bool), GetterSelector = "isPlatformLogin", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "SelectAllTemplates", Selector = "selectAllTemplates", PropertyType = typeof (bool), GetterSelector = "selectAllTemplates", SetterSelector = "setSelectAllTemplates:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "TemplateFilter", Selector = "templateFilter", PropertyType = typeof (string), GetterSelector = "templateFilter", SetterSelector = "setTemplateFilter:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "FilteredTemplates", Selector = "filteredTemplates", PropertyType = typeof (SecretTemplate []), GetterSelector = "filteredTemplates", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ShowBackButton", Selector = "showBackButton", PropertyType = typeof (bool), GetterSelector = "showBackButton", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CanGoNext", Selector = "canGoNext", PropertyType = typeof (bool), GetterSelector = "canGoNext", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CanConnect", Selector = "canConnect", PropertyType = typeof (bool), GetterSelector = "canConnect", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CanFinish", Selector = "canFinish", PropertyType = typeof (bool), GetterSelector = "canFinish", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsAutoCloseBrowserLogin", Selector = "isAutoCloseBrowserLogin", PropertyType = typeof (bool), GetterSelector = "isAutoCloseBrowserLogin", SetterSelector = "setIsAutoCloseBrowserLogin:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "SetPassword", Selector = "setPassword:", ParameterType = new global::System.Type [] { typeof (SecStrHandle) }, ParameterByRef = new bool [] { false })]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "ToggleTemplate", Selector = "toggleTemplate:", ParameterType = new global::System.Type [] { typeof (SecretTemplate) }, ParameterByRef = new bool [] { false })]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "ToggleAllFilteredTemplates", Selector = "toggleAllFilteredTemplates:", ParameterType = new global::System.Type [] { typeof (bool) }, ParameterByRef = new bool [] { false })]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnCancel", Selector = "onCancel")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnNext", Selector = "onNext")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnBack", Selector = "onBack")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnFinish", Selector = "onFinish")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnConnect", Selector = "onConnect")]
	public interface IConnectionDialogAdapter : global::ObjCRuntime.INativeObject, global::System.IDisposable {
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		IConnectionDialogInteractor Interactor {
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
		internal static IConnectionDialogInteractor _GetInteractor (IConnectionDialogAdapter This)
		{
			var ret = global::ObjCRuntime.Runtime.GetINativeObject<IConnectionDialogInteractor> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("interactor")), false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetInteractor (IConnectionDialogAdapter This, IConnectionDialogInteractor value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setInteractor:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
			global::System.GC.KeepAlive (value);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Title {
			[global::Foundation.Export ("title")]
			get {
				return _GetTitle (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetTitle (IConnectionDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("title")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		VaultCreatingStep CurrentStep {
			[global::Foundation.Export ("currentStep")]
			get {
				return _GetCurrentStep (this);
			}
			[global::Foundation.Export ("setCurrentStep:")]
			set {
				_SetCurrentStep (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static VaultCreatingStep _GetCurrentStep (IConnectionDialogAdapter This)
		{
			var ret = (VaultCreatingStep) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("currentStep"));
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetCurrentStep (IConnectionDialogAdapter This, VaultCreatingStep value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setCurrentStep:"), (global::System.IntPtr) (long) value);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string ConnectionName {
			[global::Foundation.Export ("connectionName")]
			get {
				return _GetConnectionName (this);
			}
			[global::Foundation.Export ("setConnectionName:")]
			set {
				_SetConnectionName (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetConnectionName (IConnectionDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("connectionName")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetConnectionName (IConnectionDialogAdapter This, string value)
		{
			var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setConnectionName:"), nsvalue);
			global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string ConnectionUrl {
			[global::Foundation.Export ("connectionUrl")]
			get {
				return _GetConnectionUrl (this);
			}
			[global::Foundation.Export ("setConnectionUrl:")]
			set {
				_SetConnectionUrl (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetConnectionUrl (IConnectionDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("connectionUrl")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetConnectionUrl (IConnectionDialogAdapter This, string value)
		{
			var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setConnectionUrl:"), nsvalue);
			global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		VaultType AuthType {
			[global::Foundation.Export ("authType")]
			get {
				return _GetAuthType (this);
			}
			[global::Foundation.Export ("setAuthType:")]
			set {
				_SetAuthType (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static VaultType _GetAuthType (IConnectionDialogAdapter This)
		{
			var ret = (VaultType) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("authType"));
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetAuthType (IConnectionDialogAdapter This, VaultType value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setAuthType:"), (global::System.IntPtr) (long) value);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		global::Foundation.NSNumber [] AuthTypes {
			[global::Foundation.Export ("authTypes")]
			get {
				return _GetAuthTypes (this);
			}
			[global::Foundation.Export ("setAuthTypes:")]
			set {
				_SetAuthTypes (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static global::Foundation.NSNumber [] _GetAuthTypes (IConnectionDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFArray.ArrayFromHandle<global::Foundation.NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("authTypes")), false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetAuthTypes (IConnectionDialogAdapter This, global::Foundation.NSNumber [] value)
		{
			var nsa_value = value is null ? null : global::Foundation.NSArray.FromNSObjects (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setAuthTypes:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (nsa_value));
			nsa_value?.Dispose ();
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Username {
			[global::Foundation.Export ("username")]
			get {
				return _GetUsername (this);
			}
			[global::Foundation.Export ("setUsername:")]
			set {
				_SetUsername (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetUsername (IConnectionDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("username")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetUsername (IConnectionDialogAdapter This, string value)
		{
			var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setUsername:"), nsvalue);
			global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		SecStrHandle PasswordHandle {
			[global::Foundation.Export ("passwordHandle")]
			get {
				return _GetPasswordHandle (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static SecStrHandle _GetPasswordHandle (IConnectionDialogAdapter This)
		{
			var ret = global::ObjCRuntime.Runtime.GetNSObject<SecStrHandle> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("passwordHandle")), false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Domain {
			[global::Foundation.Export ("domain")]
			get {
				return _GetDomain (this);
			}
			[global::Foundation.Export ("setDomain:")]
			set {
				_SetDomain (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetDomain (IConnectionDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("domain")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetDomain (IConnectionDialogAdapter This, string value)
		{
			var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setDomain:"), nsvalue);
			global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		TwoFactorAuthType TwoFactorAuthType {
			[global::Foundation.Export ("twoFactorAuthType")]
			get {
				return _GetTwoFactorAuthType (this);
			}
			[global::Foundation.Export ("setTwoFactorAuthType:")]
			set {
				_SetTwoFactorAuthType (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static TwoFactorAuthType _GetTwoFactorAuthType (IConnectionDialogAdapter This)
		{
			var ret = (TwoFactorAuthType) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("twoFactorAuthType"));
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetTwoFactorAuthType (IConnectionDialogAdapter This, TwoFactorAuthType value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setTwoFactorAuthType:"), (global::System.IntPtr) (long) value);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string PinCode {
			[global::Foundation.Export ("pinCode")]
			get {
				return _GetPinCode (this);
			}
			[global::Foundation.Export ("setPinCode:")]
			set {
				_SetPinCode (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetPinCode (IConnectionDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("pinCode")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetPinCode (IConnectionDialogAdapter This, string value)
		{
			var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setPinCode:"), nsvalue);
			global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool StoreCredentials {
			[global::Foundation.Export ("storeCredentials")]
			get {
				return _GetStoreCredentials (this);
			}
			[global::Foundation.Export ("setStoreCredentials:")]
			set {
				_SetStoreCredentials (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetStoreCredentials (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("storeCredentials")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetStoreCredentials (IConnectionDialogAdapter This, bool value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_bool (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setStoreCredentials:"), value ? (byte) 1 : (byte) 0);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool DisableStoreCredentials {
			[global::Foundation.Export ("disableStoreCredentials")]
			get {
				return _GetDisableStoreCredentials (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetDisableStoreCredentials (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("disableStoreCredentials")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool IsLaunchAutomatically {
			[global::Foundation.Export ("isLaunchAutomatically")]
			get {
				return _GetIsLaunchAutomatically (this);
			}
			[global::Foundation.Export ("setIsLaunchAutomatically:")]
			set {
				_SetIsLaunchAutomatically (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetIsLaunchAutomatically (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("isLaunchAutomatically")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetIsLaunchAutomatically (IConnectionDialogAdapter This, bool value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_bool (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setIsLaunchAutomatically:"), value ? (byte) 1 : (byte) 0);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool CorrectSecretServerVersion {
			[global::Foundation.Export ("correctSecretServerVersion")]
			get {
				return _GetCorrectSecretServerVersion (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetCorrectSecretServerVersion (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("correctSecretServerVersion")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool IsLoading {
			[global::Foundation.Export ("isLoading")]
			get {
				return _GetIsLoading (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetIsLoading (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("isLoading")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string ErrorMessage {
			[global::Foundation.Export ("errorMessage")]
			get {
				return _GetErrorMessage (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetErrorMessage (IConnectionDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("errorMessage")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool HasErrors {
			[global::Foundation.Export ("hasErrors")]
			get {
				return _GetHasErrors (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetHasErrors (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("hasErrors")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool IsPlatformLogin {
			[global::Foundation.Export ("isPlatformLogin")]
			get {
				return _GetIsPlatformLogin (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetIsPlatformLogin (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("isPlatformLogin")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool SelectAllTemplates {
			[global::Foundation.Export ("selectAllTemplates")]
			get {
				return _GetSelectAllTemplates (this);
			}
			[global::Foundation.Export ("setSelectAllTemplates:")]
			set {
				_SetSelectAllTemplates (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetSelectAllTemplates (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("selectAllTemplates")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetSelectAllTemplates (IConnectionDialogAdapter This, bool value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_bool (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setSelectAllTemplates:"), value ? (byte) 1 : (byte) 0);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string TemplateFilter {
			[global::Foundation.Export ("templateFilter")]
			get {
				return _GetTemplateFilter (this);
			}
			[global::Foundation.Export ("setTemplateFilter:")]
			set {
				_SetTemplateFilter (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetTemplateFilter (IConnectionDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("templateFilter")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetTemplateFilter (IConnectionDialogAdapter This, string value)
		{
			var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setTemplateFilter:"), nsvalue);
			global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		SecretTemplate [] FilteredTemplates {
			[global::Foundation.Export ("filteredTemplates")]
			get {
				return _GetFilteredTemplates (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static SecretTemplate [] _GetFilteredTemplates (IConnectionDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFArray.ArrayFromHandle<SecretTemplate> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("filteredTemplates")), false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool ShowBackButton {
			[global::Foundation.Export ("showBackButton")]
			get {
				return _GetShowBackButton (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetShowBackButton (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("showBackButton")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool CanGoNext {
			[global::Foundation.Export ("canGoNext")]
			get {
				return _GetCanGoNext (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetCanGoNext (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("canGoNext")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool CanConnect {
			[global::Foundation.Export ("canConnect")]
			get {
				return _GetCanConnect (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetCanConnect (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("canConnect")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool CanFinish {
			[global::Foundation.Export ("canFinish")]
			get {
				return _GetCanFinish (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetCanFinish (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("canFinish")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool IsAutoCloseBrowserLogin {
			[global::Foundation.Export ("isAutoCloseBrowserLogin")]
			get {
				return _GetIsAutoCloseBrowserLogin (this);
			}
			[global::Foundation.Export ("setIsAutoCloseBrowserLogin:")]
			set {
				_SetIsAutoCloseBrowserLogin (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetIsAutoCloseBrowserLogin (IConnectionDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("isAutoCloseBrowserLogin")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetIsAutoCloseBrowserLogin (IConnectionDialogAdapter This, bool value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_bool (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setIsAutoCloseBrowserLogin:"), value ? (byte) 1 : (byte) 0);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("setPassword:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void SetPassword (SecStrHandle handle) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetPassword (IConnectionDialogAdapter This, SecStrHandle handle)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setPassword:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (handle));
			global::System.GC.KeepAlive (handle);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("toggleTemplate:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void ToggleTemplate (SecretTemplate template_) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _ToggleTemplate (IConnectionDialogAdapter This, SecretTemplate template_)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("toggleTemplate:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (template_));
			global::System.GC.KeepAlive (template_);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("toggleAllFilteredTemplates:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void ToggleAllFilteredTemplates (bool isSelected) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _ToggleAllFilteredTemplates (IConnectionDialogAdapter This, bool isSelected)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_bool (This.Handle, global::ObjCRuntime.Selector.GetHandle ("toggleAllFilteredTemplates:"), isSelected ? (byte) 1 : (byte) 0);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onCancel")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnCancel () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnCancel (IConnectionDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onCancel"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onNext")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnNext () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnNext (IConnectionDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onNext"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onBack")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnBack () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnBack (IConnectionDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onBack"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onFinish")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnFinish () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnFinish (IConnectionDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onFinish"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onConnect")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnConnect () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnConnect (IConnectionDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onConnect"));
			global::System.GC.KeepAlive (This);
		}
	}
}
