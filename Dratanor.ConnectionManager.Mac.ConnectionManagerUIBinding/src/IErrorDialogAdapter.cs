/*
 * Exposes a native error-dialog protocol as a managed interface with two required read-only
 * properties, a message string and a flag, plus a required onClose action. As in the text dialog
 * adapter, each property's default body forwards to an internal static helper. That helper sends
 * the selector straight to This.Handle and keeps This alive until the reply arrives. The OnClose
 * default only throws, so it must be implemented.
 */
#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsUnhandledException", Selector = "IsUnhandledException", PropertyType = typeof (bool), GetterSelector = "IsUnhandledException", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Message", Selector = "Message", PropertyType = typeof (string), GetterSelector = "Message", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnClose", Selector = "onClose")]
	public interface IErrorDialogAdapter : global::ObjCRuntime.INativeObject, global::System.IDisposable {
		/// <summary>
		/// Keeps the three listed members from being trimmed, since they are reached only by
		/// selector.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.DynamicDependency ("IsUnhandledException")]
		[global::System.Diagnostics.CodeAnalysis.DynamicDependency ("Message")]
		[global::System.Diagnostics.CodeAnalysis.DynamicDependency ("OnClose()")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static IErrorDialogAdapter ()
		{
			global::System.GC.KeepAlive (null);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		bool IsUnhandledException {
			[global::Foundation.Export ("IsUnhandledException")]
			get {
				return _GetIsUnhandledException (this);
			}
		}

		/// <summary>
		/// The native reply is a byte; any nonzero value, not just 1, is reported as true.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static bool _GetIsUnhandledException (IErrorDialogAdapter This)
		{
			var ret = global::ApiDefinition.Messaging.bool_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("IsUnhandledException"));
			global::System.GC.KeepAlive (This);
			return ret != 0;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Message {
			[global::Foundation.Export ("Message")]
			get {
				return _GetMessage (this);
			}
		}

		/// <summary>
		/// Wraps the returned native string without releasing it, as this call does not own it. A
		/// nil reply is returned as null even though the type is non-nullable.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetMessage (IErrorDialogAdapter This)
		{
			var ret = CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("Message")), releaseHandle: false);
			global::System.GC.KeepAlive (This);
			return ret!;
		}

		// @required -(void)onClose;
		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onClose")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnClose () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		/// <summary>
		/// Sends onClose to the native object; the managed OnClose default throws
		/// You_Should_Not_Call_base_In_This_Method instead.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnClose (IErrorDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onClose"));
			global::System.GC.KeepAlive (This);
		}
	}
}
