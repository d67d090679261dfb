// Stands in for the screen, mouse and keyboard of a Mac: a line console (standard input while
// NSApplication.Main runs, or HeadlessConsole.Execute in-process) that lists the open windows and
// modal dialogs with their controls, types into fields, clicks controls and picks menu items,
// sending the actions and delegate messages AppKit would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Foundation;
using CoreGraphics;

namespace AppKit
{
    /// <summary>
    /// A control the console can list and use. The AppKit stand-in's NSButton, NSPopUpButton and
    /// NSTextField are used through built-in adapters; native-framework stand-ins implement this
    /// on their views or items (list rows, tab items, alert controls) to make them listable.
    /// </summary>
    public interface IConsoleControl
    {
        /// <summary>A short lower-case word: button, checkbox, radio, popup, textfield, secure, search, label, row, tab, link ...</summary>
        string ConsoleKind { get; }

        string ConsoleTitle { get; }

        string ConsoleValue { get; }

        bool ConsoleEnabled { get; }

        /// <summary>What a click does: the action goes to the target, or the stand-in's delegate callback runs.</summary>
        void ConsoleClick ();

        /// <summary>What typing does: the value changes and the delegate hears about it (throw a ConsoleException when the control takes no text).</summary>
        void ConsoleType (string text);

        /// <summary>The items listed after this one (NSView or IConsoleControl objects); null lists the view's subviews.</summary>
        IEnumerable<NSObject> ConsoleChildren { get; }
    }

    /// <summary>One control as the console lists it.</summary>
    public sealed class ConsoleEntry
    {
        public int Index { get; internal set; }

        /// <summary>The index of the window in the listing.</summary>
        public int Window { get; internal set; }

        public string Kind { get; internal set; }

        public string Title { get; internal set; }

        public string Value { get; internal set; }

        public bool Enabled { get; internal set; }

        public IConsoleControl Control { get; internal set; }

        public override string ToString () => string.Format (CultureInfo.InvariantCulture, "{0,4}  {1,-10} {2}  value={3}{4}", Index, Kind, Quote (Title), Quote (Value), Enabled ? string.Empty : "  disabled");

        internal static string Quote (string text) => "\"" + (text ?? string.Empty).Replace ("\\", "\\\\").Replace ("\"", "\\\"").Replace ("\n", "\\n").Replace ("\r", "\\r") + "\"";
    }

    /// <summary>
    /// The console: commands <c>windows</c>, <c>type &lt;index&gt; &lt;text&gt;</c>, <c>click &lt;index&gt;</c>,
    /// <c>close &lt;window&gt;</c>, <c>menu [&lt;Top&gt;/&lt;Item&gt;[/&lt;Sub&gt;]]</c>, <c>context &lt;Item&gt;</c>, <c>file &lt;path&gt;|cancel</c>, <c>quit</c>, <c>help</c>.
    /// Indices number the controls of all listed windows in order. Commands run on the main loop.
    /// </summary>
    public static class HeadlessConsole
    {
        const string Help = "commands: windows | type <index> <text> | click <index> | close <window> | menu [<Top>/<Item>[/<Sub>]] | context <Item>[/<Sub>] | file <path>|cancel | url <link> | quit";

        /// <summary>
        /// Runs one command line on the main loop and returns what it printed. From another thread it
        /// waits until the command has finished or has opened a modal dialog (whose nested loop keeps
        /// running further commands).
        /// </summary>
        public static string Execute (string line)
        {
            var output = new StringBuilder ();
            Action<string> write = text => {
                lock (output)
                    output.AppendLine (text);
            };
            if (!HostLoop.IsRunning || HostLoop.IsOnLoopThread) {
                Run (line, write);
            } else {
                var modals = NSApplication.ModalSessionsStarted;
                var done = new ManualResetEventSlim ();
                HostLoop.Post (() => {
                    try {
                        Run (line, write);
                    } finally {
                        done.Set ();
                    }
                });
                while (!done.Wait (10) && NSApplication.ModalSessionsStarted == modals && HostLoop.IsRunning) {
                }
            }
            lock (output)
                return output.ToString ().TrimEnd ('\r', '\n');
        }

        public static string Windows () => Execute ("windows");

        public static string Type (int index, string text) => Execute ("type " + index.ToString (CultureInfo.InvariantCulture) + " " + text);

        public static string Click (int index) => Execute ("click " + index.ToString (CultureInfo.InvariantCulture));

        public static string Menu (string path) => Execute ("menu " + path);

        public static string Close (int window) => Execute ("close " + window.ToString (CultureInfo.InvariantCulture));

        public static string Quit () => Execute ("quit");

        /// <summary>The controls listed now (read on the main loop).</summary>
        public static IReadOnlyList<ConsoleEntry> Controls ()
        {
            IReadOnlyList<ConsoleEntry> result = null;
            HostLoop.Send (() => result = Listing ().SelectMany (window => window.Entries).ToList ());
            return result ?? Array.Empty<ConsoleEntry> ();
        }

        /// <summary>The index of the first listed control of that kind (any when null) whose title is that text; -1 when none.</summary>
        public static int Find (string kind, string title) => Controls ().FirstOrDefault (entry => (kind is null || entry.Kind == kind) && entry.Title == title)?.Index ?? -1;

        /// <summary>Polls the condition on the main loop until it holds or the time is up.</summary>
        public static bool WaitFor (Func<bool> condition, int millisecondsTimeout = 10000)
        {
            var deadline = Environment.TickCount64 + millisecondsTimeout;
            while (true) {
                var holds = false;
                HostLoop.Send (() => holds = condition ());
                if (holds)
                    return true;
                if (Environment.TickCount64 > deadline)
                    return false;
                Thread.Sleep (20);
            }
        }

        /// <summary>Waits until the main loop has nothing queued (work running on other threads is not waited for).</summary>
        public static bool WaitForIdle (int millisecondsTimeout = 10000)
        {
            var deadline = Environment.TickCount64 + millisecondsTimeout;
            while (!HostLoop.IsIdle) {
                if (Environment.TickCount64 > deadline)
                    return false;
                Thread.Sleep (10);
            }
            return true;
        }

        /// <summary>The exceptions that escaped work on the main loop since the last call.</summary>
        public static Exception [] TakeErrors () => HostLoop.TakeErrors ();

        /// <summary>Reads command lines on a background thread and runs each on the main loop, printing to the writer.</summary>
        internal static void StartReading (TextReader input, TextWriter output)
        {
            Action<string> write = text => {
                lock (output) {
                    output.WriteLine (text);
                    output.Flush ();
                }
            };
            var thread = new Thread (() => {
                try {
                    string line;
                    while ((line = input.ReadLine ()) is not null) {
                        var command = line;
                        if (command.Trim ().Length > 0)
                            HostLoop.Post (() => Run (command, write));
                    }
                } catch (IOException) {
                    // Standard input went away: the program keeps running without a console.
                } catch (ObjectDisposedException) {
                }
            }) { IsBackground = true, Name = "Console" };
            thread.Start ();
        }

        // ---- commands -----------------------------------------------------------------------

        /// <summary>Runs a command on the main thread; what it reports is written before the action runs (a modal may follow).</summary>
        static void Run (string line, Action<string> write)
        {
            line = line.Trim ();
            var space = line.IndexOf (' ');
            var command = space < 0 ? line : line.Substring (0, space);
            var rest = space < 0 ? string.Empty : line.Substring (space + 1);
            try {
                switch (command) {
                case "windows":
                    write (ListWindows ());
                    break;
                case "type": {
                    var split = rest.IndexOf (' ');
                    var entry = Entry (split < 0 ? rest : rest.Substring (0, split));
                    var text = split < 0 ? string.Empty : rest.Substring (split + 1);
                    RequireEnabled (entry);
                    entry.Control.ConsoleType (text);
                    write ("typed into " + entry.Index.ToString (CultureInfo.InvariantCulture) + " " + entry.Kind + " " + ConsoleEntry.Quote (entry.Control.ConsoleValue));
                    break;
                }
                case "click": {
                    var entry = Entry (rest.Trim ());
                    RequireEnabled (entry);
                    if (entry.Kind == "label")
                        throw new ConsoleException ("control " + entry.Index.ToString (CultureInfo.InvariantCulture) + " is a label: it takes no click");
                    write ("clicked " + entry);
                    entry.Control.ConsoleClick ();
                    break;
                }
                case "menu":
                    if (rest.Trim ().Length == 0) {
                        write (ListMenu (NSApplication.SharedApplication.MainMenu));
                        break;
                    }
                    PickMenuItem (NSApplication.SharedApplication.MainMenu, rest, write);
                    break;
                case "context":
                    PickMenuItem (NSMenu.LastContextMenu ?? throw new ConsoleException ("no context menu is open"), rest, write);
                    break;
                case "close": {
                    var window = Listing ().FirstOrDefault (item => item.Index.ToString (CultureInfo.InvariantCulture) == rest.Trim ())
                        ?? throw new ConsoleException ("no window " + rest.Trim () + "; list them with \"windows\"");
                    write ("closing window " + window.Index.ToString (CultureInfo.InvariantCulture) + " " + ConsoleEntry.Quote (window.Window.Title));
                    window.Window.PerformClose (window.Window);
                    break;
                }
                case "file":
                    NSSavePanel.QueueAnswer (rest.Trim () == "cancel" ? null : rest.Trim ());
                    write (rest.Trim () == "cancel" ? "the next file panel is cancelled" : "the next file panel picks " + rest.Trim ());
                    break;
                case "url": {
                    // The system opening a link of the app's scheme: a GetURL Apple event whose direct object ("----") is the link.
                    var appleEvent = new NSAppleEventDescriptor (AEEventClass.Internet, AEEventID.GetUrl);
                    appleEvent.SetParamDescriptorforKeyword (new NSAppleEventDescriptor (rest.Trim ()), 0x2d2d2d2d);
                    write (NSAppleEventManager.SharedAppleEventManager.Dispatch (appleEvent) ? "opened link " + rest.Trim () : "nobody handles links");
                    break;
                }
                case "quit":
                    write ("quitting");
                    NSApplication.SharedApplication.Terminate (NSApplication.SharedApplication);
                    break;
                case "help":
                    write (Help);
                    break;
                default:
                    write ("unknown command \"" + command + "\"; " + Help);
                    break;
                }
            } catch (Exception e) {
                write ("error: " + (e is ConsoleException ? e.Message : e.ToString ()));
                if (!(e is ConsoleException))
                    HostLoop.Report (e);
            }
        }

        public sealed class ConsoleException : Exception
        {
            public ConsoleException (string message) : base (message)
            {
            }
        }

        static void RequireEnabled (ConsoleEntry entry)
        {
            if (!entry.Enabled)
                throw new ConsoleException ("control " + entry.Index.ToString (CultureInfo.InvariantCulture) + " is disabled");
        }

        static ConsoleEntry Entry (string indexText)
        {
            if (!int.TryParse (indexText, NumberStyles.Integer, CultureInfo.InvariantCulture, out var index))
                throw new ConsoleException ("expected a control index, got \"" + indexText + "\"");
            return Listing ().SelectMany (window => window.Entries).FirstOrDefault (entry => entry.Index == index)
                ?? throw new ConsoleException ("no control " + index.ToString (CultureInfo.InvariantCulture) + "; list them with \"windows\"");
        }

        // ---- listing ------------------------------------------------------------------------

        sealed class WindowListing
        {
            public int Index;
            public NSWindow Window;
            public bool Modal;
            public List<ConsoleEntry> Entries = new List<ConsoleEntry> ();
        }

        /// <summary>The visible windows in the order the application holds them, then the modal windows not among them.</summary>
        static List<WindowListing> Listing ()
        {
            var app = NSApplication.SharedApplication;
            var modal = app.ModalWindows;
            var windows = app.DangerousWindows.Where (window => window.IsVisible || modal.Contains (window)).ToList ();
            windows.AddRange (modal.Where (window => !windows.Contains (window)));
            var result = new List<WindowListing> ();
            var next = 0;
            foreach (var window in windows) {
                var listing = new WindowListing { Index = result.Count, Window = window, Modal = modal.Contains (window) };
                var seen = new HashSet<NSObject> ();
                Collect (window.ContentView, listing, seen, ref next);
                result.Add (listing);
            }
            return result;
        }

        static void Collect (NSObject item, WindowListing listing, HashSet<NSObject> seen, ref int next)
        {
            if (item is null || !seen.Add (item))
                return;
            if (item is NSView view && view.Hidden)
                return;
            var control = AsControl (item);
            if (control is not null) {
                listing.Entries.Add (new ConsoleEntry {
                    Index = next++,
                    Window = listing.Index,
                    Kind = control.ConsoleKind,
                    Title = control.ConsoleTitle ?? string.Empty,
                    Value = control.ConsoleValue ?? string.Empty,
                    Enabled = control.ConsoleEnabled,
                    Control = control,
                });
            }
            var children = control?.ConsoleChildren ?? (item as NSView)?.Subviews ?? Enumerable.Empty<NSObject> ();
            foreach (var child in children.ToList ())
                Collect (child, listing, seen, ref next);
            if (control is null && item is NSView drawn)
                foreach (var region in drawn.ToolTipRects.ToList ())
                    listing.Entries.Add (new ConsoleEntry { Index = next++, Window = listing.Index, Kind = "region", Title = drawn.ToolTipAt (region.Rect.Location) ?? string.Empty, Value = string.Empty, Enabled = true, Control = new RegionControl (drawn, region.Rect) });
        }

        /// <summary>A tool-tip rectangle of a view that draws its own items (the tip labels what is drawn under it): a click is a mouse down one label height under it.</summary>
        sealed class RegionControl : IConsoleControl
        {
            readonly NSView view;
            readonly CGRect rect;

            public RegionControl (NSView view, CGRect rect)
            {
                this.view = view;
                this.rect = rect;
            }

            public string ConsoleKind => "region";
            public string ConsoleTitle => view.ToolTipAt (rect.Location);
            public string ConsoleValue => string.Empty;
            public bool ConsoleEnabled => true;
            public void ConsoleClick () => view.MouseDown (new NSEvent (NSEventType.LeftMouseDown, view.ConvertPointToView (new CGPoint (rect.X + rect.Width / 2, rect.Y - rect.Height), null), view.Window));
            public void ConsoleType (string text) => throw new ConsoleException ("a region takes no text; click it");
            public IEnumerable<NSObject> ConsoleChildren => null;
        }

        /// <summary>The control behind an item: itself when it implements IConsoleControl, else a built-in adapter; null for plain views.</summary>
        static IConsoleControl AsControl (NSObject item)
        {
            switch (item) {
            case IConsoleControl control:
                return control;
            case NSPopUpButton popUp:
                return new PopUpButtonControl (popUp);
            case NSButton button:
                return new ButtonControl (button);
            case NSTextField field:
                return new TextFieldControl (field);
            default:
                return null;
            }
        }

        static string ListWindows ()
        {
            var text = new StringBuilder ();
            var app = NSApplication.SharedApplication;
            var listing = Listing ();
            if (listing.Count == 0)
                return "no windows";
            foreach (var window in listing) {
                var flags = (window.Modal ? " modal" : string.Empty) + (app.KeyWindow == window.Window ? " key" : string.Empty);
                text.Append ("window ").Append (window.Index.ToString (CultureInfo.InvariantCulture)).Append (' ')
                    .Append (ConsoleEntry.Quote (window.Window.Title)).Append (" (").Append (ObjCRuntime.Runtime.GetRegisteredName (window.Window.GetType ())).Append (')')
                    .Append (flags).AppendLine ();
                foreach (var entry in window.Entries)
                    text.AppendLine (entry.ToString ());
            }
            return text.ToString ().TrimEnd ('\r', '\n');
        }

        // ---- menus --------------------------------------------------------------------------

        static string ListMenu (NSMenu menu)
        {
            var text = new StringBuilder ();
            void Walk (NSMenu current, string indent)
            {
                foreach (var item in current?.Items ?? Array.Empty<NSMenuItem> ()) {
                    if (item.IsSeparatorItem || item.Hidden)
                        continue;
                    text.Append (indent).Append (item.Title).Append (item.Enabled ? string.Empty : "  (disabled)").AppendLine ();
                    if (item.Submenu is not null)
                        Walk (item.Submenu, indent + "  ");
                }
            }
            Walk (menu, string.Empty);
            return text.Length == 0 ? "no menu" : text.ToString ().TrimEnd ('\r', '\n');
        }

        /// <summary>
        /// Opens the menus along the path (their delegates hear menuWillOpen:) and picks the item: its
        /// action goes to its target, or up the responder chain when it has none.
        /// </summary>
        static void PickMenuItem (NSMenu menu, string path, Action<string> write)
        {
            var titles = path.Split ('/').Select (title => title.Trim ()).Where (title => title.Length > 0).ToArray ();
            NSMenuItem item = null;
            var current = menu;
            for (int i = 0; i < titles.Length; i++) {
                if (current is null)
                    throw new ConsoleException ("\"" + titles [i - 1] + "\" has no submenu");
                current.WillOpen ();
                item = FindItem (current, titles [i]) ?? throw new ConsoleException ("no menu item \"" + titles [i] + "\" in \"" + current.Title + "\"");
                current = item.Submenu;
            }
            if (item is null)
                throw new ConsoleException ("expected a menu path such as File/New Folder");
            if (!item.Enabled)
                throw new ConsoleException ("menu item \"" + item.Title + "\" is disabled");
            write ("picked menu item " + ConsoleEntry.Quote (item.Title));
            // Picking an item closes the context menu it is in.
            if (menu == NSMenu.LastContextMenu)
                NSMenu.LastContextMenu = null;
            if (!item.Activate ())
                write ("nobody handled " + (item.Action?.Name ?? "the item"));
        }

        static NSMenuItem FindItem (NSMenu menu, string title)
        {
            var items = menu.Items.Where (item => !item.IsSeparatorItem && !item.Hidden).ToList ();
            string Plain (string text) => text.TrimEnd ('…', '.').Trim ();
            return items.FirstOrDefault (item => item.Title == title)
                ?? items.FirstOrDefault (item => string.Equals (item.Title, title, StringComparison.OrdinalIgnoreCase))
                ?? items.FirstOrDefault (item => string.Equals (Plain (item.Title), Plain (title), StringComparison.OrdinalIgnoreCase))
                ?? (items.Count (item => item.Title.StartsWith (title, StringComparison.OrdinalIgnoreCase)) == 1 ? items.First (item => item.Title.StartsWith (title, StringComparison.OrdinalIgnoreCase)) : null);
        }

        // ---- built-in controls --------------------------------------------------------------

        sealed class ButtonControl : IConsoleControl
        {
            readonly NSButton button;

            public ButtonControl (NSButton button)
            {
                this.button = button;
            }

            bool IsToggle => button.ButtonType == NSButtonType.Switch || button.ButtonType == NSButtonType.Radio;

            public string ConsoleKind => button.ButtonType == NSButtonType.Switch ? "checkbox" : button.ButtonType == NSButtonType.Radio ? "radio" : "button";

            public string ConsoleTitle => button.Title;

            public string ConsoleValue => IsToggle ? (button.State == NSCellStateValue.On ? "on" : button.State == NSCellStateValue.Mixed ? "mixed" : "off") : string.Empty;

            public bool ConsoleEnabled => button.Enabled;

            public void ConsoleClick () => button.PerformClick (button);

            public void ConsoleType (string text) => throw new ConsoleException ("a " + ConsoleKind + " takes no text; click it");

            public IEnumerable<NSObject> ConsoleChildren => null;
        }

        sealed class PopUpButtonControl : IConsoleControl
        {
            readonly NSPopUpButton popUp;

            public PopUpButtonControl (NSPopUpButton popUp)
            {
                this.popUp = popUp;
            }

            public string ConsoleKind => "popup";

            /// <summary>The choices, separated by |.</summary>
            public string ConsoleTitle => string.Join ("|", popUp.ItemTitles ());

            public string ConsoleValue => popUp.TitleOfSelectedItem ?? string.Empty;

            public bool ConsoleEnabled => popUp.Enabled;

            public void ConsoleClick () => popUp.ChooseItem (popUp.IndexOfSelectedItem);

            /// <summary>Chooses the item with that title (or at that position).</summary>
            public void ConsoleType (string text)
            {
                var titles = popUp.ItemTitles ().ToList ();
                var index = titles.IndexOf (text);
                if (index < 0)
                    index = titles.FindIndex (title => string.Equals (title, text, StringComparison.OrdinalIgnoreCase));
                if (index < 0 && int.TryParse (text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var position) && position >= 0 && position < titles.Count)
                    index = position;
                if (index < 0)
                    throw new ConsoleException ("no item \"" + text + "\"; the items are " + ConsoleTitle);
                popUp.ChooseItem (index);
            }

            public IEnumerable<NSObject> ConsoleChildren => null;
        }

        sealed class TextFieldControl : IConsoleControl
        {
            readonly NSTextField textField;

            public TextFieldControl (NSTextField textField)
            {
                this.textField = textField;
            }

            public string ConsoleKind => !textField.Editable ? "label" : textField is NSSecureTextField ? "secure" : textField is NSSearchField ? "search" : "textfield";

            /// <summary>A label shows its text; a textField its placeholder.</summary>
            public string ConsoleTitle => textField.Editable ? textField.PlaceholderString ?? string.Empty : textField.StringValue;

            /// <summary>A secure textField shows a dot for each character, as on screen.</summary>
            public string ConsoleValue => !textField.Editable ? string.Empty : textField is NSSecureTextField ? new string ('•', textField.StringValue.Length) : textField.StringValue;

            public bool ConsoleEnabled => textField.Enabled;

            /// <summary>A click puts the textField in focus.</summary>
            public void ConsoleClick () => textField.Window?.MakeFirstResponder (textField);

            /// <summary>Focus, the new text (controlTextDidChange:), then leaving the textField (controlTextDidEndEditing:).</summary>
            public void ConsoleType (string text)
            {
                if (!textField.Editable)
                    throw new ConsoleException ("a label takes no text");
                textField.Window?.MakeFirstResponder (textField);
                textField.TypeText (text);
                textField.EndEditing ();
            }

            public IEnumerable<NSObject> ConsoleChildren => null;
        }
    }
}
