// Stands in for AppKit's nib and storyboard loading (NSNib, NSStoryboard and the NSCoder-based
// unarchiving of Apple's platform): reads the XML of a .storyboard or .xib and builds its menus,
// windows and views out of the AppKit stand-in, then connects outlets and actions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
    /// <summary>
    /// Builds the objects of one Interface Builder document: each element with an id becomes an
    /// object (placeholders map to the owner, the application or nothing); connections are made
    /// once every object exists.
    /// </summary>
    sealed class InterfaceBuilder
    {
        static readonly Dictionary<string, XDocument> documents = new Dictionary<string, XDocument> (StringComparer.Ordinal);

        readonly Dictionary<string, object> objects = new Dictionary<string, object> (StringComparer.Ordinal);
        readonly List<(object Source, XElement Connection)> connections = new List<(object, XElement)> ();
        readonly NSObject owner;

        internal InterfaceBuilder (NSObject owner)
        {
            this.owner = owner;
        }

        /// <summary>Reads a document once per process (it does not change while the program runs).</summary>
        internal static XDocument Read (string path)
        {
            lock (documents) {
                if (!documents.TryGetValue (path, out var document)) {
                    // Unlike AppKit, which loads the compiled form that Xcode builds from a .xib
                    // or .storyboard, this stub parses the XML source and keeps one parsed
                    // document per path.
                    document = XDocument.Load (path);
                    documents [path] = document;
                }
                return document;
            }
        }

        /// <summary>The object built for an id (null for placeholders and unknown ids).</summary>
        internal object ObjectWithId (string id) => id is not null && objects.TryGetValue (id, out var value) ? value : null;

        /// <summary>Loads the top-level objects of a .xib for its File's Owner and connects them.</summary>
        internal void LoadNib (XDocument document)
        {
            var top = document.Root?.Element ("objects");
            if (top is null)
                return;
            foreach (var element in top.Elements ())
                Build (element);
            // Unlike AppKit, which sends awakeFromNib to the unarchived objects once connections
            // are made, LoadNib sends none here.
            Connect ();
        }

        // ---- building -----------------------------------------------------------------------

        internal object Build (XElement element)
        {
            var id = (string) element.Attribute ("id");
            object built;
            switch (element.Name.LocalName) {
            case "application":
                built = NSApplication.SharedApplication;
                var mainMenu = Keyed (element, "mainMenu");
                if (mainMenu is not null)
                    NSApplication.SharedApplication.MainMenu = BuildMenu (mainMenu);
                break;
            case "customObject":
                built = BuildCustomObject (element, id);
                break;
            case "menu":
                built = BuildMenu (element);
                break;
            case "windowController":
                built = BuildWindowController (element);
                break;
            case "window":
                built = BuildWindow (element);
                break;
            default:
                if (IsView (element)) {
                    built = BuildView (element);
                    break;
                }
                // Any other element, such as a view controller, builds nothing in this stub and
                // gets no id, so outlets and action targets that name it are set to null.
                return null;
            }
            Register (element, built);
            return built;
        }

        /// <summary>The First Responder placeholder: actions aimed at it travel up the responder chain (no target).</summary>
        static bool IsPlaceholder (XElement element, string id) => id == "-1" || (string) element.Attribute ("userLabel") == "First Responder" || (string) element.Attribute ("customClass") == "FirstResponder";

        object BuildCustomObject (XElement element, string id)
        {
            if (id == "-2" || (string) element.Attribute ("userLabel") == "File's Owner")
                return owner;
            if (id == "-3" || (string) element.Attribute ("userLabel") == "Application")
                return NSApplication.SharedApplication;
            if (IsPlaceholder (element, id))
                return null;
            var type = HostTypes.Find ((string) element.Attribute ("customClass"));
            return type is null ? new NSObject () : HostTypes.Create (type);
        }

        NSMenu BuildMenu (XElement element)
        {
            var menu = new NSMenu ((string) element.Attribute ("title") ?? string.Empty);
            if (IsNo (element, "autoenablesItems"))
                menu.AutoEnablesItems = false;
            Register (element, menu);
            foreach (var itemElement in element.Element ("items")?.Elements ("menuItem") ?? Enumerable.Empty<XElement> ()) {
                var item = IsYes (itemElement, "isSeparatorItem") ? NSMenuItem.SeparatorItem : new NSMenuItem ((string) itemElement.Attribute ("title") ?? string.Empty);
                item.Tag = (nint) Integer (itemElement, "tag");
                item.KeyEquivalent = (string) itemElement.Attribute ("keyEquivalent") ?? string.Empty;
                item.Hidden = IsYes (itemElement, "hidden");
                if (IsNo (itemElement, "enabled"))
                    item.Enabled = false;
                if ((string) itemElement.Attribute ("state") == "on")
                    item.State = NSCellStateValue.On;
                Register (itemElement, item);
                var submenu = Keyed (itemElement, "submenu");
                if (submenu is not null)
                    item.Submenu = BuildMenu (submenu);
                menu.AddItem (item);
            }
            return menu;
        }

        NSWindowController BuildWindowController (XElement element)
        {
            var type = HostTypes.Find ((string) element.Attribute ("customClass"));
            var controller = type is not null && typeof (NSWindowController).IsAssignableFrom (type) ? (NSWindowController) HostTypes.Create (type) : new NSWindowController ();
            Register (element, controller);
            var window = Keyed (element, "window");
            if (window is not null)
                controller.Window = BuildWindow (window);
            return controller;
        }

        NSWindow BuildWindow (XElement element)
        {
            var type = HostTypes.Find ((string) element.Attribute ("customClass"));
            var window = type is not null && typeof (NSWindow).IsAssignableFrom (type) ? (NSWindow) HostTypes.Create (type) : new NSWindow ();
            Register (element, window);
            window.Title = (string) element.Attribute ("title") ?? string.Empty;
            window.ReleasedWhenClosed = !IsNo (element, "releasedWhenClosed");
            var style = Keyed (element, "styleMask");
            if (style is not null) {
                NSWindowStyle mask = NSWindowStyle.Borderless;
                if (IsYes (style, "titled"))
                    mask |= NSWindowStyle.Titled;
                if (IsYes (style, "closable"))
                    mask |= NSWindowStyle.Closable;
                if (IsYes (style, "miniaturizable"))
                    mask |= NSWindowStyle.Miniaturizable;
                if (IsYes (style, "resizable"))
                    mask |= NSWindowStyle.Resizable;
                window.StyleMask = mask;
            }
            var contentRect = Keyed (element, "contentRect");
            if (contentRect is not null)
                window.SetFrame (Rect (contentRect), false);
            var contentView = Keyed (element, "contentView");
            if (contentView is not null)
                window.ContentView = BuildView (contentView);
            return window;
        }

        static bool IsView (XElement element) => element.Elements ("rect").Any (rect => (string) rect.Attribute ("key") == "frame");

        /// <summary>
        /// A view element: its customClass when that names a view class, else the AppKit class the
        /// element names (textField -> NSTextField, customView -> NSView).
        /// </summary>
        NSView BuildView (XElement element)
        {
            var type = HostTypes.Find ((string) element.Attribute ("customClass"));
            if (type is null || !typeof (NSView).IsAssignableFrom (type))
                type = ViewTypeOf (element.Name.LocalName);
            var view = (NSView) HostTypes.Create (type);
            Register (element, view);
            var frame = Keyed (element, "frame");
            if (frame is not null)
                view.Frame = Rect (frame);
            var mask = Keyed (element, "autoresizingMask");
            if (mask is not null)
                view.AutoresizingMask = ResizingMask (mask);
            view.Hidden = IsYes (element, "hidden");
            view.Tag = (nint) Integer (element, "tag");
            var toolTip = (string) element.Attribute ("toolTip");
            if (toolTip is not null)
                view.ToolTip = toolTip;
            ApplyCell (view, Keyed (element, "cell"));
            if (view is NSBox box) {
                box.Title = (string) element.Attribute ("title") ?? string.Empty;
                if ((string) element.Attribute ("boxType") == "custom")
                    box.BoxType = NSBoxType.Custom;
                var content = Keyed (element, "contentView");
                if (content is not null)
                    box.ContentView = BuildView (content);
            }
            foreach (var child in element.Element ("subviews")?.Elements () ?? Enumerable.Empty<XElement> ()) {
                if (IsView (child))
                    view.AddSubview (BuildView (child));
            }
            return view;
        }

        static void ApplyCell (NSView view, XElement cell)
        {
            if (cell is null)
                return;
            var title = (string) cell.Attribute ("title");
            var placeholder = (string) cell.Attribute ("placeholderString");
            // Only text fields and buttons take settings from their cell in this stub; any other
            // control ignores its cell, which AppKit decodes in full.
            switch (view) {
            case NSTextField field:
                if (title is not null)
                    field.StringValue = title;
                if (placeholder is not null)
                    field.PlaceholderString = placeholder;
                // Interface Builder marks editable fields editable="YES"; a cell without it is a label.
                field.Editable = IsYes (cell, "editable");
                field.Selectable = field.Editable || IsYes (cell, "selectable");
                break;
            case NSButton button:
                if (title is not null)
                    button.Title = title;
                switch ((string) cell.Attribute ("type")) {
                case "check":
                    button.ButtonType = NSButtonType.Switch;
                    break;
                case "radio":
                    button.ButtonType = NSButtonType.Radio;
                    break;
                }
                if ((string) cell.Attribute ("state") == "on")
                    button.State = NSCellStateValue.On;
                break;
            }
        }

        static Type ViewTypeOf (string elementName)
        {
            if (elementName == "customView" || elementName == "view")
                return typeof (NSView);
            var name = "NS" + char.ToUpperInvariant (elementName [0]) + elementName.Substring (1);
            var type = HostTypes.Find (name);
            return type is not null && typeof (NSView).IsAssignableFrom (type) ? type : typeof (NSView);
        }

        // ---- connections --------------------------------------------------------------------

        void Register (XElement element, object value)
        {
            var id = (string) element.Attribute ("id");
            if (id is not null)
                objects [id] = value;
            Remember (value, element);
        }

        void Remember (object source, XElement element)
        {
            var list = element.Element ("connections");
            if (list is null)
                return;
            foreach (var connection in list.Elements ()) {
                if (!connections.Any (item => ReferenceEquals (item.Connection, connection)))
                    connections.Add ((source, connection));
            }
        }

        /// <summary>Sets every outlet (by reflection on the property of that name) and every target and action.</summary>
        internal void Connect ()
        {
            foreach (var (source, connection) in connections) {
                if (source is null)
                    continue;
                switch (connection.Name.LocalName) {
                case "outlet":
                    SetOutlet (source, (string) connection.Attribute ("property"), ObjectWithId ((string) connection.Attribute ("destination")));
                    break;
                case "action":
                    var selector = new Selector ((string) connection.Attribute ("selector"));
                    var target = ObjectWithId ((string) connection.Attribute ("target")) as NSObject;
                    switch (source) {
                    case NSMenuItem item:
                        item.Action = selector;
                        item.Target = target;
                        break;
                    case NSControl control:
                        control.Action = selector;
                        control.Target = target;
                        break;
                    }
                    break;
                }
            }
            connections.Clear ();
        }

        internal static void SetOutlet (object source, string property, object value)
        {
            if (string.IsNullOrEmpty (property))
                return;
            if (property == "view" && source is NSViewController controller) {
                controller.View = value as NSView;
                return;
            }
            var names = new [] { property, char.ToUpperInvariant (property [0]) + property.Substring (1) };
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = source.GetType (); type is not null && type != typeof (object); type = type.BaseType) {
                foreach (var name in names) {
                    var member = type.GetProperty (name, flags);
                    if (member?.SetMethod is not null && (value is null || member.PropertyType.IsInstanceOfType (value))) {
                        member.SetValue (source, value);
                        return;
                    }
                    var field = type.GetField (name, flags);
                    if (field is not null && (value is null || field.FieldType.IsInstanceOfType (value))) {
                        field.SetValue (source, value);
                        return;
                    }
                }
            }
            // No member of that name: the object keeps the value as a property.
            if (source is NSObject nsobject)
                Runtime.SetProperty (nsobject, property, (value as NSObject)?.Handle ?? NativeHandle.Zero);
        }

        // ---- attribute readers --------------------------------------------------------------

        static XElement Keyed (XElement element, string key) => element.Elements ().FirstOrDefault (child => (string) child.Attribute ("key") == key);

        static bool IsYes (XElement element, string attribute) => (string) element.Attribute (attribute) == "YES";

        static bool IsNo (XElement element, string attribute) => (string) element.Attribute (attribute) == "NO";

        static long Integer (XElement element, string attribute)
        {
            var text = (string) element.Attribute (attribute);
            return long.TryParse (text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        static double Number (XElement element, string attribute)
        {
            var text = (string) element.Attribute (attribute);
            return double.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        static CGRect Rect (XElement element) => new CGRect (Number (element, "x"), Number (element, "y"), Number (element, "width"), Number (element, "height"));

        static NSViewResizingMask ResizingMask (XElement element)
        {
            var mask = NSViewResizingMask.NotSizable;
            if (IsYes (element, "flexibleMinX"))
                mask |= NSViewResizingMask.MinXMargin;
            if (IsYes (element, "widthSizable"))
                mask |= NSViewResizingMask.WidthSizable;
            if (IsYes (element, "flexibleMaxX"))
                mask |= NSViewResizingMask.MaxXMargin;
            if (IsYes (element, "flexibleMinY"))
                mask |= NSViewResizingMask.MinYMargin;
            if (IsYes (element, "heightSizable"))
                mask |= NSViewResizingMask.HeightSizable;
            if (IsYes (element, "flexibleMaxY"))
                mask |= NSViewResizingMask.MaxYMargin;
            return mask;
        }

        // ---- finding documents --------------------------------------------------------------

        /// <summary>The path of a resource beside the program or in its Resources folder; null when there is none.</summary>
        internal static string FindResource (string name, string extension)
        {
            if (string.IsNullOrEmpty (name))
                return null;
            var fileName = name.EndsWith ("." + extension, StringComparison.Ordinal) ? name : name + "." + extension;
            // Only the program folder and its Resources subfolder are searched, not a bundle with
            // NSBundle's localized .lproj lookup.
            foreach (var folder in new [] { AppContext.BaseDirectory, Path.Combine (AppContext.BaseDirectory, "Resources") }) {
                var path = Path.Combine (folder, fileName);
                if (File.Exists (path))
                    return path;
            }
            return null;
        }
    }

    /// <summary>
    /// Managed classes by their Objective-C name, looking also into the assemblies that the program
    /// refers to (a storyboard can name a class, such as a native-framework window, before any code
    /// touched its assembly).
    /// </summary>
    static class HostTypes
    {
        static bool referencesLoaded;

        internal static Type Find (string name)
        {
            if (string.IsNullOrEmpty (name))
                return null;
            var type = ManagedTypes.Find (name);
            if (type is not null || referencesLoaded)
                return type;
            referencesLoaded = true;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies ().Where (NativeClasses.RefersToPlatform).ToList ();
            var entry = Assembly.GetEntryAssembly ();
            if (entry is not null)
                assemblies.Add (entry);
            foreach (var assembly in assemblies) {
                if (assembly.IsDynamic)
                    continue;
                foreach (var reference in assembly.GetReferencedAssemblies ()) {
                    try {
                        Assembly.Load (reference);
                    } catch (Exception) {
                        // A reference that cannot load holds no class for the document.
                    }
                }
            }
            return ManagedTypes.Find (name);
        }

        /// <summary>
        /// Every object is made with its parameterless constructor, even a non-public one, so a
        /// constructor taking an NSCoder never runs, unlike AppKit, which unarchives views through
        /// initWithCoder:.
        /// </summary>
        internal static object Create (Type type) => Activator.CreateInstance (type, true);
    }
}
