/*
 * Managed wrapper for a native NSObject subclass registered under the class name string below. It
 * declares no members of its own, so the code here only lets the runtime represent native
 * instances that already exist. There is no public constructor: instances come from wrapping a
 * handle through the protected internal constructor or the static factories. The NSObjectFlag
 * constructor is left for subclasses.
 */
#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Register ("_TtC19ConnectionManagerUI19EmptyPanelViewModel", true)]
	public class EmptyPanelViewModel : global::Foundation.NSObject {
		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected EmptyPanelViewModel (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected internal EmptyPanelViewModel (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Native class handle looked up once by the same name given to the Register attribute;
		/// ClassHandle returns it.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("_TtC19ConnectionManagerUI19EmptyPanelViewModel");

		[global::System.Runtime.CompilerServices.CompilerGenerated]
		public static global::Foundation.NSObject _Xamarin_ConstructNSObject (global::ObjCRuntime.NativeHandle nativeHandle)
		{
			return new EmptyPanelViewModel (nativeHandle);
		}

		/// <summary>
		/// When owns is true, the reference that was handed over is released after wrapping,
		/// leaving only the wrapper's own.
		/// </summary>
		[global::System.Runtime.CompilerServices.CompilerGenerated]
		public static global::ObjCRuntime.INativeObject _Xamarin_ConstructINativeObject (global::ObjCRuntime.NativeHandle nativeHandle, bool owns)
		{
			var self = new EmptyPanelViewModel (nativeHandle);
			if (owns && self is not null) {
				global::ObjCRuntime.Runtime.TryReleaseINativeObject (self);
			}
			return self;
		}
	}

}
