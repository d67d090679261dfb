// Stands in for IUtils, Setup and ISplitView/IImageView of the app's native frameworks: named
// colours (a neutral placeholder palette, as nothing is drawn), fonts by type, blank placeholder
// images by name, hex colours, labels, boxes, link views, text fields, line wrapping of alert
// texts, and the UI set-up the app runs at launch.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using Dratanor.ConnectionManager.Mac.Native;

namespace NativeFrameworks
{
	[NativeClass ("IUtils")]
	static class IUtilsStandIn
	{
		static readonly object sync = new object ();
		static readonly Dictionary<string, NSColor> colors = new Dictionary<string, NSColor> (StringComparer.Ordinal);
		static readonly Dictionary<string, string> colorNames = new Dictionary<string, string> (StringComparer.Ordinal);

		/// <summary>
		/// The framework's asset catalogue is not here. A named colour is a stable placeholder: dark
		/// for text, light for backgrounds, mid grey otherwise; the same name gives the same object.
		/// </summary>
		[Export ("colorNamed:")]
		public static NSColor ColorNamed (string name)
		{
			if (string.IsNullOrEmpty (name))
				return null;
			lock (sync) {
				if (!colors.TryGetValue (name, out var color)) {
					double white = name.Contains ("Text", StringComparison.Ordinal) ? 0.1 : name.Contains ("Background", StringComparison.Ordinal) ? 0.96 : 0.5;
					color = name == "Clear" || name.EndsWith ("ClearColor", StringComparison.Ordinal) ? NSColor.Clear : NSColor.FromWhite ((nfloat) white, 1);
					if (color != NSColor.Clear)
						colors [name] = color;
					colorNames [name] = name;
				}
				return color;
			}
		}

		/// <summary>A colour from "RRGGBB", "#RRGGBB" or "RRGGBBAA"; null when the text is not hex.</summary>
		[Export ("colorFromHexString:")]
		public static NSColor ColorFromHexString (string value)
		{
			if (value is null)
				return null;
			var hex = value.Trim ().TrimStart ('#');
			if (hex.StartsWith ("0x", StringComparison.OrdinalIgnoreCase))
				hex = hex.Substring (2);
			if (hex.Length == 3)
				hex = string.Concat (hex [0], hex [0], hex [1], hex [1], hex [2], hex [2]);
			if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse (hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var number))
				return null;
			uint alpha = 255;
			if (hex.Length == 8) {
				alpha = number & 0xff;
				number >>= 8;
			}
			return FromRgb (number, alpha);
		}

		static NSColor FromRgb (uint rgb, uint alpha) => NSColor.FromRgba ((nfloat) ((rgb >> 16) & 0xff) / 255, (nfloat) ((rgb >> 8) & 0xff) / 255, (nfloat) (rgb & 0xff) / 255, (nfloat) alpha / 255);

		/// <summary>A colour from 0xRRGGBB; reverse reads the bytes the other way round (0xBBGGRR).</summary>
		[Export ("colorWithHexValue:reverse:")]
		public static NSColor ColorWithHexValue (uint value, bool reverse)
		{
			if (reverse)
				value = ((value & 0xff) << 16) | (value & 0xff00) | ((value >> 16) & 0xff);
			return FromRgb (value & 0xffffff, 255);
		}

		/// <summary>The colour a preference key holds (hex text), else the named colour given as value.</summary>
		[Export ("colorWithKey:value:")]
		public static NSColor ColorWithKey (string key, string value)
		{
			var stored = key is null ? null : Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding.PreferencesManager.Shared.StringForKey (key);
			return (stored is null ? null : ColorFromHexString (stored)) ?? ColorNamed (value);
		}

		/// <summary>Font types of Constants.g.cs: 1 bold, 3 black and 5 title bar are bold faces; the rest regular.</summary>
		[Export ("fontWithType:size:")]
		public static NSFont FontWithType (int fontType, int size)
		{
			switch (fontType) {
			case FontType.Bold:
			case FontType.Black:
			case FontType.TitleBar:
				return NSFont.BoldSystemFontOfSize (size);
			default:
				return NSFont.SystemFontOfSize (size);
			}
		}

		/// <summary>The framework's images are not here: a blank placeholder that keeps the name.</summary>
		[Export ("imageNamed:")]
		public static NSImage ImageNamed (string name) => string.IsNullOrEmpty (name) ? null : NSImage.ImageNamed (name);

		[Export ("boxWithFrame:border:background:superview:")]
		public static NSBox BoxWithFrame (CGRect frame, string borderColor, string backgroundColor, NSView superview)
		{
			var box = new NSBox (frame) {
				BoxType = NSBoxType.Custom,
				BorderColor = ColorNamed (borderColor),
				FillColor = ColorNamed (backgroundColor),
				ContentViewMargins = new CGSize (0, 0),
			};
			superview?.AddSubview (box);
			return box;
		}

		[Export ("labelWithFrame:text:fontSize:color:superview:")]
		public static NSTextField LabelWithFrame (CGRect frame, string text, int fontSize, string colorName, NSView superview)
		{
			var label = NSTextField.CreateLabel (text ?? string.Empty);
			label.Frame = frame;
			label.Font = NSFont.SystemFontOfSize (fontSize);
			label.TextColor = ColorNamed (colorName);
			superview?.AddSubview (label);
			return label;
		}

		/// <summary>A text, a link button that sends action to target, and a trailing text.</summary>
		[Export ("linkViewWithText:link:anotherText:target:action:superview:")]
		public static NSView LinkViewWithText (string text, string link, string anotherText, NSObject target, Selector action, NSView superview)
		{
			var bounds = superview?.Bounds ?? new CGRect (0, 0, 400, 60);
			var view = new NSView (bounds);
			view.AddSubview (NSTextField.CreateLabel (text ?? string.Empty));
			var button = new NSButton { Title = link ?? string.Empty, Bordered = false, Target = target, Action = action };
			view.AddSubview (button);
			if (!string.IsNullOrEmpty (anotherText))
				view.AddSubview (NSTextField.CreateLabel (anotherText));
			superview?.AddSubview (view);
			return view;
		}

		/// <summary>"(x, y, w, h)" or "{{x, y}, {w, h}}" into a rectangle; an unreadable text gives an empty one.</summary>
		[Export ("rectFromString:")]
		public static CGRect RectFromString (string value)
		{
			var numbers = new List<double> ();
			var current = new StringBuilder ();
			foreach (var c in (value ?? string.Empty) + ",") {
				if (char.IsDigit (c) || c == '.' || c == '-') {
					current.Append (c);
				} else if (current.Length > 0) {
					if (double.TryParse (current.ToString (), NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
						numbers.Add (number);
					current.Clear ();
				}
			}
			return numbers.Count < 4 ? CGRect.Empty : new CGRect (numbers [0], numbers [1], numbers [2], numbers [3]);
		}

		/// <summary>
		/// Wraps text so that each line fits bounds points at fontSize (an average glyph is half the
		/// font size wide); lines break after the separator where possible, else at the width.
		/// </summary>
		[Export ("restrictedString:by:bounds:fontSize:")]
		public static NSString RestrictedString (NSString text, NSString separator, int bounds, int fontSize)
		{
			if (text is null)
				return null;
			var by = separator?.ToString ();
			if (string.IsNullOrEmpty (by))
				by = " ";
			var perLine = Math.Max (1, (int) (bounds / Math.Max (1.0, fontSize * 0.5)));
			var result = new StringBuilder ();
			foreach (var paragraph in text.ToString ().Split ('\n')) {
				if (result.Length > 0)
					result.Append ('\n');
				var line = new StringBuilder ();
				foreach (var word in SplitKeeping (paragraph, by)) {
					if (line.Length > 0 && line.Length + word.Length > perLine) {
						result.Append (line.ToString ().TrimEnd ()).Append ('\n');
						line.Clear ();
					}
					var rest = word;
					while (rest.Length > perLine) {
						result.Append (rest, 0, perLine).Append ('\n');
						rest = rest.Substring (perLine);
					}
					line.Append (rest);
				}
				result.Append (line);
			}
			return new NSString (result.ToString ());
		}

		static IEnumerable<string> SplitKeeping (string text, string separator)
		{
			int start = 0;
			for (int index = text.IndexOf (separator, StringComparison.Ordinal); index >= 0; index = text.IndexOf (separator, start, StringComparison.Ordinal)) {
				yield return text.Substring (start, index + separator.Length - start);
				start = index + separator.Length;
			}
			if (start < text.Length)
				yield return text.Substring (start);
		}

		[Export ("setAccessibilityLabel:toView:")]
		public static void SetAccessibilityLabel (NSString label, NSView view)
		{
			if (view is not null)
				view.AccessibilityLabel = label?.ToString ();
		}

		[Export ("setAllowedFileTypes:to:")]
		public static void SetAllowedFileTypes (NSArray allowedFileTypes, NSSavePanel panel)
		{
			if (panel is null)
				return;
			var types = new List<string> ();
			if (allowedFileTypes is not null) {
				foreach (var item in allowedFileTypes)
					types.Add (item.ToString ());
			}
			panel.AllowedFileTypes = allowedFileTypes is null ? null : types.ToArray ();
		}

		/// <summary>Lays out the open panel's accessory (the format chooser); nothing is drawn here, so it only has to stay attached.</summary>
		[Export ("updateAccessoryView:")]
		public static void UpdateAccessoryView (NSOpenPanel panel)
		{
		}

		/// <summary>A borderless text field with the given colours; secure makes it a password field.</summary>
		[Export ("textFieldWithFrame:fontSize:textColor:backColor:secure:mask:delegate:superview:")]
		public static NSTextField TextFieldWithFrame (CGRect frame, int fontSize, string textColorName, string backColorName, bool secure, int mask, NSObject @delegate, NSView superview)
		{
			var field = secure ? new NSSecureTextField (frame) : new NSTextField (frame);
			field.Font = NSFont.SystemFontOfSize (fontSize);
			field.TextColor = ColorNamed (textColorName);
			field.BackgroundColor = ColorNamed (backColorName);
			field.DrawsBackground = backColorName is not null;
			field.Bordered = false;
			field.WeakDelegate = @delegate;
			superview?.AddSubview (field);
			return field;
		}
	}

	[NativeClass ("Setup")]
	static class SetupStandIn
	{
		public static bool Done { get; private set; }

		/// <summary>The framework's launch set-up: its preferences and the colour table are ready before the first window.</summary>
		[Export ("setupUI")]
		static void SetupUI ()
		{
			Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding.PreferencesManager.Shared.Synchronize ();
			IUtilsStandIn.ColorNamed ("WindowBackgroundColor");
			Done = true;
		}
	}

	/// <summary>The frameworks' view classes created with a frame keep it (initWithFrame: of ISplitView and IImageView).</summary>
	[NativeClass ("ISplitView")]
	[NativeClass ("IImageView")]
	static class FramedViewStandIn
	{
		[Export ("initWithFrame:")]
		static NSView InitWithFrame (NSView self, CGRect frame)
		{
			self.Frame = frame;
			return self;
		}
	}
}
