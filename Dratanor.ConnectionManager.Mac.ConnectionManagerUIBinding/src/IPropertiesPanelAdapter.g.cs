// Generated-style counterpart of the IPropertiesPanelAdapter protocol, which the binding generator input ConnectionManagerUIBinding.PropertiesPanelAndRDPCertificate.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Protocol (Name = "IPropertiesPanelAdapter")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "SelectedItem", Selector = "selectedItem", PropertyType = typeof (RepositoryEntityModel), GetterSelector = "selectedItem", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "PropertiesInaccessibleInfo", Selector = "propertiesInaccessibleInfo", PropertyType = typeof (PropertiesInaccessibleInfo), GetterSelector = "propertiesInaccessibleInfo", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CanEdit", Selector = "canEdit", PropertyType = typeof (bool), GetterSelector = "canEdit", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "OnDataChanged", Selector = "onDataChanged", PropertyType = typeof (global::System.Action), GetterSelector = "onDataChanged", SetterSelector = "setOnDataChanged:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Edit", Selector = "edit")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Refresh", Selector = "refresh")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Close", Selector = "close")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnLauncherSelected", Selector = "onLauncherSelected:", ParameterType = new global::System.Type [] { typeof (SecretLauncher) }, ParameterByRef = new bool [] { false })]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "CheckIn", Selector = "checkIn")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "ExtendCheckout", Selector = "extendCheckout")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "CheckInText", Selector = "checkInText:", ParameterType = new global::System.Type [] { typeof (nint) }, ParameterByRef = new bool [] { false })]
	public interface IPropertiesPanelAdapter : global::ObjCRuntime.INativeObject, global::System.IDisposable {
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		RepositoryEntityModel SelectedItem {
			[global::Foundation.Export ("selectedItem")]
			get {
				return _GetSelectedItem (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static RepositoryEntityModel _GetSelectedItem (IPropertiesPanelAdapter This)
		{
			var ret = global::ObjCRuntime.Runtime.GetNSObject<RepositoryEntityModel> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("selectedItem")), false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		PropertiesInaccessibleInfo PropertiesInaccessibleInfo {
			[global::Foundation.Export ("propertiesInaccessibleInfo")]
			get {
				return _GetPropertiesInaccessibleInfo (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static PropertiesInaccessibleInfo _GetPropertiesInaccessibleInfo (IPropertiesPanelAdapter This)
		{
			var ret = global::ObjCRuntime.Runtime.GetNSObject<PropertiesInaccessibleInfo> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("propertiesInaccessibleInfo")), false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool CanEdit {
			[global::Foundation.Export ("canEdit")]
			get {
				return _GetCanEdit (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetCanEdit (IPropertiesPanelAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("canEdit")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		global::System.Action OnDataChanged {
			[global::Foundation.Export ("onDataChanged")]
			get {
				return _GetOnDataChanged (this);
			}
			[global::Foundation.Export ("setOnDataChanged:")]
			set {
				_SetOnDataChanged (this, value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static global::System.Action _GetOnDataChanged (IPropertiesPanelAdapter This)
		{
			var ret = global::ObjCRuntime.Trampolines.NIDAction.Create (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onDataChanged")))!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static unsafe void _SetOnDataChanged (IPropertiesPanelAdapter This, global::System.Action value)
		{
			global::ObjCRuntime.BlockLiteral block_value = global::ObjCRuntime.Trampolines.SDAction.CreateNullableBlock (value);
			global::ObjCRuntime.BlockLiteral* block_ptr_value = value is null ? null : &block_value;
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setOnDataChanged:"), (global::System.IntPtr) block_ptr_value);
			block_value.Dispose ();
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("edit")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void Edit () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _Edit (IPropertiesPanelAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("edit"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("refresh")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void Refresh () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _Refresh (IPropertiesPanelAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("refresh"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("close")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void Close () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _Close (IPropertiesPanelAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("close"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onLauncherSelected:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnLauncherSelected (SecretLauncher launcher) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnLauncherSelected (IPropertiesPanelAdapter This, SecretLauncher launcher)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onLauncherSelected:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (launcher));
			global::System.GC.KeepAlive (launcher);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("checkIn")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void CheckIn () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _CheckIn (IPropertiesPanelAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("checkIn"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("extendCheckout")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void ExtendCheckout () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _ExtendCheckout (IPropertiesPanelAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("extendCheckout"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("checkInText:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		string CheckInText (nint minutesRemaining) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _CheckInText (IPropertiesPanelAdapter This, nint minutesRemaining)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_IntPtr (This.Handle, global::ObjCRuntime.Selector.GetHandle ("checkInText:"), minutesRemaining), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}
	}
}
