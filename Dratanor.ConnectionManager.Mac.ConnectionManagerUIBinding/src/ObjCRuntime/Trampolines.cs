/*
 * Bridges Objective-C blocks and managed delegates in both directions for four signatures: no
 * arguments, an NSString, a bool with an NSError, and two native integers. For each signature, an
 * unmanaged-callable static Invoke lets native code call a block that wraps a managed delegate. It
 * recovers the delegate from the block and converts the native arguments before calling it. A
 * matching TrampolineBlockBase subclass goes the other way: its Create turns a native block
 * pointer into a managed delegate whose calls run the block's native function. CreateNullableBlock
 * builds the block for a callback that may be null.
 */
using System;
using System.Runtime.InteropServices;
using Foundation;

#nullable enable

namespace ObjCRuntime {
	[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public static partial class Trampolines {
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (System.Action))]
		internal unsafe delegate void DAction (IntPtr block);
		public static unsafe partial class SDAction {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			[UserDelegateType (typeof (System.Action))]

			internal static void Invoke (IntPtr block)
			{
				// GetTarget recovers the managed delegate stored in the block; when it returns
				// null the native call does nothing instead of throwing.
				var del = BlockLiteral.GetTarget<System.Action> (block);
				if (del is not null)
					del ();
			}
			internal static BlockLiteral CreateNullableBlock (System.Action? callback)
			{
				// A null callback becomes a default BlockLiteral, so CreateBlock is only ever
				// handed a real delegate.
				if (callback is null)
					return default (BlockLiteral);
				return CreateBlock (callback);
			}
		}

		[Register ("DAction")]
		public sealed unsafe class NIDAction : TrampolineBlockBase {
			/// <summary>
			/// Delegate over the block's native function pointer, resolved once in the constructor
			/// and reused on every Invoke.
			/// </summary>
			DAction invoker;
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public NIDAction (BlockLiteral* block) : base (block)
			{
				invoker = (*block).GetDelegateForBlock<DAction> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe System.Action? Create (IntPtr block)
			{
				// A zero block pointer maps to a null delegate, the reverse of what
				// CreateNullableBlock does for a null callback.
				if (block == IntPtr.Zero)
					return null;
				// If the block was originally built from a managed delegate, that same delegate is
				// returned, so a managed callback is not wrapped again in a native call.
				var del = (System.Action?) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Otherwise the new wrapper's Invoke becomes the delegate target, so the wrapper,
				// and with it the block reference held by the base class, lives as long as the
				// delegate.
				return del ?? new System.Action (new Trampolines.NIDAction ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke ()
			{
				// The block pointer goes first because a block's function always receives the
				// block itself as its first argument.
				invoker (BlockPointer);
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (System.Action<Foundation.NSString>))]
		internal unsafe delegate void DActionArity1V0 (IntPtr block, NativeHandle obj);
		internal static unsafe partial class SDActionArity1V0 {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			[UserDelegateType (typeof (System.Action<Foundation.NSString>))]

			internal static void Invoke (IntPtr block, NativeHandle obj)
			{
				var del = BlockLiteral.GetTarget<System.Action<Foundation.NSString>> (block);
				if (del is not null)
					del (Runtime.GetNSObject<Foundation.NSString> (obj)!);
			}
			internal static BlockLiteral CreateNullableBlock (System.Action<Foundation.NSString>? callback)
			{
				if (callback is null)
					return default (BlockLiteral);
				return CreateBlock (callback);
			}
		}

		[Register ("DActionArity1V0")]
		public sealed unsafe class NIDActionArity1V0 : TrampolineBlockBase {
			DActionArity1V0 invoker;
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public NIDActionArity1V0 (BlockLiteral* block) : base (block)
			{
				invoker = (*block).GetDelegateForBlock<DActionArity1V0> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe System.Action<Foundation.NSString>? Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				var del = (System.Action<Foundation.NSString>?) TrampolineBlockBase.GetExistingManagedDelegate (block);
				return del ?? new System.Action<Foundation.NSString> (new Trampolines.NIDActionArity1V0 ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (Foundation.NSString obj)
			{
				// The managed object is lowered to its native handle, since the native function
				// takes handles, not managed objects.
				var this_obj_arg1 = obj.GetHandle ();
				invoker (BlockPointer, this_obj_arg1);
				// Keeps obj reachable until the native call has returned, so it cannot be
				// collected while its handle is still in use.
				global::System.GC.KeepAlive (obj);
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (System.Action<bool, Foundation.NSError>))]
		internal unsafe delegate void DActionArity2V0 (IntPtr block, byte arg1, NativeHandle arg2);
		internal static unsafe partial class SDActionArity2V0 {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			[UserDelegateType (typeof (System.Action<bool, Foundation.NSError>))]

			internal static void Invoke (IntPtr block, byte arg1, NativeHandle arg2)
			{
				var del = BlockLiteral.GetTarget<System.Action<bool, Foundation.NSError>> (block);
				if (del is not null)
					del (arg1 != 0, Runtime.GetNSObject<Foundation.NSError> (arg2)!);
			}
			internal static BlockLiteral CreateNullableBlock (System.Action<bool, Foundation.NSError>? callback)
			{
				if (callback is null)
					return default (BlockLiteral);
				return CreateBlock (callback);
			}
		}

		[Register ("DActionArity2V0")]
		internal sealed unsafe class NIDActionArity2V0 : TrampolineBlockBase {
			DActionArity2V0 invoker;
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public NIDActionArity2V0 (BlockLiteral* block) : base (block)
			{
				invoker = (*block).GetDelegateForBlock<DActionArity2V0> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe System.Action<bool, Foundation.NSError>? Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				var del = (System.Action<bool, Foundation.NSError>?) TrampolineBlockBase.GetExistingManagedDelegate (block);
				return del ?? new System.Action<bool, Foundation.NSError> (new Trampolines.NIDActionArity2V0 ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (bool arg1, Foundation.NSError arg2)
			{
				var this_arg2 = arg2.GetHandle ();
				// The bool is narrowed to a byte, exactly 1 for true and 0 for false, to match the
				// byte parameter of DActionArity2V0.
				invoker (BlockPointer, (byte) (arg1 ? 1 : 0), this_arg2);
				// Keeps the NSError alive across the native call, for the same reason as in
				// NIDActionArity1V0.Invoke.
				global::System.GC.KeepAlive (arg2);
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (System.Action<nint, nint>))]
		internal unsafe delegate void DActionArity2V1 (IntPtr block, IntPtr arg1, IntPtr arg2);
		internal static unsafe partial class SDActionArity2V1 {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			[UserDelegateType (typeof (System.Action<nint, nint>))]

			internal static void Invoke (IntPtr block, IntPtr arg1, IntPtr arg2)
			{
				// The nint values need no conversion and are handed to the delegate exactly as
				// native code passed them.
				var del = BlockLiteral.GetTarget<System.Action<nint, nint>> (block);
				if (del is not null)
					del (arg1, arg2);
			}
			internal static BlockLiteral CreateNullableBlock (System.Action<nint, nint>? callback)
			{
				if (callback is null)
					return default (BlockLiteral);
				return CreateBlock (callback);
			}
		}

		[Register ("DActionArity2V1")]
		internal sealed unsafe class NIDActionArity2V1 : TrampolineBlockBase {
			DActionArity2V1 invoker;
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public NIDActionArity2V1 (BlockLiteral* block) : base (block)
			{
				invoker = (*block).GetDelegateForBlock<DActionArity2V1> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe System.Action<nint, nint>? Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				var del = (System.Action<nint, nint>?) TrampolineBlockBase.GetExistingManagedDelegate (block);
				return del ?? new System.Action<nint, nint> (new Trampolines.NIDActionArity2V1 ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (nint arg1, nint arg2)
			{
				// The nint arguments pass straight through as IntPtr values, so no KeepAlive is
				// needed because no managed object is involved.
				invoker (BlockPointer, arg1, arg2);
			}
		}
	}
}
