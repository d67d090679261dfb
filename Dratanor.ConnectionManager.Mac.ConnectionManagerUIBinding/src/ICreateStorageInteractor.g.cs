// Generated-style counterpart of the c_CreateStorageInteractor protocol, which the binding generator input CreateStorageInteractor.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Protocol (Name = "c_CreateStorageInteractor")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Update", Selector = "update")]
	public interface ICreateStorageInteractor : global::ObjCRuntime.INativeObject, global::System.IDisposable {
		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("update")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void Update () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _Update (ICreateStorageInteractor This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("update"));
			global::System.GC.KeepAlive (This);
		}
	}
}
