// The generated trampolines call CreateBlock, which the binding generator's output in this tree
// lacks. It builds the block literal whose invoke function is the trampoline's Invoke and whose
// target is the managed callback.
namespace ObjCRuntime {
	internal static unsafe partial class Trampolines {
		internal static partial class SDAnimatorCompletion {
			[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
			internal static unsafe BlockLiteral CreateBlock (global::Dratanor.ConnectionManager.Mac.Native.AnimatorCompletion callback)
			{
				delegate* unmanaged<global::System.IntPtr, void> trampoline = &Invoke;
				return new BlockLiteral (trampoline, callback, typeof (SDAnimatorCompletion), nameof (Invoke));
			}
		}
	}
}
