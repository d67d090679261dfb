/*
 * Bridges Objective-C blocks and the managed AnimatorCompletion delegate in both directions. When
 * native code calls a block built from a managed callback, it enters Invoke, which recovers that
 * delegate and runs it. When native code hands a block to managed code,
 * NIDAnimatorCompletion.Create wraps it so that calling the delegate runs the native block.
 */
namespace ObjCRuntime {
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable | global::ObjCRuntime.BindingImplOptions.GeneratedCode)]
	internal static unsafe partial class Trampolines {
		internal static partial class SDAnimatorCompletion {
			[global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute]
			[global::Foundation.Preserve (Conditional = true)]
			[UserDelegateType (typeof (global::Dratanor.ConnectionManager.Mac.Native.AnimatorCompletion))]
			internal static void Invoke (global::System.IntPtr block)
			{
				// A null target means no delegate is attached, so nothing runs.
				var del = BlockLiteral.GetTarget<global::Dratanor.ConnectionManager.Mac.Native.AnimatorCompletion> (block);
				if (del is not null) {
					del ();
				}
			}

			internal unsafe static BlockLiteral CreateNullableBlock (global::Dratanor.ConnectionManager.Mac.Native.AnimatorCompletion? callback)
			{
				// A null callback gives a zeroed BlockLiteral, so native code receives no block
				// rather than one wrapping null.
				if (callback is null)
					return default (BlockLiteral);
				return CreateBlock (callback);
			}
		}

		[global::System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute (global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::Dratanor.ConnectionManager.Mac.Native.AnimatorCompletion))]
		internal delegate void DAnimatorCompletion (global::System.IntPtr block);
		internal sealed unsafe class NIDAnimatorCompletion : TrampolineBlockBase {
			DAnimatorCompletion? invoker;
			[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
			public NIDAnimatorCompletion (BlockLiteral* block) : base (block)
			{
				// Converts the block's function pointer to a callable delegate once, at
				// construction.
				invoker = block->GetDelegateForBlock<DAnimatorCompletion> ();
			}

			[global::Foundation.Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
			public static global::Dratanor.ConnectionManager.Mac.Native.AnimatorCompletion? Create (global::System.IntPtr block)
			{
				if (block == global::System.IntPtr.Zero)
					return null;
				// A block that already wraps a managed delegate returns that delegate directly,
				// avoiding a native round trip; only other blocks get a new wrapper.
				return (global::Dratanor.ConnectionManager.Mac.Native.AnimatorCompletion?) (TrampolineBlockBase.GetExistingManagedDelegate (block)) ?? new global::Dratanor.ConnectionManager.Mac.Native.AnimatorCompletion (new NIDAnimatorCompletion ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
			void Invoke ()
			{
				// Block functions take the block itself as their first argument.
				invoker!(BlockPointer);
			}
		}
	}
}
