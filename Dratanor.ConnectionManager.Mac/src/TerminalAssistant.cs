/*
 * Derives terminal drawing metrics, fonts and colours from a font family name, a point size and a
 * colour preset. The constructor builds four font faces and measures a cell from the normal font's
 * "W" width and cap height. It scales both measurements with multipliers chosen by matching the
 * family name against prefix tables. A 256-entry palette is converted once into a static array
 * shared by every instance, and GetColor maps palette indices onto it, sending three indices to
 * the preset's own colours instead. GetFont picks one of the four faces from bold and italic
 * flags.
 */
using AppKit;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Mac.Native;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dratanor.ConnectionManager.Mac
{
	internal sealed class TerminalAssistant
	{
		/// <summary>
		/// Multipliers for the width of a "W". The constructor takes the first key, in enumeration
		/// order, that the family name starts with. The empty key matches any name, so it is the
		/// fallback. Example: "PT Sans Narrow" gives 1.1, and "Menlo" gives 1.
		/// </summary>
		static readonly Dictionary<String, Double> FontWidthInfo = new()
		{
			{ "Apple Color", 1.2 },
			{ "Brush", 1.3 },
			{ "DIN Cond", 1.2 },
			{ "PT Sans", 1.1 },
			{ "", 1 },
		};

		/// <summary>
		/// Multipliers applied to the normal font's cap height to get CellHeight, matched by prefix
		/// like the width table. Longer prefixes come before shorter ones they begin with, such as
		/// "Al T" before "Al" and "STIXIntegralsD" before "STIXIntegrals". So "Al Tarikh" yields
		/// 2.4 and "Al Bayan" yields 1.6, and reordering the entries would change which one wins.
		/// </summary>
		static readonly Dictionary<String, Double> FontHeightInfo = new()
		{
			{ "Al T", 2.4 },
			{ "Al", 1.6 },
			{ "Apple Color", 1.2 },
			{ "Baghdad", 3.6 },
			{ "Comic", 1.8 },
			{ "Corsiva", -3000 },
			{ "Deco", 2.3 },
			{ "Denavagari MT", 1.8 },
			{ "Diwan K", 1.0 },
			{ "Diwan Th", 1.5 },
			{ "Farisi", 1.3 },
			{ "GB", 1.3 },
			{ "Gujarati MT", 1.8 },
			{ "Gurmukhi MN", 3.0 },
			{ "Gurmukhi MT", 1.9 },
			{ "Heiti", 1.7 },
			{ "ITF Deva", 1.4 },
			{ "Kailasa", 2.3 },
			{ "Khmer S", 3.6 },
			{ "Kohinoor Gujarati", 1.4 },
			{ "Kokonor", 1.4 },
			{ "Kufi", 3.6 },
			{ "Lao MN", 1.8 },
			{ "Lucida", 1.7 },
			{ "Marker", 1.7 },
			{ "Mishafi", 1.7 },
			{ "Mshtakan", 1.7 },
			{ "Mukta", 1.8 },
			{ "Myanmar", 1.9 },
			{ "Nadeem", 3.6 },
			{ "New", -2500 },
			{ "Note", 1.8 },
			{ "Noto Sans O", 1.7 },
			{ "Noto", 1.6 },
			{ "Papyrus", 2.2 },
			{ "PingFang", 1.6 },
			{ "Raanana", -2500 },
			{ "Shree", 1.8 },
			{ "Sign", 1.6 },
			{ "STIXG", 1.8 },
			{ "STIXIntegralsD", 0.7 },
			{ "STIXIntegralsUpD", 0.7 },
			{ "STIXIntegrals", 1.5 },
			{ "STIXNon", 0.9 },
			{ "STIXSizeFive", 1.5 },
			{ "STIXSizeOne", 0.8 },
			{ "STIXSize", 0.6 },
			{ "STIXV", 1.5 },
			{ "STSong", 1.7 },
			{ "Suk", 1.8 },
			{ "Tamil S", 3.6 },
			{ "Telugu S", 1.8 },
			{ "Thon", 1.7 },
			{ "Top", 1.6 },
			{ "Trat", 2.6 },
			{ "Was", 1.7 },
			{ "Zapf ", 1.8 },
			{ "", 2 },
		};

		/// <summary>
		/// Multipliers applied to cap height for LineHeight, matched the same way. "Zapf " with a
		/// trailing space comes before "Zapf", so only names with a space after "Zapf" get 1.6,
		/// while names such as "Zapfino" get 3.
		/// </summary>
		static readonly Dictionary<String, Double> LineHeightInfo = new()
		{
			{ "Al T", 2.8 },
			{ "Apple Color", 1.2 },
			{ "Baghdad", 4 },
			{ "Bangla MN", 2.7 },
			{ "Bangla", 2.2 },
			{ "Comic", 1.8 },
			{ "Corsiva", -3000 },
			{ "Courier New", 2.1 },
			{ "Damascus", 2.2 },
			{ "Deco", 3 },
			{ "Devanagari MT", 2.3 },
			{ "Devanagari", 2.2 },
			{ "Diwan K", 1.2 },
			{ "GB", 1.2 },
			{ "Gujarati MT", 2.1 },
			{ "Gurmukhi MN", 3 },
			{ "Heiti", 1.6 },
			{ "ITF Deva", 1.4 },
			{ "Kailasa", 2.6 },
			{ "Khmer MN", 3.1 },
			{ "Khmer S", 4.8 },
			{ "Kohinoor Gujarati", 1.5 },
			{ "Kokonor", 1.5 },
			{ "Kufi", 4.2 },
			{ "Lao MN", 2.1 },
			{ "Lucida", 1.6 },
			{ "Marker", 1.6 },
			{ "Mishafi", 2.3 },
			{ "Mshtakan", 1.6 },
			{ "Mukta", 2.3 },
			{ "Myanmar MN", 2.1 },
			{ "Myanmar", 2.4 },
			{ "Nadeem", 4.2 },
			{ "New", -2500 },
			{ "Note", 1.7 },
			{ "Noto N", 2.1 },
			{ "Noto Sans J", 2.5 },
			{ "Noto Sans M", 2.5 },
			{ "Noto Serif", 3 },
			{ "Papyrus", 2.5 },
			{ "PingFang", 1.6 },
			{ "Raanana", -2500 },
			{ "Sign", 1.4 },
			{ "STIXIntegralsD", 0.8 },
			{ "STIXIntegralsUpD", 0.8 },
			{ "STIXIntegrals", 1.7 },
			{ "STIXNon", 1.2 },
			{ "STIXSizeFive", 1.7 },
			{ "STIXSizeOne", 0.9 },
			{ "STIXSize", 0.7 },
			{ "STIXV", 1.7 },
			{ "STSong", 1.6 },
			{ "Tamil S", 3.8 },
			{ "Telugu S", 2.2 },
			{ "Thon", 1.7 },
			{ "Top", 1.5 },
			{ "Trat", 3 },
			{ "Zapf ", 1.6 },
			{ "Zapf", 3 },
			{ "", 2 },
		};

		/// <summary>
		/// Per-prefix values stored under '@' in Pixels; family names that match none of the listed
		/// prefixes get the empty-key value 2.
		/// </summary>
		static readonly Dictionary<String, Int32> AtInfo = new()
		{
			{ "Andale Mono", 0 },
			{ "Apple Braille", 0 },
			{ "Apple Color", 0 },
			{ "Ayuthaya", 1 },
			{ "Brush", 1 },
			{ "Courier", 0 },
			{ "GB", 1 },
			{ "PT Mono", 1 },
			{ "", 2 },
		};

		/// <summary>
		/// Candidate families used when the requested name begins with "Random".
		/// </summary>
		public static String[] Fonts =
		{
			"American Typewriter",
			"Apple Braille",
			"Arial Rounded MT Bold",
			"Baskerville",
			"Big Caslon",
			"Bodoni 72",
			"Copperplate",
			"Cochin",
			"Didot",
			"Geneva",
			"Georgia",
			"Helvetica Neue",
			"Herculanum",
			"Kokonor",
			"Lucida Grande",
			"Luminari",
			"Palatino",
			"PT Serif",
			"Rockwell",
			"Tahoma",
			"Times",
			"Trebuchet MS"
		};

		public static String RandomFontFamilyName
		{
			// Random.Next() is never negative, so the remainder always lies between 0 and Length -
			// 1.
			get { return Fonts[new Random().Next() % Fonts.Length]; }
		}

		public NSColor BackgroundColor;
		public NSColor ForegroundColor;
		public NSColor BoldColor;
		public NSColor UnderlinedColor;

		/// <summary>
		/// Static, so one attribute set is shared by all instances; each constructor overwrites its
		/// font just before measuring.
		/// </summary>
		static readonly NSStringAttributes attributes = new NSStringAttributes();
		readonly NSFont NormalFont;
		readonly NSFont BoldFont;
		readonly NSFont ItalicFont;
		readonly NSFont BoldItalicFont;

		/// <summary>
		/// Filled by the first constructor call and shared afterwards; a null at index 0 marks it
		/// as not yet filled.
		/// </summary>
		static readonly NSColor[] colors = new NSColor[256];
		public Dictionary<char, int> Pixels;
		public int CellWidth, CellHeight;
		public nfloat LineHeight;

		/// <summary>
		/// Source values for the shared palette, one per index from 0 to 255, each converted with
		/// IUtils.ColorWithHexValue.
		/// </summary>
		static uint[] AnsiColors = {
			0xff000000,  // Black
			0xffbb0000,  // Red
			0xff00bb00,  // Green
			0xffbbbb00,  // Yellow
			0xff0000bb,  // Blue
			0xffbb00bb,  // Magenta
			0xff00bbbb,  // Cyan
			0xffbbbbbb,  // White
			0xff555555,
			0xffff5555,
			0xff55ff55,
			0xffffff55,
			0xff5555ff,
			0xffff55ff,
			0xff55ffff,
			0xffffffff,  // Bright white
			0xff000000,
			0xff00005f,
			0xff000087,
			0xff0000af,
			0xff0000d7,
			0xff0000ff,
			0xff005f00,
			0xff005f5f,
			0xff005f87,
			0xff005faf,
			0xff005fd7,
			0xff005fff,
			0xff008700,
			0xff00875f,
			0xff008787,
			0xff0087af,
			0xff0087d7,
			0xff0087ff,
			0xff00af00,
			0xff00af5f,
			0xff00af87,
			0xff00afaf,
			0xff00afd7,
			0xff00afff,
			0xff00d700,
			0xff00d75f,
			0xff00d787,
			0xff00d7af,
			0xff00d7d7,
			0xff00d7ff,
			0xff00ff00,
			0xff00ff5f,
			0xff00ff87,
			0xff00ffaf,
			0xff00ffd7,
			0xff00ffff,
			0xff5f0000,
			0xff5f005f,
			0xff5f0087,
			0xff5f00af,
			0xff5f00d7,
			0xff5f00ff,
			0xff5f5f00,
			0xff5f5f5f,
			0xff5f5f87,
			0xff5f5faf,
			0xff5f5fd7,
			0xff5f5fff,
			0xff5f8700,
			0xff5f875f,
			0xff5f8787,
			0xff5f87af,
			0xff5f87d7,
			0xff5f87ff,
			0xff5faf00,
			0xff5faf5f,
			0xff5faf87,
			0xff5fafaf,
			0xff5fafd7,
			0xff5fafff,
			0xff5fd700,
			0xff5fd75f,
			0xff5fd787,
			0xff5fd7af,
			0xff5fd7d7,
			0xff5fd7ff,
			0xff5fff00,
			0xff5fff5f,
			0xff5fff87,
			0xff5fffaf,
			0xff5fffd7,
			0xff5fffff,
			0xff870000,
			0xff87005f,
			0xff870087,
			0xff8700af,
			0xff8700d7,
			0xff8700ff,
			0xff875f00,
			0xff875f5f,
			0xff875f87,
			0xff875faf,
			0xff875fd7,
			0xff875fff,
			0xff878700,
			0xff87875f,
			0xff878787,
			0xff8787af,
			0xff8787d7,
			0xff8787ff,
			0xff87af00,
			0xff87af5f,
			0xff87af87,
			0xff87afaf,
			0xff87afd7,
			0xff87afff,
			0xff87d700,
			0xff87d75f,
			0xff87d787,
			0xff87d7af,
			0xff87d7d7,
			0xff87d7ff,
			0xff87ff00,
			0xff87ff5f,
			0xff87ff87,
			0xff87ffaf,
			0xff87ffd7,
			0xff87ffff,
			0xffaf0000,
			0xffaf005f,
			0xffaf0087,
			0xffaf00af,
			0xffaf00d7,
			0xffaf00ff,
			0xffaf5f00,
			0xffaf5f5f,
			0xffaf5f87,
			0xffaf5faf,
			0xffaf5fd7,
			0xffaf5fff,
			0xffaf8700,
			0xffaf875f,
			0xffaf8787,
			0xffaf87af,
			0xffaf87d7,
			0xffaf87ff,
			0xffafaf00,
			0xffafaf5f,
			0xffafaf87,
			0xffafafaf,
			0xffafafd7,
			0xffafafff,
			0xffafd700,
			0xffafd75f,
			0xffafd787,
			0xffafd7af,
			0xffafd7d7,
			0xffafd7ff,
			0xffafff00,
			0xffafff5f,
			0xffafff87,
			0xffafffaf,
			0xffafffd7,
			0xffafffff,
			0xffd70000,
			0xffd7005f,
			0xffd70087,
			0xffd700af,
			0xffd700d7,
			0xffd700ff,
			0xffd75f00,
			0xffd75f5f,
			0xffd75f87,
			0xffd75faf,
			0xffd75fd7,
			0xffd75fff,
			0xffd78700,
			0xffd7875f,
			0xffd78787,
			0xffd787af,
			0xffd787d7,
			0xffd787ff,
			0xffd7af00,
			0xffd7af5f,
			0xffd7af87,
			0xffd7afaf,
			0xffd7afd7,
			0xffd7afff,
			0xffd7d700,
			0xffd7d75f,
			0xffd7d787,
			0xffd7d7af,
			0xffd7d7d7,
			0xffd7d7ff,
			0xffd7ff00,
			0xffd7ff5f,
			0xffd7ff87,
			0xffd7ffaf,
			0xffd7ffd7,
			0xffd7ffff,
			0xffff0000,
			0xffff005f,
			0xffff0087,
			0xffff00af,
			0xffff00d7,
			0xffff00ff,
			0xffff5f00,
			0xffff5f5f,
			0xffff5f87,
			0xffff5faf,
			0xffff5fd7,
			0xffff5fff,
			0xffff8700,
			0xffff875f,
			0xffff8787,
			0xffff87af,
			0xffff87d7,
			0xffff87ff,
			0xffffaf00,
			0xffffaf5f,
			0xffffaf87,
			0xffffafaf,
			0xffffafd7,
			0xffffafff,
			0xffffd700,
			0xffffd75f,
			0xffffd787,
			0xffffd7af,
			0xffffd7d7,
			0xffffd7ff,
			0xffffff00,
			0xffffff5f,
			0xffffff87,
			0xffffffaf,
			0xffffffd7,
			0xffffffff,
			0xff080808,
			0xff121212,
			0xff1c1c1c,
			0xff262626,
			0xff303030,
			0xff3a3a3a,
			0xff444444,
			0xff4e4e4e,
			0xff585858,
			0xff626262,
			0xff6c6c6c,
			0xff767676,
			0xff808080,
			0xff8a8a8a,
			0xff949494,
			0xff9e9e9e,
			0xffa8a8a8,
			0xffb2b2b2,
			0xffbcbcbc,
			0xffc6c6c6,
			0xffd0d0d0,
			0xffdadada,
			0xffe4e4e4,
			0xffeeeeee,
		  };

		public TerminalAssistant(String fontFamilyName, Int32 fontSize, SshTerminalColors Colors)
		{
			// A null preset falls back to the default preset, so the colour lookups below have a
			// source.
			if (Colors == null)
				Colors = SshTerminalColors.DefaultPreset;

			if (colors[0] == null)
				for (var i = 0; i <= 255; i++)
					colors[i] = IUtils.ColorWithHexValue(AnsiColors[i], false);

			// "Manrope" is served by IUtils.FontWithType instead of deriving traits from a named
			// font, with the Corsiva type used for italic and the Black type for bold italic.
			if (fontFamilyName == "Manrope")
			{
				this.NormalFont = IUtils.FontWithType(FontType.Regular, fontSize);
				this.BoldFont = IUtils.FontWithType(FontType.Bold, fontSize);
				this.ItalicFont = IUtils.FontWithType(FontType.Corsiva, fontSize);
				this.BoldItalicFont = IUtils.FontWithType(FontType.Black, fontSize);
			}
			else
			{
				// Names starting with "Random" load a family picked at random from Fonts. The
				// metric lookups below still use the original name, which matches only the empty
				// keys, so such fonts get the default multipliers.
				this.NormalFont = NSFont.FromFontName(fontFamilyName.StartsWith("Random") ? TerminalAssistant.RandomFontFamilyName : fontFamilyName, fontSize);
				this.BoldFont = NSFontManager.SharedFontManager.ConvertFont(this.NormalFont, NSFontTraitMask.Bold);
				this.ItalicFont = NSFontManager.SharedFontManager.ConvertFont(this.NormalFont, NSFontTraitMask.Italic);
				this.BoldItalicFont = NSFontManager.SharedFontManager.ConvertFont(this.NormalFont, NSFontTraitMask.Bold | NSFontTraitMask.Italic);
			}

			this.BackgroundColor = IUtils.ColorFromHexString(Colors.BackgroundColor);
			this.ForegroundColor = IUtils.ColorFromHexString(Colors.ForegroundColor);
			this.BoldColor = IUtils.ColorFromHexString(Colors.BoldColor);
			this.UnderlinedColor = IUtils.ColorFromHexString(Colors.UnderlinedColor);

			// The shared attributes must carry the normal font before the "W" is measured on the
			// next lines.
			attributes.Font = this.NormalFont;

			// First throws if no key matches, but the empty key matches every name. Example: a "W"
			// 7.2 wide with "Brush Script MT" gives ceil(7.2 × 1.3) = ceil(9.36) = 10.
			var fontWidthKey = FontWidthInfo.Keys.First(fontFamilyName.StartsWith);
			this.CellWidth = (int)Math.Ceiling((double)NSStringDrawing.StringSize("W", attributes).Width * FontWidthInfo[fontWidthKey]);

			var fontHeightKey = FontHeightInfo.Keys.First(fontFamilyName.StartsWith);
			// Example: a cap height of 10 with "Baghdad" gives ceil(10 × 3.6) = 36; an unmatched
			// name uses 2, giving 20.
			this.CellHeight = (int)Math.Ceiling((double)NormalFont.CapHeight * FontHeightInfo[fontHeightKey]);

			var lineHeightKey = LineHeightInfo.Keys.First(fontFamilyName.StartsWith);
			// The value is rounded up and cast to Int32 before being stored as nfloat, so
			// LineHeight is always a whole number.
			this.LineHeight = (Int32)Math.Ceiling((double)NormalFont.CapHeight * LineHeightInfo[lineHeightKey]);

			var atKey = AtInfo.Keys.First(fontFamilyName.StartsWith);
			// Pixels starts with only the '@' entry.
			this.Pixels = new()
			{
				['@'] = AtInfo[atKey],
			};
		}

		/// <summary>
		/// Indices 0, 7 and 15 return the preset's background, foreground and bold colours instead
		/// of palette entries. Indices of 256 and above return the caller's fallback. Other indices
		/// read the shared palette, so id must not be negative.
		/// </summary>
		public NSColor GetColor(int id, NSColor another)
		{
			switch (id)
			{
				case 15: return BoldColor;
				case +7: return ForegroundColor;
				case +0: return BackgroundColor;
				default: return id >= 256 ? another : colors[id];
			}
		}

		/// <summary>
		/// Both flags give the bold italic face, a single flag gives its own face, and neither
		/// gives the normal face.
		/// </summary>
		public NSFont GetFont(Boolean IsBold = false, Boolean IsItalic = false)
		{
			if (IsBold && IsItalic)
				return BoldItalicFont;

			if (IsBold)
				return BoldFont;

			if (IsItalic)
				return ItalicFont;

			return NormalFont;
		}
	}
}
