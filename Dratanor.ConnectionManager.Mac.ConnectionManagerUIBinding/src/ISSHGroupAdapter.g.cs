// Generated-style counterpart of the ISSHGroupAdapter protocol, which the binding generator input SSHGroupAdapter.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Protocol (Name = "ISSHGroupAdapter")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Interactor", Selector = "interactor", PropertyType = typeof (ISSHGroupInteractor), GetterSelector = "interactor", SetterSelector = "setInteractor:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Title", Selector = "title", PropertyType = typeof (string), GetterSelector = "title", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "SessionsCount", Selector = "sessionsCount", PropertyType = typeof (nint), GetterSelector = "sessionsCount", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "SessionsCountText", Selector = "sessionsCountText", PropertyType = typeof (string), GetterSelector = "sessionsCountText", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ActiveSessions", Selector = "activeSessions", PropertyType = typeof (ActiveSession []), GetterSelector = "activeSessions", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "UpdateTitle", Selector = "updateTitle:", ParameterType = new global::System.Type [] { typeof (string) }, ParameterByRef = new bool [] { false })]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "SendCommand", Selector = "sendCommand:", ParameterType = new global::System.Type [] { typeof (string) }, ParameterByRef = new bool [] { false })]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "SendCtrlShortcut", Selector = "sendCtrlShortcut:", ParameterType = new global::System.Type [] { typeof (byte) }, ParameterByRef = new bool [] { false })]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "SessionSelected", Selector = "sessionSelected:", ParameterType = new global::System.Type [] { typeof (string) }, ParameterByRef = new bool [] { false })]
	public partial interface ISSHGroupAdapter : global::ObjCRuntime.INativeObject, global::System.IDisposable {
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		ISSHGroupInteractor Interactor {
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
		internal static ISSHGroupInteractor _GetInteractor (ISSHGroupAdapter This)
		{
			var ret = global::ObjCRuntime.Runtime.GetINativeObject<ISSHGroupInteractor> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("interactor")), false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetInteractor (ISSHGroupAdapter This, ISSHGroupInteractor value)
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
		internal static string _GetTitle (ISSHGroupAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("title")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		nint SessionsCount {
			[global::Foundation.Export ("sessionsCount")]
			get {
				return _GetSessionsCount (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static nint _GetSessionsCount (ISSHGroupAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("sessionsCount"));
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string SessionsCountText {
			[global::Foundation.Export ("sessionsCountText")]
			get {
				return _GetSessionsCountText (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetSessionsCountText (ISSHGroupAdapter This)
		{
			var ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("sessionsCountText")), releaseHandle: false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		ActiveSession [] ActiveSessions {
			[global::Foundation.Export ("activeSessions")]
			get {
				return _GetActiveSessions (this);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static ActiveSession [] _GetActiveSessions (ISSHGroupAdapter This)
		{
			var ret = global::CoreFoundation.CFArray.ArrayFromHandle<ActiveSession> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("activeSessions")), false)!;
			global::System.GC.KeepAlive (This);
			return ret;
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("updateTitle:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void UpdateTitle (string title) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _UpdateTitle (ISSHGroupAdapter This, string title)
		{
			var nstitle = global::CoreFoundation.CFString.CreateNative (title);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("updateTitle:"), nstitle);
			global::CoreFoundation.CFString.ReleaseNative (nstitle);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("sendCommand:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void SendCommand (string command) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SendCommand (ISSHGroupAdapter This, string command)
		{
			var nscommand = global::CoreFoundation.CFString.CreateNative (command);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("sendCommand:"), nscommand);
			global::CoreFoundation.CFString.ReleaseNative (nscommand);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("sendCtrlShortcut:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void SendCtrlShortcut (byte char_) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SendCtrlShortcut (ISSHGroupAdapter This, byte char_)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_byte (This.Handle, global::ObjCRuntime.Selector.GetHandle ("sendCtrlShortcut:"), char_);
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("sessionSelected:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void SessionSelected (string sessionId) { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SessionSelected (ISSHGroupAdapter This, string sessionId)
		{
			var nssessionId = global::CoreFoundation.CFString.CreateNative (sessionId);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("sessionSelected:"), nssessionId);
			global::CoreFoundation.CFString.ReleaseNative (nssessionId);
			global::System.GC.KeepAlive (This);
		}
	}
}
