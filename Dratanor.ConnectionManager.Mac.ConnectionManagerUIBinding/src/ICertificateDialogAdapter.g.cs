// Generated-style counterpart of the CertificateDialogAdapter protocol, which the binding generator input ConnectionManagerUIBinding.CertificateColorsComputerGroup.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Protocol (Name = "CertificateDialogAdapter")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnResult", Selector = "onResult:", ParameterType = new global::System.Type [] { typeof (CertificateDialogResult) }, ParameterByRef = new bool [] { false })]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ServerHostname", Selector = "serverHostname", PropertyType = typeof (string), GetterSelector = "serverHostname", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CommonName", Selector = "commonName", PropertyType = typeof (string), GetterSelector = "commonName", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Subject", Selector = "subject", PropertyType = typeof (string), GetterSelector = "subject", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Issuer", Selector = "issuer", PropertyType = typeof (string), GetterSelector = "issuer", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Fingerprint", Selector = "fingerprint", PropertyType = typeof (string), GetterSelector = "fingerprint", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "HostMismatch", Selector = "hostMismatch", PropertyType = typeof (bool), GetterSelector = "hostMismatch", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Changed", Selector = "changed", PropertyType = typeof (bool), GetterSelector = "changed", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Result", Selector = "result", PropertyType = typeof (CertificateDialogResult), GetterSelector = "result", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	public interface ICertificateDialogAdapter : global::ObjCRuntime.INativeObject, global::System.IDisposable {
		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onResult:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnResult (CertificateDialogResult result) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnResult (ICertificateDialogAdapter This, CertificateDialogResult result)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onResult:"), (global::System.IntPtr) (long) result);
			global::System.GC.KeepAlive (This);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string ServerHostname {
			[global::Foundation.Export ("serverHostname")]
			get {
				return _GetServerHostname (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetServerHostname (ICertificateDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("serverHostname")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string CommonName {
			[global::Foundation.Export ("commonName")]
			get {
				return _GetCommonName (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetCommonName (ICertificateDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("commonName")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Subject {
			[global::Foundation.Export ("subject")]
			get {
				return _GetSubject (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetSubject (ICertificateDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("subject")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Issuer {
			[global::Foundation.Export ("issuer")]
			get {
				return _GetIssuer (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetIssuer (ICertificateDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("issuer")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Fingerprint {
			[global::Foundation.Export ("fingerprint")]
			get {
				return _GetFingerprint (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetFingerprint (ICertificateDialogAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("fingerprint")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool HostMismatch {
			[global::Foundation.Export ("hostMismatch")]
			get {
				return _GetHostMismatch (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetHostMismatch (ICertificateDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("hostMismatch")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool Changed {
			[global::Foundation.Export ("changed")]
			get {
				return _GetChanged (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetChanged (ICertificateDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("changed")) != 0;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		CertificateDialogResult Result {
			[global::Foundation.Export ("result")]
			get {
				return _GetResult (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static CertificateDialogResult _GetResult (ICertificateDialogAdapter This)
		{
			var ret = (CertificateDialogResult) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("result"));
			global::System.GC.KeepAlive (This);
			return ret;
		}
	}
}
