// Stands in for Foundation.NSString, NSMutableString, NSStringEncoding and NSRange of Apple's
// platform assembly: an NSObject that carries a managed string.
using System;
using System.Runtime.InteropServices;
using System.Text;
using ObjCRuntime;

namespace Foundation
{
    public enum NSStringEncoding : ulong
    {
        ASCIIStringEncoding = 1,
        UTF8 = 4,
        Unicode = 10,
        UTF16LittleEndian = 0x94000100,
    }

    [StructLayout (LayoutKind.Sequential)]
    public struct NSRange
    {
        public nint Location;
        public nint Length;

        public NSRange (nint start, nint len)
        {
            Location = start;
            Length = len;
        }
    }

    [Register ("NSString", true)]
    public class NSString : NSObject, IComparable<NSString>
    {
        protected string value;

        public static readonly NSString Empty = new NSString (string.Empty);

        public NSString () : this (string.Empty)
        {
        }

        public NSString (string str)
        {
            if (str is null)
                throw new ArgumentNullException (nameof (str));
            value = str;
        }

        /// <summary>
        /// The native object's text is not read here. A string made from a handle holds an empty
        /// value, whereas the platform class wraps the native string's contents.
        /// </summary>
        protected internal NSString (NativeHandle handle) : base (handle)
        {
            value = string.Empty;
        }

        public nint Length => value.Length;

        public override string Description => value;

        public override string ToString () => value;

        public static implicit operator string (NSString str) => str?.value;

        public static explicit operator NSString (string str) => str is null ? null : new NSString (str);

        public static NSString FromData (NSData data, NSStringEncoding encoding)
        {
            if (data is null)
                return null;
            return new NSString (EncodingOf (encoding).GetString (data.ToArray ()));
        }

        public NSData Encode (NSStringEncoding encoding) => NSData.FromArray (EncodingOf (encoding).GetBytes (value));

        internal static Encoding EncodingOf (NSStringEncoding encoding)
        {
            switch (encoding) {
            case NSStringEncoding.ASCIIStringEncoding: return Encoding.ASCII;
            case NSStringEncoding.Unicode:
            case NSStringEncoding.UTF16LittleEndian: return Encoding.Unicode;
            // Any other encoding is read and written as UTF-8 in this stub, while the platform
            // uses the encoding named.
            default: return Encoding.UTF8;
            }
        }

        public static string FromHandle (NativeHandle handle) => Runtime.GetNSObject (handle)?.ToString ();

        public static NativeHandle CreateNative (string str) => str is null ? NativeHandle.Zero : new NSString (str).Handle;

        /// <summary>
        /// Does nothing in this stub, while the platform class releases the native string that
        /// CreateNative made.
        /// </summary>
        public static void ReleaseNative (NativeHandle handle)
        {
        }

        public int CompareTo (NSString other) => string.CompareOrdinal (value, other?.value);

        public override bool Equals (object obj) => obj is NSString other ? other.value == value : base.Equals (obj);

        public override int GetHashCode () => value.GetHashCode ();

        public static bool operator == (NSString a, NSString b)
        {
            if (a is null)
                return b is null;
            if (b is null)
                return false;
            return a.value == b.value;
        }

        public static bool operator != (NSString a, NSString b) => !(a == b);
    }

    [Register ("NSMutableString", true)]
    public class NSMutableString : NSString
    {
        public NSMutableString () : base (string.Empty)
        {
        }

        public NSMutableString (string str) : base (str)
        {
        }

        public void Append (NSString str) => value += str?.ToString ();

        public void SetString (NSString str) => value = str?.ToString () ?? string.Empty;
    }
}
