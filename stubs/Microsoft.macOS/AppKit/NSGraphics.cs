// Stands in for AppKit.NSColor, NSFont, NSFontManager, NSImage, NSImageRep, NSBitmapImageRep,
// NSParagraphStyle, NSMutableParagraphStyle, NSStringAttributes and NSStringDrawing of Apple's
// platform assembly: colours as components, fonts as name and size, images as size and
// representations, text measured with a fixed advance per character; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
    [Register ("NSColor", true)]
    public class NSColor : NSObject
    {
        NSColor (string name, nfloat red, nfloat green, nfloat blue, nfloat alpha)
        {
            Name = name;
            RedComponent = red;
            GreenComponent = green;
            BlueComponent = blue;
            AlphaComponent = alpha;
        }

        protected internal NSColor (NativeHandle handle) : base (handle)
        {
        }

        public string Name { get; }

        public virtual nfloat RedComponent { get; }

        public virtual nfloat GreenComponent { get; }

        public virtual nfloat BlueComponent { get; }

        public virtual nfloat AlphaComponent { get; }

        public virtual CGColor CGColor => new CGColor (RedComponent, GreenComponent, BlueComponent, AlphaComponent);

        public static NSColor FromRgba (nfloat red, nfloat green, nfloat blue, nfloat alpha) => new NSColor (null, red, green, blue, alpha);

        public static NSColor FromRgb (nfloat red, nfloat green, nfloat blue) => new NSColor (null, red, green, blue, 1);

        public static NSColor FromSrgb (nfloat red, nfloat green, nfloat blue, nfloat alpha) => new NSColor (null, red, green, blue, alpha);

        public static NSColor FromCalibratedRgba (nfloat red, nfloat green, nfloat blue, nfloat alpha) => new NSColor (null, red, green, blue, alpha);

        public static NSColor FromWhite (nfloat white, nfloat alpha) => new NSColor (null, white, white, white, alpha);

        public static NSColor FromCGColor (CGColor color) => color is null ? null : new NSColor (null, color.Components [0], color.Components [1], color.Components [2], color.Components [3]);

        public virtual NSColor ColorWithAlphaComponent (nfloat alpha) => new NSColor (Name, RedComponent, GreenComponent, BlueComponent, alpha);

        /// <summary>
        /// Named colours here are fixed greys with stored components, whereas AppKit's system
        /// colours such as labelColor follow the current appearance.
        /// </summary>
        static NSColor Named (string name, double white, double alpha = 1) => new NSColor (name, (nfloat) white, (nfloat) white, (nfloat) white, (nfloat) alpha);

        public static NSColor Clear { get; } = Named ("clearColor", 0, 0);

        public static NSColor Black { get; } = Named ("blackColor", 0);

        public static NSColor White { get; } = Named ("whiteColor", 1);

        public static NSColor Gray { get; } = Named ("grayColor", 0.5);

        public static NSColor LightGray { get; } = Named ("lightGrayColor", 2.0 / 3);

        public static NSColor DarkGray { get; } = Named ("darkGrayColor", 1.0 / 3);

        public static NSColor Red { get; } = new NSColor ("redColor", 1, 0, 0, 1);

        public static NSColor Green { get; } = new NSColor ("greenColor", 0, 1, 0, 1);

        public static NSColor Blue { get; } = new NSColor ("blueColor", 0, 0, 1, 1);

        public static NSColor ControlText { get; } = Named ("controlTextColor", 0);

        public static NSColor ControlBackground { get; } = Named ("controlBackgroundColor", 1);

        public static NSColor WindowBackground { get; } = Named ("windowBackgroundColor", 0.93);

        public static NSColor Text { get; } = Named ("textColor", 0);

        public static NSColor SecondaryLabelColor { get; } = Named ("secondaryLabelColor", 0, 0.5);

        public static NSColor LabelColor { get; } = Named ("labelColor", 0);

        public static NSColor Grid { get; } = Named ("gridColor", 0.8);

        public override string Description => Name ?? $"rgba({RedComponent}, {GreenComponent}, {BlueComponent}, {AlphaComponent})";
    }

    [Register ("NSFont", true)]
    public class NSFont : NSObject
    {
        NSFont (string fontName, nfloat pointSize)
        {
            FontName = fontName;
            PointSize = pointSize;
        }

        protected internal NSFont (NativeHandle handle) : base (handle)
        {
        }

        public virtual string FontName { get; }

        public virtual string FamilyName => FontName?.Split ('-') [0];

        public virtual string DisplayName => FontName;

        public virtual nfloat PointSize { get; }

        public virtual NSFontTraitMask Traits { get; internal set; }

        /// <summary>
        /// Metrics are fixed fractions of the point size, so a 10 pt font has cap height 7 and
        /// ascender 8; AppKit reads them from the font itself.
        /// </summary>
        public virtual nfloat CapHeight => PointSize * (nfloat) 0.7;

        public virtual nfloat XHeight => PointSize * (nfloat) 0.5;

        public virtual nfloat Ascender => PointSize * (nfloat) 0.8;

        public virtual nfloat Descender => -PointSize * (nfloat) 0.2;

        public virtual nfloat LeftDocumentLineHeight => PointSize * (nfloat) 1.2;

        public virtual bool IsFixedPitch => NSFontManager.SharedFontManager.IsFixedPitchFamily (FamilyName);

        /// <summary>A font of an installed family (see NSFontManager.AvailableFontFamilies); null for an unknown name.</summary>
        public static NSFont FromFontName (string fontName, nfloat fontSize)
        {
            if (string.IsNullOrEmpty (fontName))
                return null;
            var family = fontName.Split ('-') [0];
            if (!NSFontManager.SharedFontManager.AvailableFontFamilies.Contains (family))
                return null;
            return new NSFont (fontName, fontSize <= 0 ? 12 : fontSize);
        }

        public static NSFont SystemFontOfSize (nfloat fontSize) => new NSFont (".AppleSystemUIFont", fontSize <= 0 ? 13 : fontSize);

        public static NSFont BoldSystemFontOfSize (nfloat fontSize) => new NSFont (".AppleSystemUIFontBold", fontSize <= 0 ? 13 : fontSize) { Traits = NSFontTraitMask.Bold };

        /// <summary>
        /// The weight is ignored, so every weight gives the regular system font; AppKit applies the
        /// weight.
        /// </summary>
        public static NSFont SystemFontOfSize (nfloat fontSize, nfloat weight) => SystemFontOfSize (fontSize);

        public static NSFont MonospacedSystemFont (nfloat fontSize, nfloat weight) => new NSFont ("Menlo", fontSize);

        public static nfloat SystemFontSize => 13;

        public static nfloat SmallSystemFontSize => 11;

        public static nfloat LabelFontSize => 10;

        internal NSFont WithTraits (NSFontTraitMask traits) => new NSFont (FontName, PointSize) { Traits = traits };

        public override string Description => $"{FontName} {PointSize}pt";
    }

    [Register ("NSFontManager", true)]
    public class NSFontManager : NSObject
    {
        static readonly NSFontManager shared = new NSFontManager ();

        static readonly string [] fixedPitch = { "Menlo", "Monaco", "Courier", "Courier New", "Andale Mono", "PT Mono", "SF Mono" };

        static readonly string [] families = { "Helvetica", "Helvetica Neue", "Arial", "Times", "Times New Roman", "Georgia", "Verdana", "Menlo", "Monaco", "Courier", "Courier New", "Andale Mono", "PT Mono", "SF Mono", ".AppleSystemUIFont", ".AppleSystemUIFontBold" };

        public static NSFontManager SharedFontManager => shared;

        /// <summary>
        /// Families come from a fixed list rather than the installed fonts, and names starting with
        /// a dot are left out.
        /// </summary>
        public virtual string [] AvailableFontFamilies => families.Where (name => !name.StartsWith (".", StringComparison.Ordinal)).ToArray ();

        internal bool IsFixedPitchFamily (string family) => fixedPitch.Contains (family);

        /// <summary>
        /// Only the trait flags change and the font name stays the same, whereas AppKit substitutes
        /// a face of the family that has the trait.
        /// </summary>
        public virtual NSFont ConvertFont (NSFont fontObj, NSFontTraitMask trait) => fontObj?.WithTraits (fontObj.Traits | trait);

        public virtual NSFontTraitMask TraitsOfFont (NSFont fontObj) => fontObj?.Traits ?? 0;
    }

    [Register ("NSImageRep", true)]
    public class NSImageRep : NSObject
    {
        public NSImageRep ()
        {
        }

        public NSImageRep (CGSize size)
        {
            Size = size;
        }

        public virtual CGSize Size { get; set; }

        public virtual nint PixelsWide => (nint) (double) Size.Width;

        public virtual nint PixelsHigh => (nint) (double) Size.Height;
    }

    [Register ("NSBitmapImageRep", true)]
    public class NSBitmapImageRep : NSImageRep
    {
        public NSBitmapImageRep (CGSize size) : base (size)
        {
        }

        public NSBitmapImageRep (CGImage image) : base (new CGSize ((double) image.Width, (double) image.Height))
        {
        }

        public virtual CGImage CGImage => new CGImage (PixelsWide, PixelsHigh);
    }

    [Register ("NSImage", true)]
    public class NSImage : NSObject
    {
        readonly List<NSImageRep> representations = new List<NSImageRep> ();
        CGSize size;

        public NSImage ()
        {
        }

        public NSImage (CGSize size)
        {
            this.size = size;
        }

        public NSImage (string fileName)
        {
            // Only the name is kept and no file is read, whereas AppKit loads the image from the
            // file.
            Name = fileName;
        }

        /// <summary>
        /// The data is ignored and the image stays empty with no representations, unlike AppKit,
        /// which decodes it.
        /// </summary>
        public NSImage (NSData data)
        {
        }

        public NSImage (CGImage cgImage, CGSize size)
        {
            this.size = size;
            representations.Add (new NSBitmapImageRep (cgImage));
        }

        protected internal NSImage (NativeHandle handle) : base (handle)
        {
        }

        /// <summary>A named image is a blank placeholder with one representation.</summary>
        public static NSImage ImageNamed (string name)
        {
            // Any name gives a 128 by 128 blank here, whereas AppKit returns null for a name it
            // cannot find.
            var image = new NSImage { Name = name };
            image.representations.Add (new NSBitmapImageRep (new CGSize (128, 128)));
            return image;
        }

        public virtual string Name { get; set; }

        public virtual CGSize Size {
            get => size.IsEmpty && representations.Count > 0 ? representations [0].Size : size;
            set => size = value;
        }

        public virtual bool Template { get; set; }

        public virtual void AddRepresentation (NSImageRep imageRep)
        {
            if (imageRep is not null)
                representations.Add (imageRep);
        }

        public virtual void RemoveRepresentation (NSImageRep imageRep) => representations.Remove (imageRep);

        public virtual NSImageRep [] Representations () => representations.ToArray ();

        public virtual void Draw (CGRect dstSpacePortionRect, CGRect srcSpacePortionRect, NSCompositingOperation op, nfloat requestedAlpha)
        {
        }

        public virtual void Draw (CGRect rect)
        {
        }

        public virtual void LockFocus ()
        {
        }

        public virtual void UnlockFocus ()
        {
        }

        public virtual CGImage CGImage => new CGImage ((nint) (double) Size.Width, (nint) (double) Size.Height);

        /// <summary>
        /// Returns empty data rather than TIFF bytes of the image.
        /// </summary>
        public virtual NSData AsTiff () => NSData.FromArray (new byte [0]);

        public override string Description => Name ?? $"NSImage {Size}";
    }

    [Register ("NSParagraphStyle", true)]
    public class NSParagraphStyle : NSObject
    {
        public static NSParagraphStyle Default { get; } = new NSParagraphStyle ();

        public virtual NSLineBreakMode LineBreakMode { get; set; }

        public virtual NSTextAlignment Alignment { get; set; }
    }

    [Register ("NSMutableParagraphStyle", true)]
    public class NSMutableParagraphStyle : NSParagraphStyle
    {
    }

    public class NSStringAttributes
    {
        public NSFont Font { get; set; }

        public NSColor ForegroundColor { get; set; }

        public NSColor BackgroundColor { get; set; }

        public NSParagraphStyle ParagraphStyle { get; set; }

        /// <summary>
        /// BackgroundColor is never written into the dictionary, though AppKit's attributes carry
        /// it under NSBackgroundColor.
        /// </summary>
        public NSDictionary Dictionary {
            get {
                var dictionary = new NSMutableDictionary ();
                if (Font is not null)
                    dictionary ["NSFont"] = Font;
                if (ForegroundColor is not null)
                    dictionary ["NSColor"] = ForegroundColor;
                if (ParagraphStyle is not null)
                    dictionary ["NSParagraphStyle"] = ParagraphStyle;
                return dictionary;
            }
        }
    }

    /// <summary>Measures text with the font's size: each character advances 0.6 of the point size, a line is 1.2 high.</summary>
    public static class NSStringDrawing
    {
        public static CGSize StringSize (this string str, NSStringAttributes attributes)
        {
            var pointSize = (double) (attributes?.Font?.PointSize ?? 13);
            var lines = (str ?? string.Empty).Split ('\n');
            var width = lines.Max (line => line.Length) * pointSize * 0.6;
            return new CGSize (width, lines.Length * pointSize * 1.2);
        }

        public static CGSize StringSize (this NSString str, NSStringAttributes attributes) => StringSize (str?.ToString (), attributes);

        public static void DrawAtPoint (this string str, CGPoint point, NSStringAttributes attributes)
        {
        }

        public static void DrawInRect (this string str, CGRect rect, NSStringAttributes attributes)
        {
        }
    }

    [Register ("NSSavePanel", true)]
    public class NSSavePanel : NSResponder
    {
        protected NSSavePanel ()
        {
        }

        protected internal NSSavePanel (NativeHandle handle) : base (handle)
        {
        }

        public static NSSavePanel SavePanel => new NSSavePanel ();

        public virtual NSView AccessoryView { get; set; }

        public virtual string [] AllowedFileTypes { get; set; }

        public virtual string NameFieldLabel { get; set; }

        public virtual string NameFieldStringValue { get; set; } = string.Empty;

        public virtual string Prompt { get; set; }

        public virtual string Title { get; set; }

        public virtual string Message { get; set; }

        public virtual NSUrl DirectoryUrl { get; set; }

        public virtual bool CanCreateDirectories { get; set; } = true;

        /// <summary>The URL the person chose (set by the console or a test before RunModal returns OK).</summary>
        public virtual NSUrl Url { get; set; }

        /// <summary>
        /// Answers the panel the way a person would: the next answer queued with <see cref="QueueAnswer"/>
        /// (a path, or null for Cancel); with none queued the panel is cancelled.
        /// </summary>
        public virtual nint RunModal ()
        {
            var answer = NextAnswer ();
            if (answer is null)
                return (nint) (long) NSModalResponse.Cancel;
            Url = NSUrl.FromFilename (answer);
            return (nint) (long) NSModalResponse.OK;
        }

        public virtual nint RunModal (string directory, string fileName)
        {
            if (directory is not null)
                DirectoryUrl = NSUrl.FromFilename (directory);
            if (fileName is not null)
                NameFieldStringValue = fileName;
            return RunModal ();
        }

        static readonly Queue<string> answers = new Queue<string> ();

        /// <summary>Queues what a person picks in the next open or save panel (a path; null cancels).</summary>
        public static void QueueAnswer (string path)
        {
            lock (answers)
                answers.Enqueue (path);
        }

        internal static string NextAnswer ()
        {
            lock (answers)
                return answers.Count > 0 ? answers.Dequeue () : null;
        }
    }

    [Register ("NSOpenPanel", true)]
    public class NSOpenPanel : NSSavePanel
    {
        protected NSOpenPanel ()
        {
        }

        public static NSOpenPanel OpenPanel => new NSOpenPanel ();

        public virtual bool AllowsMultipleSelection { get; set; }

        public virtual bool CanChooseDirectories { get; set; }

        public virtual bool CanChooseFiles { get; set; } = true;

        public virtual bool ResolvesAliases { get; set; } = true;

        public virtual NSUrl [] Urls => Url is null ? Array.Empty<NSUrl> () : new [] { Url };
    }
}
