// Stands in for ObjCRuntime.Selector and ObjCRuntime.Class of Apple's platform assembly: names of
// selectors and classes interned to stable handles by the managed runtime stand-in (Runtime.cs).
using System;

namespace ObjCRuntime
{
    public class Selector : INativeObject, IEquatable<Selector>
    {
        readonly NativeHandle handle;

        public Selector (string name)
        {
            handle = Runtime.InternSelector (name);
        }

        public Selector (NativeHandle sel)
        {
            handle = sel;
        }

        public NativeHandle Handle => handle;

        public string Name => Runtime.SelectorName (handle);

        public static NativeHandle GetHandle (string name) => Runtime.InternSelector (name);

        public static string GetName (NativeHandle handle) => Runtime.SelectorName (handle);

        public static Selector FromHandle (NativeHandle sel) => sel == IntPtr.Zero ? null : new Selector (sel);

        public static bool operator == (Selector left, Selector right)
        {
            if (left is null)
                return right is null;
            if (right is null)
                return false;
            return left.handle == right.handle;
        }

        public static bool operator != (Selector left, Selector right) => !(left == right);

        public bool Equals (Selector other) => other is not null && other.handle == handle;

        public override bool Equals (object obj) => obj is Selector other && other.handle == handle;

        public override int GetHashCode () => handle.GetHashCode ();

        public override string ToString () => Name;
    }

    public class Class : INativeObject
    {
        readonly NativeHandle handle;

        public Class (string name)
        {
            // Any name gets a handle here, since the name is interned rather than looked up. On
            // the platform, the constructor throws for a class the Objective-C runtime does not
            // know, and GetHandle gives a zero handle.
            handle = Runtime.InternClass (name);
        }

        public Class (Type type)
        {
            handle = Runtime.InternClass (Runtime.GetRegisteredName (type));
        }

        public Class (NativeHandle handle)
        {
            this.handle = handle;
        }

        public NativeHandle Handle => handle;

        public string Name => Runtime.ClassName (handle);

        public static NativeHandle GetHandle (string name) => Runtime.InternClass (name);

        public static NativeHandle GetHandle (Type type) => Runtime.InternClass (Runtime.GetRegisteredName (type));

        public static string GetName (NativeHandle handle) => Runtime.ClassName (handle);

        public override string ToString () => Name;
    }
}
