// Stands in for Foundation.NSNumber, NSValue, NSData, NSNull, NSError, NSException, NSCoder, NSDate
// and NSUuid of Apple's platform assembly: value objects that carry managed values.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using ObjCRuntime;

namespace Foundation
{
    [Register ("NSValue", true)]
    public class NSValue : NSObject
    {
        public NSValue ()
        {
        }

        protected internal NSValue (NativeHandle handle) : base (handle)
        {
        }
    }

    [Register ("NSNumber", true)]
    public class NSNumber : NSValue, IComparable<NSNumber>
    {
        readonly object value;

        NSNumber (object value)
        {
            this.value = value;
        }

        public NSNumber (int value) : this ((object) value) { }

        public NSNumber (long value) : this ((object) value) { }

        public NSNumber (double value) : this ((object) value) { }

        public NSNumber (float value) : this ((object) value) { }

        public NSNumber (bool value) : this ((object) value) { }

        /// <summary>The Objective-C type code of the value: "c" for a BOOL, "d" double, "f" float, else "q".</summary>
        public virtual string ObjCType => value is bool ? "c" : value is double ? "d" : value is float ? "f" : "q";

        public NSNumber (nint value) : this ((object) (long) value) { }

        public NSNumber (nuint value) : this ((object) (ulong) value) { }

        public NSNumber (uint value) : this ((object) value) { }

        public NSNumber (sbyte value) : this ((object) value) { }

        public NSNumber (byte value) : this ((object) value) { }

        public NSNumber (short value) : this ((object) value) { }

        public NSNumber (ushort value) : this ((object) value) { }

        public NSNumber (ulong value) : this ((object) value) { }

        public static NSNumber FromInt32 (int value) => new NSNumber (value);

        public static NSNumber FromInt64 (long value) => new NSNumber (value);

        public static NSNumber FromNInt (nint value) => new NSNumber (value);

        public static NSNumber FromNUInt (nuint value) => new NSNumber (value);

        public static NSNumber FromDouble (double value) => new NSNumber (value);

        public static NSNumber FromFloat (float value) => new NSNumber (value);

        public static NSNumber FromBoolean (bool value) => new NSNumber (value);

        public static NSNumber FromUInt32 (uint value) => new NSNumber (value);

        public static NSNumber FromByte (byte value) => new NSNumber (value);

        public static NSNumber FromSByte (sbyte value) => new NSNumber (value);

        double AsDouble => value is bool b ? (b ? 1 : 0) : Convert.ToDouble (value, CultureInfo.InvariantCulture);

        long AsInt64 => value is bool b ? (b ? 1 : 0) : value is double || value is float ? (long) AsDouble : value is ulong u ? unchecked ((long) u) : Convert.ToInt64 (value, CultureInfo.InvariantCulture);

        public bool BoolValue => AsInt64 != 0 || (value is double || value is float) && AsDouble != 0;

        public int Int32Value => unchecked ((int) AsInt64);

        public long Int64Value => AsInt64;

        public uint UInt32Value => unchecked ((uint) AsInt64);

        public ulong UInt64Value => unchecked ((ulong) AsInt64);

        public nint NIntValue => (nint) AsInt64;

        public nuint NUIntValue => unchecked ((nuint) (ulong) AsInt64);

        public sbyte SByteValue => unchecked ((sbyte) AsInt64);

        public byte ByteValue => unchecked ((byte) AsInt64);

        public short Int16Value => unchecked ((short) AsInt64);

        public double DoubleValue => AsDouble;

        public float FloatValue => (float) AsDouble;

        public NSString StringValue => new NSString (Description);

        public override string Description => value is bool b ? (b ? "1" : "0") : Convert.ToString (value, CultureInfo.InvariantCulture);

        public int CompareTo (NSNumber other) => other is null ? 1 : AsDouble.CompareTo (other.AsDouble);

        public override bool Equals (object obj) => obj is NSNumber other ? other.AsDouble == AsDouble : base.Equals (obj);

        public override int GetHashCode () => AsDouble.GetHashCode ();

        public static implicit operator NSNumber (int value) => new NSNumber (value);

        public static implicit operator NSNumber (bool value) => new NSNumber (value);

        public static implicit operator NSNumber (double value) => new NSNumber (value);

        public static implicit operator NSNumber (long value) => new NSNumber (value);

        public static implicit operator NSNumber (float value) => new NSNumber (value);

        public static explicit operator double (NSNumber number) => number.DoubleValue;

        public static explicit operator float (NSNumber number) => number.FloatValue;

        public static explicit operator bool (NSNumber number) => number.BoolValue;

        public static explicit operator int (NSNumber number) => number.Int32Value;

        public static explicit operator long (NSNumber number) => number.Int64Value;

        public static explicit operator nint (NSNumber number) => (nint) number.Int64Value;
    }

    [Register ("NSData", true)]
    public class NSData : NSObject
    {
        byte [] bytes = Array.Empty<byte> ();

        public NSData ()
        {
        }

        protected internal NSData (NativeHandle handle) : base (handle)
        {
        }

        public static NSData FromArray (byte [] buffer) => new NSData { bytes = buffer?.ToArray () ?? Array.Empty<byte> () };

        public static NSData FromString (string s) => FromArray (Encoding.UTF8.GetBytes (s ?? string.Empty));

        public static NSData FromString (string s, NSStringEncoding encoding) => FromArray (NSString.EncodingOf (encoding).GetBytes (s ?? string.Empty));

        public static NSData FromFile (string path) => System.IO.File.Exists (path) ? FromArray (System.IO.File.ReadAllBytes (path)) : null;

        public nuint Length => (nuint) bytes.Length;

        public byte [] ToArray () => bytes.ToArray ();

        public override string ToString () => Encoding.UTF8.GetString (bytes);

        public NSString ToString (NSStringEncoding encoding) => new NSString (NSString.EncodingOf (encoding).GetString (bytes));

        /// <summary>
        /// auxiliaryFile is ignored here, while the real call writes to an auxiliary file and then
        /// renames it. A failed write throws from File.WriteAllBytes; Apple's NSData returns false
        /// instead.
        /// </summary>
        public bool Save (string file, bool auxiliaryFile)
        {
            System.IO.File.WriteAllBytes (file, bytes);
            return true;
        }

        public override string Description => "{length = " + bytes.Length + "}";
    }

    /// <summary>
    /// Adds nothing to NSData, so the bytes cannot grow or change. The real NSMutableData has
    /// append and length-setting members.
    /// </summary>
    [Register ("NSMutableData", true)]
    public class NSMutableData : NSData
    {
    }

    [Register ("NSNull", true)]
    public class NSNull : NSObject
    {
        public static readonly NSNull Null = new NSNull ();

        public override string Description => "<null>";
    }

    [Register ("NSError", true)]
    public class NSError : NSObject
    {
        public NSError ()
        {
        }

        protected internal NSError (NativeHandle handle) : base (handle)
        {
        }

        public NSError (NSString domain, nint code) : this (domain, code, null)
        {
        }

        public NSError (NSString domain, nint code, NSDictionary userInfo)
        {
            Domain = domain?.ToString ();
            Code = code;
            UserInfo = userInfo ?? new NSDictionary ();
        }

        public static NSError FromDomain (NSString domain, nint code) => new NSError (domain, code);

        public static NSError FromDomain (NSString domain, nint code, NSDictionary userInfo) => new NSError (domain, code, userInfo);

        public static readonly NSString LocalizedDescriptionKey = new NSString ("NSLocalizedDescription");

        public string Domain { get; }

        public nint Code { get; }

        public NSDictionary UserInfo { get; } = new NSDictionary ();

        public string LocalizedDescription => UserInfo [LocalizedDescriptionKey]?.ToString () ?? $"The operation couldn't be completed. ({Domain} error {Code}.)";

        public override string Description => LocalizedDescription;
    }

    [Register ("NSException", true)]
    public class NSException : NSObject
    {
        public NSException ()
        {
        }

        public NSException (string name, string reason, NSDictionary userInfo)
        {
            Name = name;
            Reason = reason;
            UserInfo = userInfo;
        }

        public string Name { get; }

        public string Reason { get; }

        public NSDictionary UserInfo { get; }

        public override string Description => Reason;
    }

    /// <summary>
    /// Has none of the encode and decode members of the real NSCoder.
    /// </summary>
    [Register ("NSCoder", true)]
    public class NSCoder : NSObject
    {
    }

    [Register ("NSDate", true)]
    public class NSDate : NSObject
    {
        static readonly DateTime referenceDate = new DateTime (2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public NSDate ()
        {
            SecondsSinceReferenceDate = (DateTime.UtcNow - referenceDate).TotalSeconds;
        }

        NSDate (double seconds)
        {
            SecondsSinceReferenceDate = seconds;
        }

        public double SecondsSinceReferenceDate { get; }

        public static NSDate Now => new NSDate ();

        public static NSDate FromTimeIntervalSinceReferenceDate (double secs) => new NSDate (secs);

        public static NSDate FromTimeIntervalSinceNow (double secs) => new NSDate ((DateTime.UtcNow - referenceDate).TotalSeconds + secs);

        public static explicit operator DateTime (NSDate date) => referenceDate.AddSeconds (date.SecondsSinceReferenceDate);

        public static explicit operator NSDate (DateTime date) => new NSDate ((date.ToUniversalTime () - referenceDate).TotalSeconds);

        public override string Description => ((DateTime) this).ToString ("yyyy-MM-dd HH:mm:ss +0000", CultureInfo.InvariantCulture);
    }

    [Register ("NSUUID", true)]
    public class NSUuid : NSObject
    {
        readonly Guid guid;

        public NSUuid ()
        {
            guid = Guid.NewGuid ();
        }

        public NSUuid (string str)
        {
            guid = Guid.Parse (str);
        }

        public string AsString () => guid.ToString ().ToUpperInvariant ();

        public override string Description => AsString ();
    }
}
