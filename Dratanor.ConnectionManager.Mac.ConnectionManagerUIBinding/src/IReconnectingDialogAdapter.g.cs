#nullable enable

using CoreFoundation;
using Foundation;
using ObjCRuntime;
using System;
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[SupportedOSPlatform ("macos10.13")]
	[Protocol (Name = "ReconnectingDialogAdapter")]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnReconnect", Selector = "onReconnect")]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnCancel", Selector = "onCancel")]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Title", Selector = "Title", PropertyType = typeof (string), GetterSelector = "Title", ArgumentSemantic = ArgumentSemantic.None)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Message", Selector = "Message", PropertyType = typeof (string), GetterSelector = "Message", ArgumentSemantic = ArgumentSemantic.None)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ReconnectButtonName", Selector = "ReconnectButtonName", PropertyType = typeof (string), GetterSelector = "ReconnectButtonName", ArgumentSemantic = ArgumentSemantic.None)]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CancelButtonName", Selector = "CancelButtonName", PropertyType = typeof (string), GetterSelector = "CancelButtonName", ArgumentSemantic = ArgumentSemantic.None)]
	public interface IReconnectingDialogAdapter : INativeObject, IDisposable {

		[RequiredMember]
		[Export ("onReconnect")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		void OnReconnect ()
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _OnReconnect (IReconnectingDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("onReconnect"));
			GC.KeepAlive (This);
		}

		[RequiredMember]
		[Export ("onCancel")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		void OnCancel ()
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _OnCancel (IReconnectingDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("onCancel"));
			GC.KeepAlive (This);
		}

		[DynamicDependency ("CancelButtonName")]
		[DynamicDependency ("Message")]
		[DynamicDependency ("OnCancel()")]
		[DynamicDependency ("OnReconnect()")]
		[DynamicDependency ("ReconnectButtonName")]
		[DynamicDependency ("Title")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static IReconnectingDialogAdapter ()
		{
			GC.KeepAlive (null);
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		string Title {
			[Export ("Title")]
			get {
				return _GetTitle (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static string _GetTitle (IReconnectingDialogAdapter This)
		{
			string ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("Title")), false)!;
			GC.KeepAlive (This);
			return ret;
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		string Message {
			[Export ("Message")]
			get {
				return _GetMessage (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static string _GetMessage (IReconnectingDialogAdapter This)
		{
			string ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("Message")), false)!;
			GC.KeepAlive (This);
			return ret;
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		string ReconnectButtonName {
			[Export ("ReconnectButtonName")]
			get {
				return _GetReconnectButtonName (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static string _GetReconnectButtonName (IReconnectingDialogAdapter This)
		{
			string ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("ReconnectButtonName")), false)!;
			GC.KeepAlive (This);
			return ret;
		}

		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		string CancelButtonName {
			[Export ("CancelButtonName")]
			get {
				return _GetCancelButtonName (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static string _GetCancelButtonName (IReconnectingDialogAdapter This)
		{
			string ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("CancelButtonName")), false)!;
			GC.KeepAlive (This);
			return ret;
		}
	}
}
