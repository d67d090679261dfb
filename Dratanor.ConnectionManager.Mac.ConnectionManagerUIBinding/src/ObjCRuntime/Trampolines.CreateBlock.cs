// The generated trampolines call CreateBlock, which the binding generator's output in this tree
// lacks. Each builds the block literal whose invoke function is the trampoline's Invoke and whose
// target is the managed callback.
using System;

namespace ObjCRuntime {
	public static partial class Trampolines {
		public static unsafe partial class SDAction {
			/// <summary>
			/// Wraps a parameterless Action as a native block whose invoke function is Invoke, so
			/// native code calling the block runs the callback.
			/// </summary>
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			internal static BlockLiteral CreateBlock (global::System.Action callback)
			{
				// Taking &Invoke as an unmanaged pointer requires Invoke to be marked
				// UnmanagedCallersOnly with exactly this signature; the leading IntPtr is the
				// block itself.
				delegate* unmanaged<IntPtr, void> trampoline = &Invoke;
				// The type and method name tell BlockLiteral which trampoline method the pointer
				// belongs to.
				return new BlockLiteral (trampoline, callback, typeof (SDAction), nameof (Invoke));
			}
		}

		internal static unsafe partial class SDActionArity1V0 {
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			internal static BlockLiteral CreateBlock (global::System.Action<global::Foundation.NSString> callback)
			{
				// The NSString argument crosses as a NativeHandle after the block pointer, so the
				// pointer type lists it in that position.
				delegate* unmanaged<IntPtr, NativeHandle, void> trampoline = &Invoke;
				return new BlockLiteral (trampoline, callback, typeof (SDActionArity1V0), nameof (Invoke));
			}
		}

		internal static unsafe partial class SDActionArity2V0 {
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			internal static BlockLiteral CreateBlock (global::System.Action<bool, global::Foundation.NSError> callback)
			{
				// The bool arrives as a byte, as an Objective-C BOOL, followed by the NSError
				// handle; changing the Action's parameters means changing this pointer type and
				// Invoke together.
				delegate* unmanaged<IntPtr, byte, NativeHandle, void> trampoline = &Invoke;
				return new BlockLiteral (trampoline, callback, typeof (SDActionArity2V0), nameof (Invoke));
			}
		}

		internal static unsafe partial class SDActionArity2V1 {
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			internal static BlockLiteral CreateBlock (global::System.Action<nint, nint> callback)
			{
				// Both nint values travel as IntPtr, which has the same native width.
				delegate* unmanaged<IntPtr, IntPtr, IntPtr, void> trampoline = &Invoke;
				return new BlockLiteral (trampoline, callback, typeof (SDActionArity2V1), nameof (Invoke));
			}
		}
	}
}
