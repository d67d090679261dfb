/*
 * Builds and holds process-wide option lists as Cocoa arrays, along with small string and alert
 * helpers. The static constructor fills the font and character-set lists once. UpdateDesktopInfo
 * and UpdateTextInfo fill the desktop-size, color-depth and font-size lists on their first call
 * and ignore later calls. Each Bulk list is its plain counterpart with "Multiple values selected"
 * as the first entry. The alert helpers reshape text before building an IAlert; for errors they
 * also tint an inner view and pass indexed parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Utils;
using Dratanor.ConnectionManager.Core.Localization;
using Dratanor.ConnectionManager.Mac.Native;
using MvvmCross;

namespace Dratanor.ConnectionManager.Mac
{
    public static class Utils
    {
        #region Fields

        /// <summary>
        /// Scroll view Did End Live Scroll selector
        /// </summary>
        public static Selector DidEndLiveScroll = new Selector("scrollViewDidEndLiveScroll:");

        /// <summary>
        /// External Application activate selector
        /// </summary>
        public static Selector ExternalAppActivate = new Selector("externalAppActivate:");

        /// <summary>
        /// Control Text Did End Editing selector
        /// </summary>
        public static Selector DidEndEditing = new Selector("controlTextDidEndEditing:");

        /// <summary>
        /// Update Scrolling selector
        /// </summary>
        public static Selector UpdateScrolling = new Selector("updateScrolling:");

        /// <summary>
        /// Update Cursor selector
        /// </summary>
        public static Selector UpdateCursor = new Selector("updateCursor:");

        /// <summary>
        /// Select Format selector
        /// </summary>
        public static Selector SelectFormat = new Selector("selectFormat:");

        /// <summary>
        /// Reconnect selector
        /// </summary>
        public static Selector Reconnect = new Selector("reconnect");

        /// <summary>
        /// Encoding information
        /// </summary>
        public static Dictionary<string, EncodingInfo> EncodingInfo;

        /// <summary>
        /// Available color depth values
        /// </summary>
        public static readonly int[] ColorDepthValues = new int[4];

        /// <summary>
        /// Bulk available fonts
        /// </summary>
        public static NSMutableArray BulkAvailableFonts;

        /// <summary>
        /// All Desktop Sizes
        /// </summary>
        public static NSMutableArray[] AllDesktopSizes;

        /// <summary>
        /// All available fonts
        /// </summary>
        public static NSMutableArray AvailableFonts;

        /// <summary>
        /// Bulk Character sets
        /// </summary>
        public static NSArray BulkCharacterSetsInfo;

        /// <summary>
        /// Bulk Font Sizes
        /// </summary>
        public static NSMutableArray BulkFontSizes;

        /// <summary>
        /// Character sets
        /// </summary>
        public static NSArray CharacterSetsInfo;

        /// <summary>
        /// Font Sizes
        /// </summary>
        public static NSMutableArray FontSizes;

        /// <summary>
        /// Indexes of available desktop sizes
        /// </summary>
        public static int[] DesktopSizeIndexes;

        /// <summary>
        /// Bulk Desktop Sizes
        /// </summary>
        public static NSArray BulkDesktopSizes;

        /// <summary>
        /// All Credentials
        /// </summary>
        public static NSArray BulkCredentials;

        /// <summary>
        /// Bulk Color Depths
        /// </summary>
        public static NSArray BulkColorDepths;

        /// <summary>
        /// Character sets
        /// </summary>
        public static string[] CharacterSets;

        /// <summary>
        /// Desktop Sizes
        /// </summary>
        public static NSArray DesktopSizes;

        /// <summary>
        /// Color Depths
        /// </summary>
        public static NSArray ColorDepths;

        /// <summary>
        /// All Credentials
        /// </summary>
        public static NSArray Credentials;

        #endregion

        #region Constructors

        /// <summary>
        /// Init Utils
        /// </summary>
        static Utils()
        {
            // Credentials and BulkCredentials differ only by the "Multiple values selected" entry
            // placed before "None".
            Credentials = NSArray.FromStrings(new[]
            {
                "Credentials*", "CONNECTION CREDENTIALS", "User Name", "Password", "Secret*", "Credential",
                "None", "Local Credentials", "Map Secret", "Inherit From Folder"
            });

            BulkCredentials = NSArray.FromStrings(new[]
            {
                "Credentials*", "CONNECTION CREDENTIALS", "User Name", "Password", "Secret*", "Credential",
                "Multiple values selected", "None", "Local Credentials", "Map Secret", "Inherit From Folder"
            });

            void addFonts()
            {
                var fonts = NSFontManager.SharedFontManager.AvailableFontFamilies;
                var emojiFilter = new[] { "Bodoni Ornaments", "Webdings", "Wingdings" };

                // The capacities allow for the families plus the names added below: three for the
                // plain list, and four for the bulk list, which also gets the placeholder.
                BulkAvailableFonts = new NSMutableArray((UIntPtr)(4 + fonts.Length));
                AvailableFonts = new NSMutableArray((UIntPtr)(fonts.Length + 3));

                BulkAvailableFonts.Add(Objc("Multiple values selected"));

                foreach (var font in fonts)
                {
                    // Families whose names start with any of the three filtered prefixes are left
                    // out of both lists.
                    if (emojiFilter.Any(font.StartsWith)) continue;
                    // "Manrope" is inserted just before "Marker Felt", and "Random Always" and
                    // "Random Once" just after "Raanana", so they follow the system family order;
                    // if those families are not installed, the extras are not added.
                    if (font == "Marker Felt")
                    {
                        AvailableFonts.Add(new NSString("Manrope"));
                        BulkAvailableFonts.Add(new NSString("Manrope"));
                    }
                    AvailableFonts.Add(new NSString(font));
                    BulkAvailableFonts.Add(new NSString(font));
                    if (font == "Raanana")
                    {
                        AvailableFonts.Add(new NSString("Random Always"));
                        BulkAvailableFonts.Add(new NSString("Random Always"));
                        AvailableFonts.Add(new NSString("Random Once"));
                        BulkAvailableFonts.Add(new NSString("Random Once"));
                    }
                }
            }

            void addCharacterSets()
            {
                var infos = Encoding.GetEncodings();
                // CharacterSets is sized for every installed encoding but filled only for code
                // pages in nameMap, so its tail stays null until the sort and SkipWhile below
                // remove it.
                CharacterSets = new string[infos.Length];
                int size = 0;
                var nameMap = new Dictionary<int, string>
                {
                    { 1200, "Unicode (UTF - 16 LE)" },
                    { 1201, "Unicode (UTF - 16 ВE)" },
                    { 12000, "Unicode (UTF - 32 LE)" },
                    { 12001, "Unicode (UTF - 32 ВE)" },
                    { 20127, "US-ASCII (7-bit)" },
                    { 28591, "ISO 8859-1 Latin - 1" },
                    { 65000, "Unicode (UTF - 7)" },
                    { 65001, "Unicode (UTF - 8)" }
                };

                // EncodingInfo is keyed by the display name from nameMap, so lookups must use the
                // same text that the list shows.
                EncodingInfo = new Dictionary<string, EncodingInfo>(nameMap.Count);

                foreach (var info in infos)
                {
                    nameMap.TryGetValue(info.CodePage, out var name);

                    if (name != null)
                    {
                        // Encodings whose GetEncoding throws are skipped, so only usable code
                        // pages reach the list and the dictionary.
                        try
                        {
                            info.GetEncoding();
                        }
                        catch
                        {
                            continue;
                        }

                        EncodingInfo[name] = info;
                        CharacterSets[size++] = name;
                    }
                }

                // Each name is ranked by the first prefix it starts with; the empty prefix matches
                // anything, so First always finds a match and unranked names sort last.
                string[] order = { "Unicode", "Windows", "Mac", "IBM", "OEM", "ISO", "EBCDIC", "ISCII", "" };

                Array.Sort(CharacterSets, (l, r) =>
                {
                    // A null entry matches the first prefix, and the ordinal compare puts null
                    // before any string, so all nulls gather at the front. Example: "Unicode (UTF
                    // - 8)" ranks 0, "ISO 8859-1 Latin - 1" ranks 5, and "US-ASCII (7-bit)"
                    // matches only the empty prefix, so it ranks 8.
                    int lIndex = Array.IndexOf(order, order.First(s => l == null || l.StartsWith(s, StringComparison.Ordinal)));
                    int rIndex = Array.IndexOf(order, order.First(s => r == null || r.StartsWith(s, StringComparison.Ordinal)));

                    if (lIndex < rIndex) return -1;
                    if (lIndex > rIndex) return 1;
                    return string.Compare(l, r, StringComparison.Ordinal);
                });

                // Drops the leading nulls left by the unfilled slots.
                CharacterSets = CharacterSets.SkipWhile(s => s == null).ToArray();
            }

            addFonts();
            addCharacterSets();

            CharacterSetsInfo = NSArray.FromStrings(CharacterSets);

            var bulkCharacterSets = new NSMutableArray();
            bulkCharacterSets.Add(Objc("Multiple values selected"));
            bulkCharacterSets.AddObjects(CharacterSets.Select(s => Objc(s)).ToArray());
            BulkCharacterSetsInfo = bulkCharacterSets;
        }

        #endregion

        #region Attribute Settings

        /// <summary>
        /// Update Desktop Info
        /// </summary>
        /// <param name="desktopSizes">List of available Desktop Sizes</param>
        /// <param name="colorDepths">List of available Color Depths</param>
        public static void UpdateDesktopInfo(IList<DesktopSize> desktopSizes, IList<ColorDepth> colorDepths)
        {
            // Only the first call builds the lists; later calls return without reading the
            // arguments, so changed inputs are ignored after that.
            if (DesktopSizes == null)
            {
                var length = desktopSizes.Count;
                int size = 0;
                // AllDesktopSizes has one array per input size, in input order. sizes and
                // DesktopSizeIndexes are compacted instead: slot n holds the nth size that fits a
                // screen and that size's input index.
                AllDesktopSizes = new NSMutableArray[length];
                DesktopSizeIndexes = new int[length];
                var sizes = new string[length];

                var localization = Mvx.IoCProvider.GetSingleton<ILocalization>();
                var desktopSizesLocalization = localization.GetEnumLocalization<DesktopSize>();

                for (int i = 0; i < length; i++)
                {
                    AllDesktopSizes[i] = new NSMutableArray();

                    // ScreenSize gets no label of its own and takes no slot, so its
                    // AllDesktopSizes array ends up holding only the shared fitting sizes.
                    if (desktopSizes[i] == DesktopSize.ScreenSize) continue;
                    var value = sizes[size] = desktopSizesLocalization.ValueToLocalizedString(desktopSizes[i]);
                    // For non-browser sizes, the first four characters of the localized text are
                    // dropped and the rest is split on 'x' into width and height. Browser sizes
                    // use "0x0", which fits any screen. A part that does not parse leaves 0.
                    var res = (desktopSizes[i] != DesktopSize.Browser && desktopSizes[i] != DesktopSize.BrowserTopLeft
                        ? value.Substring(4)
                        : "0x0")
                        .Split('x');

                    // Each size's own array starts with its own label, whether or not it fits a
                    // screen.
                    AllDesktopSizes[i].Add(Objc(value));
                    int width; int height;
                    int.TryParse(res[0], out width);
                    int.TryParse(res[1], out height);

                    DesktopSizeIndexes[size] = i;

                    // The slot count advances only if some screen is at least this wide and this
                    // tall; otherwise the next size overwrites sizes[size] and
                    // DesktopSizeIndexes[size]. Example: 2560 by 1440 on a single 1920 by 1080
                    // screen is dropped.
                    foreach (var screen in NSScreen.Screens)
                    {
                        if (width <= screen.Frame.Width && height <= screen.Frame.Height)
                        {
                            size++;
                            break;
                        }
                    }
                }

                DesktopSizes = NSArray.FromStrings(sizes.Take(size).ToArray());
                var objcSizes = sizes.Take(size).Select(s => Objc(s)).ToArray();

                // Every per-size array then gets all fitting sizes appended after its own label.
                for (int i = 0; i < length; i++)
                {
                    AllDesktopSizes[i].AddObjects(objcSizes);
                }

                var bulkDesktopSizes = new NSMutableArray();
                bulkDesktopSizes.Add(Objc("Multiple values selected"));
                bulkDesktopSizes.AddObjects(objcSizes);
                BulkDesktopSizes = bulkDesktopSizes;

                // The color loop runs once per ColorDepth enum value and reads colorDepths by that
                // position, so colorDepths must hold at least that many entries. ColorDepthValues
                // keeps each numeric value at the same index as its label in ColorDepths.
                length = Enum.GetValues(typeof(ColorDepth)).Length;
                var colors = new string[length];
                var colorDepthsLocalization = localization.GetEnumLocalization<ColorDepth>();
                for (int i = 0; i < length; i++)
                {
                    colors[i] = colorDepthsLocalization.ValueToLocalizedString(colorDepths[i]);
                    ColorDepthValues[i] = (int)colorDepths[i];
                }

                ColorDepths = NSArray.FromStrings(colors);
                var bulkColorDepths = new NSMutableArray();
                bulkColorDepths.Add(Objc("Multiple values selected"));
                bulkColorDepths.AddObjects(colors.Select(s => Objc(s)).ToArray());
                BulkColorDepths = bulkColorDepths;
            }
        }

        /// <summary>
        /// Update Text Info
        /// </summary>
        /// <param name="fontSizes">List of avaiable Font Sizes</param>
        public static void UpdateTextInfo(int[] fontSizes)
        {
            // As in UpdateDesktopInfo, only the first call builds the lists; sizes keep the given
            // order and are shown as decimal text.
            if (FontSizes == null)
            {
                BulkFontSizes = new NSMutableArray((UIntPtr)(1 + fontSizes.Length));
                FontSizes = new NSMutableArray((UIntPtr)(fontSizes.Length));
                BulkFontSizes.Add(Objc("Multiple values selected"));
                foreach (int size in fontSizes)
                {
                    FontSizes.Add(new NSString(size.ToString()));
                    BulkFontSizes.Add(new NSString(size.ToString()));
                }
            }
        }

        /// <summary>
        /// Convert string list to Objective-C string array
        /// </summary>
        /// <param name="list">Strings list</param>
        /// <returns>Objective-C string array</returns>
        public static NSArray Objc(this List<string> list)
        {
            return NSArray.FromStrings(list.ToArray());
        }

        /// <summary>
        /// Convert string to Objective-C string
        /// </summary>
        /// <param name="str">String</param>
        /// <returns>Objective-C string</returns>
        public static NSString Objc(this string str)
        {
            // Null passes through as null, so optional button and text arguments can be handed on
            // unchanged.
            return str == null ? null : new NSString(str);
        }

        #endregion

        #region Utils

        /// <summary>
        /// Convert secure string to C# string
        /// </summary>
        /// <param name="str">Secure string</param>
        /// <returns>Native string</returns>
        public static string Decrypt(this System.Security.SecureString str)
        {
            // NetworkCredential unwraps the SecureString into a plain managed string; a null input
            // gives an empty string.
            return str == null ? "" : new NetworkCredential("", str).Password;
        }

        /// <summary>
        /// Error Alert
        /// </summary>
        /// <param name="alert">Alert</param>
        /// <param name="error">Error message</param>
        /// <param name="values">Error params</param>
        public static void ShowError(IAlert alert, string error, params object[] values)
        {
            var dictionary = new NSMutableDictionary();
            int i = 0, index = -1;
            // Builds a position-to-text map from values: an int sets the position for the string
            // right after it, and a lone string takes the previous position plus two, starting
            // from -1. Example: ("a", 5, "b", "c") gives 1 for "a", 5 for "b" and 7 for "c". An
            // int must be followed by a string.
            for (; i < values.Length; i++)
            {
                var value = values[i];
                if (value is int)
                {
                    i++;
                    dictionary[new NSNumber(index = (int)value)] = new NSString((string)values[i]);
                    
                }
                else
                {
                    index += 2;
                    dictionary[new NSNumber(index)] = new NSString((string)value);
                }
            }

            // Looks for a content subview that is an NSBox with exactly one subview, which in turn
            // has exactly one subview, an NSTextField.
            var errorWindow = alert.ContentView?.Subviews?.FirstOrDefault(v =>
                (v as NSBox)?.Subviews is { Length: 1 } boxSubview &&
                boxSubview[0]?.Subviews is { Length: 1 } contentBoxSubview &&
                contentBoxSubview[0] is NSTextField);

            // The box's single subview, the one wrapping the text field, gets the named color
            // "ErrorBackgroundColor" as its layer background; if no such box exists, the alert is
            // shown untinted.
            var errorTextField = errorWindow?.Subviews?.FirstOrDefault();
            
            if (errorTextField != null)
            {
                errorTextField.Layer.BackgroundColor = IUtils.ColorNamed("ErrorBackgroundColor").CGColor;
            }
            alert.ShowError(error != null ? new NSString(error) : null, dictionary);
        }

        private static NSString RestrictedString(string value, string separator, NSString image)
        {
            // Text that begins with a newline is returned without that newline, skipping the
            // reflow and the IUtils call below.
            if (value == null) return null;
            if (value[0] == '\n') return new NSString(value.Substring(1));
            // Each ". " becomes a period and a line break, then one trailing newline is dropped.
            // Example: "Done. Retry. " becomes "Done.\nRetry.\n" and then "Done.\nRetry.", while
            // "Done. Retry." becomes "Done.\nRetry.".
            value = value.Replace(". ", ".\n");
            value = value[value.Length - 1] == '\n' ? value.Substring(0, value.Length - 1) : value;
            // IUtils.RestrictedString receives 555 when an image is passed and 725 otherwise, with
            // 19 in both cases.
            return IUtils.RestrictedString(new NSString(value), Objc(separator),
                image != null ? 555 : 725, 19);
        }

        public static IAlert CreateAlert(string title, string message, string info, NSString image,
            NSString confirmButton, NSString cancelButton, NSObject @delegate)
        {
            // The title is passed with " " as its separator and the message with "/". When info is
            // given, the alert gets 0.6 instead of 0.0 and a link line that holds the info text in
            // a fixed rectangle.
            var alert = new IAlert(
                RestrictedString(title, " ", image),
                RestrictedString(message, "/", image),
                image, confirmButton, cancelButton, info != null ? 0.6 : 0.0, 0, 0, @delegate);

            if (info != null)
            {
                alert.AddLink(null, RestrictedString(info, " ", image), 0, NSTextAlignment.Left, null,
                    new CGRect(31, 100, 582, 62));
            }
            return alert;
        }

        /// <summary>
        /// Shorter form with no info line; button titles are converted with Objc, so a null title
        /// stays null.
        /// </summary>
        public static IAlert CreateAlert(string title, string message = null, NSString image = null, string button = null, string cancelButton = null, NSObject controller = null)
        {
            return CreateAlert(title, message, null, image, Objc(button), Objc(cancelButton), controller);
        }

        #endregion
    }
}
