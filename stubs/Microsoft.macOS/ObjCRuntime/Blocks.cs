// Stands in for ObjCRuntime.BlockLiteral and ObjCRuntime.TrampolineBlockBase of Apple's platform
// assembly: an Objective-C block as a struct that holds the invoke function pointer and a handle
// to the managed delegate it was made from.
using System;
using System.Runtime.InteropServices;

namespace ObjCRuntime
{
    [StructLayout (LayoutKind.Sequential)]
    public unsafe struct BlockLiteral : IDisposable
    {
        IntPtr isa;
        int flags;
        int reserved;
        IntPtr invoke;
        IntPtr descriptor;
        IntPtr local_handle;

        /// <summary>Makes a block whose invoke function is <paramref name="trampoline"/> and whose target is <paramref name="context"/>.</summary>
        public BlockLiteral (void* trampoline, object context, Type trampolineType, string trampolineMethod)
        {
            isa = IntPtr.Zero;
            flags = 0;
            reserved = 0;
            invoke = (IntPtr) trampoline;
            descriptor = IntPtr.Zero;
            local_handle = context is null ? IntPtr.Zero : GCHandle.ToIntPtr (GCHandle.Alloc (context));
        }

        public object Target => local_handle == IntPtr.Zero ? null : GCHandle.FromIntPtr (local_handle).Target;

        public IntPtr Invoke => invoke;

        public static T GetTarget<T> (IntPtr block) where T : class => GetTargetDelegate (block) as T;

        /// <summary>The managed object a block was made from, read from a block pointer.</summary>
        public static object GetTargetDelegate (IntPtr block)
        {
            if (block == IntPtr.Zero)
                return null;
            return ((BlockLiteral*) block)->Target;
        }

        /// <summary>A delegate that calls the block's invoke function (the block pointer goes as first argument).</summary>
        public T GetDelegateForBlock<T> () where T : Delegate
        {
            if (invoke == IntPtr.Zero)
                return null;
            return Marshal.GetDelegateForFunctionPointer<T> (invoke);
        }

        /// <summary>Copies a block to the heap (what _Block_copy does), so that it outlives the call that passed it.</summary>
        public static IntPtr Copy (IntPtr block)
        {
            if (block == IntPtr.Zero)
                return IntPtr.Zero;
            var source = (BlockLiteral*) block;
            var copy = (BlockLiteral*) NativeMemory.Alloc ((nuint) sizeof (BlockLiteral));
            *copy = *source;
            var target = source->Target;
            copy->local_handle = target is null ? IntPtr.Zero : GCHandle.ToIntPtr (GCHandle.Alloc (target));
            return (IntPtr) copy;
        }

        /// <summary>Releases a block made by <see cref="Copy"/>.</summary>
        public static void Release (IntPtr block)
        {
            if (block == IntPtr.Zero)
                return;
            ((BlockLiteral*) block)->Dispose ();
            NativeMemory.Free ((void*) block);
        }

        public void Dispose ()
        {
            if (local_handle != IntPtr.Zero) {
                GCHandle.FromIntPtr (local_handle).Free ();
                local_handle = IntPtr.Zero;
            }
        }
    }

    public abstract unsafe class TrampolineBlockBase
    {
        readonly IntPtr blockPtr;

        protected TrampolineBlockBase (BlockLiteral* block)
        {
            blockPtr = BlockLiteral.Copy ((IntPtr) block);
        }

        ~TrampolineBlockBase ()
        {
            BlockLiteral.Release (blockPtr);
        }

        protected IntPtr BlockPointer => blockPtr;

        protected static object GetExistingManagedDelegate (IntPtr block) => BlockLiteral.GetTargetDelegate (block) as Delegate;
    }
}
