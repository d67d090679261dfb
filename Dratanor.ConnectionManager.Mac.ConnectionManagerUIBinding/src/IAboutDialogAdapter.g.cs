// Generated-style counterpart of the AboutDialogAdapter protocol, which the binding generator input ConnectionManagerUIBinding.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Protocol (Name = "AboutDialogAdapter")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnCancel", Selector = "onCancel")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "AppName", Selector = "appName", PropertyType = typeof (string), GetterSelector = "appName", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Version", Selector = "version", PropertyType = typeof (string), GetterSelector = "version", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Copyright", Selector = "copyright", PropertyType = typeof (string), GetterSelector = "copyright", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Eula", Selector = "eula", PropertyType = typeof (string), GetterSelector = "eula", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "UserGuide", Selector = "userGuide", PropertyType = typeof (string), GetterSelector = "userGuide", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ReleaseNotes", Selector = "releaseNotes", PropertyType = typeof (string), GetterSelector = "releaseNotes", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	public interface IAboutDialogAdapter : global::ObjCRuntime.INativeObject, global::System.IDisposable {
		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onCancel")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnCancel () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnCancel (IAboutDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onCancel"));
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string AppName {
			[global::Foundation.Export ("appName")]
			get {
				return _GetAppName (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetAppName (IAboutDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("appName")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Version {
			[global::Foundation.Export ("version")]
			get {
				return _GetVersion (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetVersion (IAboutDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("version")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Copyright {
			[global::Foundation.Export ("copyright")]
			get {
				return _GetCopyright (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetCopyright (IAboutDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("copyright")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Eula {
			[global::Foundation.Export ("eula")]
			get {
				return _GetEula (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetEula (IAboutDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("eula")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string UserGuide {
			[global::Foundation.Export ("userGuide")]
			get {
				return _GetUserGuide (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetUserGuide (IAboutDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("userGuide")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string ReleaseNotes {
			[global::Foundation.Export ("releaseNotes")]
			get {
				return _GetReleaseNotes (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetReleaseNotes (IAboutDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("releaseNotes")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}
	}
}
