#nullable enable

using CoreFoundation;
using Foundation;
using ObjCRuntime;
using System;
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[SupportedOSPlatform ("macos10.13")]
	[Protocol (Name = "RdpSessionAdapter")]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Log", Selector = "log:level:", ParameterType = new Type [] { typeof (string), typeof (LogLevel) }, ParameterByRef = new bool [] { false, false })]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "ConnectionStarted", Selector = "connectionStarted")]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "ConnectionFailedWithError", Selector = "connectionFailedWithError:", ParameterType = new Type [] { typeof (string) }, ParameterByRef = new bool [] { false })]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "ShouldReconnect", Selector = "shouldReconnect")]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "CloseSession", Selector = "closeSession")]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "PrepareConnectionWithCompletion", Selector = "prepareConnectionWithCompletion:", ParameterType = new Type [] { typeof (Action<NSString>) }, ParameterByRef = new bool [] { false }, ParameterBlockProxy = new Type [] { typeof (ObjCRuntime.Trampolines.NIDActionArity1V0) })]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "RdpSecret", Selector = "rdpSecret", PropertyType = typeof (RdpSecret), GetterSelector = "rdpSecret", ArgumentSemantic = ArgumentSemantic.Strong)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Title", Selector = "title", PropertyType = typeof (string), GetterSelector = "title", ArgumentSemantic = ArgumentSemantic.None)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "RdpConfigPath", Selector = "rdpConfigPath", PropertyType = typeof (string), GetterSelector = "rdpConfigPath", ArgumentSemantic = ArgumentSemantic.None)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "RdpConnectionTimeoutSeconds", Selector = "rdpConnectionTimeoutSeconds", PropertyType = typeof (nint), GetterSelector = "rdpConnectionTimeoutSeconds", ArgumentSemantic = ArgumentSemantic.None)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Interactor", Selector = "interactor", PropertyType = typeof (IRDPInteractor), GetterSelector = "interactor", SetterSelector = "setInteractor:", ArgumentSemantic = ArgumentSemantic.Strong)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsInFullScreen", Selector = "isInFullScreen", PropertyType = typeof (bool), GetterSelector = "isInFullScreen", SetterSelector = "setIsInFullScreen:", ArgumentSemantic = ArgumentSemantic.None)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "SessionRecording", Selector = "sessionRecording", PropertyType = typeof (bool), GetterSelector = "sessionRecording", ArgumentSemantic = ArgumentSemantic.None)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "LogLevel", Selector = "logLevel", PropertyType = typeof (LogLevel), GetterSelector = "logLevel", ArgumentSemantic = ArgumentSemantic.None)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsClipboardClientToServerEnabled", Selector = "isClipboardClientToServerEnabled", PropertyType = typeof (bool), GetterSelector = "isClipboardClientToServerEnabled", ArgumentSemantic = ArgumentSemantic.None)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsClipboardServerToClientEnabled", Selector = "isClipboardServerToClientEnabled", PropertyType = typeof (bool), GetterSelector = "isClipboardServerToClientEnabled", ArgumentSemantic = ArgumentSemantic.None)]
	public interface IRdpSessionAdapter : INativeObject, IDisposable {

		[RequiredMember]
		[Export ("log:level:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		void Log (string message, LogLevel level)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _Log (IRdpSessionAdapter This, string message, LogLevel level)
		{
			if (message is null)
				ThrowHelper.ThrowArgumentNullException (nameof (message));
			var nsmessage = CFString.CreateNative (message);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_UIntPtr (This.Handle, Selector.GetHandle ("log:level:"), nsmessage, (nuint) (ulong) level);
			GC.KeepAlive (This);
			CFString.ReleaseNative (nsmessage);
		}

		[RequiredMember]
		[Export ("connectionStarted")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		void ConnectionStarted ()
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _ConnectionStarted (IRdpSessionAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("connectionStarted"));
			GC.KeepAlive (This);
		}

		[RequiredMember]
		[Export ("connectionFailedWithError:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		void ConnectionFailedWithError (string? error)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _ConnectionFailedWithError (IRdpSessionAdapter This, string? error)
		{
			var nserror = CFString.CreateNative (error);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, Selector.GetHandle ("connectionFailedWithError:"), nserror);
			GC.KeepAlive (This);
			CFString.ReleaseNative (nserror);
		}

		[RequiredMember]
		[Export ("shouldReconnect")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		void ShouldReconnect ()
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _ShouldReconnect (IRdpSessionAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("shouldReconnect"));
			GC.KeepAlive (This);
		}

		[RequiredMember]
		[Export ("closeSession")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		void CloseSession ()
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _CloseSession (IRdpSessionAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("closeSession"));
			GC.KeepAlive (This);
		}

		[RequiredMember]
		[Export ("prepareConnectionWithCompletion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		void PrepareConnectionWithCompletion ([BlockProxy (typeof (ObjCRuntime.Trampolines.NIDActionArity1V0))] Action<NSString?> completion)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static unsafe void _PrepareConnectionWithCompletion (IRdpSessionAdapter This, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDActionArity1V0))] Action<NSString?> completion)
		{
			if (completion is null)
				ThrowHelper.ThrowArgumentNullException (nameof (completion));
			BlockLiteral block_completion = ObjCRuntime.Trampolines.SDActionArity1V0.CreateBlock (completion);
			try {
				BlockLiteral* block_ptr_completion = &block_completion;
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, Selector.GetHandle ("prepareConnectionWithCompletion:"), (NativeHandle) (IntPtr) block_ptr_completion);
				GC.KeepAlive (This);
			} finally {
				block_completion.Dispose ();
			}
		}

		[DynamicDependency ("CloseSession()")]
		[DynamicDependency ("ConnectionFailedWithError(System.String)")]
		[DynamicDependency ("ConnectionStarted()")]
		[DynamicDependency ("Interactor")]
		[DynamicDependency ("IsClipboardClientToServerEnabled")]
		[DynamicDependency ("IsClipboardServerToClientEnabled")]
		[DynamicDependency ("IsInFullScreen")]
		[DynamicDependency ("Log(System.String,Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding.LogLevel)")]
		[DynamicDependency ("LogLevel")]
		[DynamicDependency ("PrepareConnectionWithCompletion(System.Action{Foundation.NSString})")]
		[DynamicDependency ("RdpConfigPath")]
		[DynamicDependency ("RdpConnectionTimeoutSeconds")]
		[DynamicDependency ("RdpSecret")]
		[DynamicDependency ("SessionRecording")]
		[DynamicDependency ("ShouldReconnect()")]
		[DynamicDependency ("Title")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static IRdpSessionAdapter ()
		{
			GC.KeepAlive (null);
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		RdpSecret RdpSecret {
			[Export ("rdpSecret", ArgumentSemantic.Strong)]
			get {
				return _GetRdpSecret (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static RdpSecret _GetRdpSecret (IRdpSessionAdapter This)
		{
			RdpSecret ret = Runtime.GetNSObject<RdpSecret> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("rdpSecret")), false)!;
			GC.KeepAlive (This);
			return ret;
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		string Title {
			[Export ("title")]
			get {
				return _GetTitle (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static string _GetTitle (IRdpSessionAdapter This)
		{
			string ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("title")), false)!;
			GC.KeepAlive (This);
			return ret;
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		string RdpConfigPath {
			[Export ("rdpConfigPath")]
			get {
				return _GetRdpConfigPath (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static string _GetRdpConfigPath (IRdpSessionAdapter This)
		{
			string ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("rdpConfigPath")), false)!;
			GC.KeepAlive (This);
			return ret;
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		nint RdpConnectionTimeoutSeconds {
			[Export ("rdpConnectionTimeoutSeconds")]
			get {
				return _GetRdpConnectionTimeoutSeconds (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static nint _GetRdpConnectionTimeoutSeconds (IRdpSessionAdapter This)
		{
			nint ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSend (This.Handle, Selector.GetHandle ("rdpConnectionTimeoutSeconds"));
			GC.KeepAlive (This);
			return ret;
		}

		[RequiredMember]
		[NullAllowed]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		IRDPInteractor? Interactor {
			[Export ("interactor", ArgumentSemantic.Strong)]
			get {
				return _GetInteractor (this);
			}
			[Export ("setInteractor:", ArgumentSemantic.Strong)]
			set {
				_SetInteractor (this, value);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static IRDPInteractor? _GetInteractor (IRdpSessionAdapter This)
		{
			IRDPInteractor? ret = Runtime.GetINativeObject<IRDPInteractor> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("interactor")), false);
			GC.KeepAlive (This);
			return ret;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _SetInteractor (IRdpSessionAdapter This, IRDPInteractor? value)
		{
			var valueHandle = value.GetHandle ();
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, Selector.GetHandle ("setInteractor:"), valueHandle);
			GC.KeepAlive (This);
			GC.KeepAlive (value);
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		bool IsInFullScreen {
			[Export ("isInFullScreen")]
			get {
				return _GetIsInFullScreen (this);
			}
			[Export ("setIsInFullScreen:")]
			set {
				_SetIsInFullScreen (this, value);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static bool _GetIsInFullScreen (IRdpSessionAdapter This)
		{
			byte ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, Selector.GetHandle ("isInFullScreen"));
			GC.KeepAlive (This);
			return ret != 0;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _SetIsInFullScreen (IRdpSessionAdapter This, bool value)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_bool (This.Handle, Selector.GetHandle ("setIsInFullScreen:"), (byte) (value ? 1 : 0));
			GC.KeepAlive (This);
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		bool SessionRecording {
			[Export ("sessionRecording")]
			get {
				return _GetSessionRecording (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static bool _GetSessionRecording (IRdpSessionAdapter This)
		{
			byte ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, Selector.GetHandle ("sessionRecording"));
			GC.KeepAlive (This);
			return ret != 0;
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		LogLevel LogLevel {
			[Export ("logLevel")]
			get {
				return _GetLogLevel (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static LogLevel _GetLogLevel (IRdpSessionAdapter This)
		{
			ulong ret = (ulong) global::ApiDefinition.Messaging.UIntPtr_objc_msgSend (This.Handle, Selector.GetHandle ("logLevel"));
			GC.KeepAlive (This);
			return (LogLevel) ret;
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		bool IsClipboardClientToServerEnabled {
			[Export ("isClipboardClientToServerEnabled")]
			get {
				return _GetIsClipboardClientToServerEnabled (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static bool _GetIsClipboardClientToServerEnabled (IRdpSessionAdapter This)
		{
			byte ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, Selector.GetHandle ("isClipboardClientToServerEnabled"));
			GC.KeepAlive (This);
			return ret != 0;
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		bool IsClipboardServerToClientEnabled {
			[Export ("isClipboardServerToClientEnabled")]
			get {
				return _GetIsClipboardServerToClientEnabled (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static bool _GetIsClipboardServerToClientEnabled (IRdpSessionAdapter This)
		{
			byte ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, Selector.GetHandle ("isClipboardServerToClientEnabled"));
			GC.KeepAlive (This);
			return ret != 0;
		}
	}
}
