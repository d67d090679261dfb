// Stands in for CoreGraphics.CGPoint, CGSize, CGRect, CGColor and CGImage of Apple's platform
// assembly: plain geometry structs with nfloat fields, a colour as four components, an image as
// its pixel size.
using System;
using System.Globalization;
using ObjCRuntime;

namespace CoreGraphics
{
    public struct CGPoint : IEquatable<CGPoint>
    {
        public nfloat X;
        public nfloat Y;

        public static readonly CGPoint Empty = default (CGPoint);

        public CGPoint (nfloat x, nfloat y)
        {
            X = x;
            Y = y;
        }

        public CGPoint (double x, double y)
        {
            X = (nfloat) x;
            Y = (nfloat) y;
        }

        public bool IsEmpty => X == 0 && Y == 0;

        public bool Equals (CGPoint other) => X == other.X && Y == other.Y;

        public override bool Equals (object obj) => obj is CGPoint other && Equals (other);

        public override int GetHashCode () => HashCode.Combine (X, Y);

        public static bool operator == (CGPoint a, CGPoint b) => a.Equals (b);

        public static bool operator != (CGPoint a, CGPoint b) => !a.Equals (b);

        public override string ToString () => string.Format (CultureInfo.InvariantCulture, "{{X={0}, Y={1}}}", X, Y);
    }

    public struct CGSize : IEquatable<CGSize>
    {
        public nfloat Width;
        public nfloat Height;

        public static readonly CGSize Empty = default (CGSize);

        public CGSize (nfloat width, nfloat height)
        {
            Width = width;
            Height = height;
        }

        public CGSize (double width, double height)
        {
            Width = (nfloat) width;
            Height = (nfloat) height;
        }

        public bool IsEmpty => Width == 0 && Height == 0;

        public bool Equals (CGSize other) => Width == other.Width && Height == other.Height;

        public override bool Equals (object obj) => obj is CGSize other && Equals (other);

        public override int GetHashCode () => HashCode.Combine (Width, Height);

        public static bool operator == (CGSize a, CGSize b) => a.Equals (b);

        public static bool operator != (CGSize a, CGSize b) => !a.Equals (b);

        public override string ToString () => string.Format (CultureInfo.InvariantCulture, "{{Width={0}, Height={1}}}", Width, Height);
    }

    public struct CGRect : IEquatable<CGRect>
    {
        CGPoint location;
        CGSize size;

        public static readonly CGRect Empty = default (CGRect);

        public CGRect (CGPoint location, CGSize size)
        {
            this.location = location;
            this.size = size;
        }

        public CGRect (nfloat x, nfloat y, nfloat width, nfloat height)
        {
            location = new CGPoint (x, y);
            size = new CGSize (width, height);
        }

        public CGRect (double x, double y, double width, double height)
        {
            location = new CGPoint (x, y);
            size = new CGSize (width, height);
        }

        public CGPoint Location {
            get => location;
            set => location = value;
        }

        public CGSize Size {
            get => size;
            set => size = value;
        }

        public nfloat X {
            get => location.X;
            set => location.X = value;
        }

        public nfloat Y {
            get => location.Y;
            set => location.Y = value;
        }

        public nfloat Width {
            get => size.Width;
            set => size.Width = value;
        }

        public nfloat Height {
            get => size.Height;
            set => size.Height = value;
        }

        public nfloat Left => X;

        public nfloat Right => X + Width;

        public nfloat Top => Y;

        public nfloat Bottom => Y + Height;

        public nfloat GetMinX () => X;

        public nfloat GetMaxX () => X + Width;

        public nfloat GetMinY () => Y;

        public nfloat GetMaxY () => Y + Height;

        public nfloat GetMidX () => X + Width / 2;

        public nfloat GetMidY () => Y + Height / 2;

        public bool IsEmpty => Width <= 0 || Height <= 0;

        public bool Contains (CGPoint point) => point.X >= X && point.X < X + Width && point.Y >= Y && point.Y < Y + Height;

        public CGRect Inset (nfloat dx, nfloat dy) => new CGRect (X + dx, Y + dy, Width - 2 * dx, Height - 2 * dy);

        public bool Equals (CGRect other) => location.Equals (other.location) && size.Equals (other.size);

        public override bool Equals (object obj) => obj is CGRect other && Equals (other);

        public override int GetHashCode () => HashCode.Combine (location, size);

        public static bool operator == (CGRect a, CGRect b) => a.Equals (b);

        public static bool operator != (CGRect a, CGRect b) => !a.Equals (b);

        public override string ToString () => string.Format (CultureInfo.InvariantCulture, "{{X={0},Y={1},Width={2},Height={3}}}", X, Y, Width, Height);
    }

    public class CGColor : INativeObject
    {
        public CGColor (nfloat red, nfloat green, nfloat blue, nfloat alpha)
        {
            Components = new [] { red, green, blue, alpha };
        }

        public CGColor (nfloat red, nfloat green, nfloat blue) : this (red, green, blue, 1)
        {
        }

        /// <summary>
        /// Handle is always Zero in this stub, unlike the real CGColor, whose handle refers to a
        /// native colour object.
        /// </summary>
        public NativeHandle Handle => NativeHandle.Zero;

        public nfloat [] Components { get; }

        public nfloat Alpha => Components [3];
    }

    public class CGImage : INativeObject, IDisposable
    {
        /// <summary>
        /// This stub's image keeps only a pixel size, with no pixels, colour space or native image
        /// behind it.
        /// </summary>
        public CGImage (nint width, nint height)
        {
            Width = width;
            Height = height;
        }

        public NativeHandle Handle => NativeHandle.Zero;

        public nint Width { get; }

        public nint Height { get; }

        /// <summary>
        /// Dispose does nothing in this stub, whereas the real CGImage releases its native image.
        /// </summary>
        public void Dispose ()
        {
        }
    }
}
