// Generated-style counterpart of the c_ConnectionDialogInteractor protocol, which the binding generator input ConnectionDialogInteractor.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Protocol (Name = "c_ConnectionDialogInteractor")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "StepUpdated", Selector = "stepUpdated")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "ErrorsUpdated", Selector = "errorsUpdated")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "TemplatesUpdated", Selector = "templatesUpdated")]
	public interface IConnectionDialogInteractor : global::ObjCRuntime.INativeObject, global::System.IDisposable {
		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("stepUpdated")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void StepUpdated () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _StepUpdated (IConnectionDialogInteractor This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("stepUpdated"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("errorsUpdated")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void ErrorsUpdated () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _ErrorsUpdated (IConnectionDialogInteractor This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("errorsUpdated"));
			global::System.GC.KeepAlive (This);
		}

		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("templatesUpdated")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void TemplatesUpdated () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _TemplatesUpdated (IConnectionDialogInteractor This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("templatesUpdated"));
			global::System.GC.KeepAlive (This);
		}
	}
}
