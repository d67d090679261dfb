// Stands in for ObjCRuntime.NativeHandle of Apple's platform assembly (Microsoft.macOS):
// the pointer-sized handle of an Objective-C object, class or selector.
using System;

namespace ObjCRuntime
{
    public readonly struct NativeHandle : IEquatable<NativeHandle>
    {
        readonly IntPtr handle;

        public static readonly NativeHandle Zero = default (NativeHandle);

        public NativeHandle (IntPtr handle)
        {
            this.handle = handle;
        }

        public IntPtr Handle => handle;

        public static implicit operator IntPtr (NativeHandle value) => value.handle;

        public static implicit operator NativeHandle (IntPtr value) => new NativeHandle (value);

        public static unsafe explicit operator void* (NativeHandle value) => (void*) value.handle;

        public static unsafe explicit operator NativeHandle (void* value) => new NativeHandle ((IntPtr) value);

        public static bool operator == (NativeHandle left, NativeHandle right) => left.handle == right.handle;

        public static bool operator != (NativeHandle left, NativeHandle right) => left.handle != right.handle;

        public static bool operator == (NativeHandle left, IntPtr right) => left.handle == right;

        public static bool operator != (NativeHandle left, IntPtr right) => left.handle != right;

        public static bool operator == (IntPtr left, NativeHandle right) => left == right.handle;

        public static bool operator != (IntPtr left, NativeHandle right) => left != right.handle;

        public bool Equals (NativeHandle other) => other.handle == handle;

        public override bool Equals (object obj) => obj is NativeHandle other && other.handle == handle;

        public override int GetHashCode () => handle.GetHashCode ();

        public override string ToString () => "0x" + handle.ToString ("x");
    }
}
