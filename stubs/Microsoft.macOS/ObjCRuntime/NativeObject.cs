// Stands in for ObjCRuntime.INativeObject, NativeObjectExtensions, DisposableObject, BaseWrapper
// and ThrowHelper of Apple's platform assembly.
using System;
using Foundation;

namespace ObjCRuntime
{
    public interface INativeObject
    {
        NativeHandle Handle { get; }
    }

    public static class NativeObjectExtensions
    {
        public static NativeHandle GetHandle (this INativeObject self) => self is null ? NativeHandle.Zero : self.Handle;

        public static NativeHandle GetNonNullHandle (this INativeObject self, string argumentName)
        {
            if (self is null)
                ThrowHelper.ThrowArgumentNullException (argumentName);
            var handle = self.Handle;
            if (handle == IntPtr.Zero)
                throw new ObjectDisposedException (argumentName);
            return handle;
        }
    }

    public static class ThrowHelper
    {
        public static void ThrowArgumentNullException (string argumentName) => throw new ArgumentNullException (argumentName);

        public static void ThrowArgumentException (string argumentName, string message) => throw new ArgumentException (message, argumentName);
    }

    public abstract class DisposableObject : INativeObject, IDisposable
    {
        NativeHandle handle;

        protected DisposableObject ()
        {
        }

        /// <summary>
        /// The owns flag is dropped, and Dispose only clears the handle, so nothing is released.
        /// The platform's DisposableObject keeps owns and releases an owned handle when disposed.
        /// </summary>
        protected DisposableObject (NativeHandle handle, bool owns)
        {
            this.handle = handle;
        }

        public NativeHandle Handle {
            get => handle;
            protected set => handle = value;
        }

        public void Dispose ()
        {
            Dispose (true);
            GC.SuppressFinalize (this);
        }

        protected virtual void Dispose (bool disposing)
        {
            handle = NativeHandle.Zero;
        }
    }

    /// <summary>Wraps a native object that implements a protocol; the wrapper's calls go to that object's handle.</summary>
    public abstract class BaseWrapper : NSObject
    {
        protected BaseWrapper (NativeHandle handle, bool owns) : base (handle)
        {
        }
    }
}
