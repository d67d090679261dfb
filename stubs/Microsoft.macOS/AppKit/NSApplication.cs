// Stands in for AppKit.NSApplication, NSApplicationDelegate, NSMenu, NSMenuItem, NSRunningApplication,
// NSWorkspace, NSAnimationContext and the delegate protocol interfaces (INSApplicationDelegate,
// INSMenuDelegate, INSSplitViewDelegate, INSTextFieldDelegate) of Apple's platform assembly: the
// application object with its windows, key window, menu and action sending. (The run loop,
// NSApplication.Main, comes with its own issue.)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
    public interface INSApplicationDelegate : INativeObject
    {
    }

    public interface INSMenuDelegate : INativeObject
    {
    }

    public interface INSSplitViewDelegate : INativeObject
    {
    }

    public interface INSTextFieldDelegate : INativeObject
    {
    }

    public interface INSWindowDelegate : INativeObject
    {
    }

    [Register ("NSApplication", true)]
    public partial class NSApplication : NSResponder
    {
        static NSApplication shared;
        readonly List<NSWindow> windows = new List<NSWindow> ();
        NSWindow keyWindow;

        protected NSApplication ()
        {
        }

        protected internal NSApplication (NativeHandle handle) : base (handle)
        {
        }

        /// <summary>
        /// A second call does nothing here, and SharedApplication calls Init itself. In the
        /// platform assembly, Init sets up the native runtime and throws InvalidOperationException
        /// when called again.
        /// </summary>
        public static void Init ()
        {
            shared ??= new NSApplication ();
        }

        public static NSApplication SharedApplication {
            get {
                Init ();
                return shared;
            }
        }

        public virtual INSApplicationDelegate Delegate { get; set; }

        public virtual NSMenu MainMenu { get; set; }

        public virtual NSObject [] AccessibilityChildren { get; set; } = Array.Empty<NSObject> ();

        public virtual NSWindow [] DangerousWindows {
            get {
                lock (windows)
                    return windows.ToArray ();
            }
        }

        public virtual NSWindow [] Windows => DangerousWindows;

        public virtual NSWindow KeyWindow => keyWindow;

        public virtual NSWindow MainWindow => keyWindow;

        public virtual NSWindow ModalWindow { get; protected set; }

        public virtual bool Active { get; protected set; } = true;

        public bool IsTerminating { get; private set; }

        /// <summary>Raised when the application terminates (the run loop ends on it).</summary>
        public event EventHandler Terminated;

        internal void AddWindow (NSWindow window)
        {
            lock (windows) {
                if (!windows.Contains (window))
                    windows.Add (window);
            }
            keyWindow ??= window;
        }

        internal void RemoveWindow (NSWindow window)
        {
            lock (windows) {
                windows.Remove (window);
                if (keyWindow == window)
                    keyWindow = windows.LastOrDefault (item => item.IsVisible);
            }
        }

        internal void MakeKey (NSWindow window)
        {
            AddWindow (window);
            keyWindow = window;
        }

        public virtual void Activate ()
        {
            Active = true;
        }

        public virtual void ActivateIgnoringOtherApps (bool flag)
        {
            Active = true;
        }

        /// <summary>
        /// Sends an action: to the target when one is given, else along the responder chain of
        /// the key window (first responder, its views, the window, its delegate), then to the
        /// application and its delegate. True when someone handled it.
        /// </summary>
        public virtual bool SendAction (Selector theAction, NSObject theTarget, NSObject sender)
        {
            if (theAction is null)
                return false;
            var name = theAction.Name;
            if (theTarget is not null) {
                Runtime.SendVoid (theTarget.Handle, theAction.Handle, sender.GetHandle ());
                return true;
            }
            // Unlike AppKit, the search stops at the key window without following the window's own
            // next responders. No separate main window is searched, since MainWindow is always the
            // key window here.
            foreach (var candidate in ResponderChain ()) {
                if (candidate is not null && Runtime.RespondsToSelector (candidate, name)) {
                    Runtime.SendVoid (candidate.Handle, theAction.Handle, sender.GetHandle ());
                    return true;
                }
            }
            return false;
        }

        IEnumerable<NSObject> ResponderChain ()
        {
            var window = KeyWindow;
            if (window is not null) {
                for (var responder = window.FirstResponder; responder is not null; responder = responder == window ? null : responder.NextResponder)
                    yield return responder;
                yield return window;
                yield return window.WeakDelegate;
            }
            yield return this;
            yield return Delegate as NSObject;
        }

        public virtual void ReplyToApplicationShouldTerminate (bool shouldTerminate)
        {
            if (shouldTerminate)
                Finish ();
        }

        /// <summary>Asks the delegate (applicationShouldTerminate:) and ends the application unless it says Cancel or Later.</summary>
        public virtual void Terminate (NSObject sender)
        {
            var reply = NSApplicationTerminateReply.Now;
            if (Delegate is NSApplicationDelegate appDelegate)
                reply = appDelegate.ApplicationShouldTerminate (this);
            else if (Delegate is NSObject other && Runtime.RespondsToSelector (other, "applicationShouldTerminate:"))
                reply = (NSApplicationTerminateReply) Runtime.Send<nuint> (other.Handle, Selector.GetHandle ("applicationShouldTerminate:"), Handle);
            if (reply == NSApplicationTerminateReply.Now)
                Finish ();
        }

        /// <summary>
        /// Only the delegate's WillTerminate and the Terminated event run. AppKit also posts the
        /// will-terminate notification through the notification center and then exits the process,
        /// which this stub does not do.
        /// </summary>
        void Finish ()
        {
            if (IsTerminating)
                return;
            IsTerminating = true;
            if (Delegate is NSApplicationDelegate appDelegate)
                appDelegate.WillTerminate (new NSNotification (new NSString ("NSApplicationWillTerminateNotification"), this, null));
            Terminated?.Invoke (this, EventArgs.Empty);
        }

        public virtual void StopModal ()
        {
            EndModal ((nint) (long) NSModalResponse.Stop);
        }

        public virtual void StopModalWithCode (nint returnCode)
        {
            EndModal (returnCode);
        }
    }

    /// <summary>
    /// Members here do nothing, or return Now or false, when not overridden. In the platform
    /// assembly, calling a base member of this model class throws
    /// You_Should_Not_Call_base_In_This_Method.
    /// </summary>
    [Register ("NSApplicationDelegate", false)]
    public abstract class NSApplicationDelegate : NSObject, INSApplicationDelegate
    {
        protected NSApplicationDelegate ()
        {
        }

        protected NSApplicationDelegate (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSApplicationDelegate (NativeHandle handle) : base (handle)
        {
        }

        public virtual void WillFinishLaunching (NSNotification notification)
        {
        }

        public virtual void DidFinishLaunching (NSNotification notification)
        {
        }

        public virtual void DidBecomeActive (NSNotification notification)
        {
        }

        public virtual void WillResignActive (NSNotification notification)
        {
        }

        public virtual void WillTerminate (NSNotification notification)
        {
        }

        public virtual NSApplicationTerminateReply ApplicationShouldTerminate (NSApplication sender) => NSApplicationTerminateReply.Now;

        public virtual bool ApplicationShouldTerminateAfterLastWindowClosed (NSApplication sender) => false;

        public virtual void OpenUrls (NSApplication application, NSUrl [] urls)
        {
        }
    }

    [Register ("NSMenu", true)]
    public class NSMenu : NSObject
    {
        readonly List<NSMenuItem> items = new List<NSMenuItem> ();

        public virtual string AccessibilityLabel { get; set; }

        public virtual NSObject [] AccessibilityChildren { get; set; } = Array.Empty<NSObject> ();

        public NSMenu ()
        {
        }

        public NSMenu (string title)
        {
            Title = title;
        }

        protected internal NSMenu (NativeHandle handle) : base (handle)
        {
        }

        public virtual string Title { get; set; } = string.Empty;

        public virtual bool AutoEnablesItems { get; set; } = true;

        public virtual NSObject WeakDelegate { get; set; }

        public virtual INSMenuDelegate Delegate {
            get => WeakDelegate as INSMenuDelegate;
            set => WeakDelegate = value as NSObject;
        }

        public virtual NSMenuItem [] Items {
            get => items.ToArray ();
            set {
                RemoveAllItems ();
                foreach (var item in value ?? Array.Empty<NSMenuItem> ())
                    AddItem (item);
            }
        }

        public virtual nint Count => items.Count;

        public virtual void AddItem (NSMenuItem newItem)
        {
            InsertItem (newItem, items.Count);
        }

        public virtual NSMenuItem AddItem (string title, Selector action, string charCode)
        {
            var item = new NSMenuItem (title, action, charCode);
            AddItem (item);
            return item;
        }

        public virtual void InsertItem (NSMenuItem newItem, nint index)
        {
            if (newItem is null)
                throw new ArgumentNullException (nameof (newItem));
            // An item that is still in another menu is moved over here; AppKit raises an exception
            // in that case instead.
            newItem.Menu?.RemoveItem (newItem);
            items.Insert ((int) index, newItem);
            newItem.Menu = this;
        }

        public virtual void RemoveItem (NSMenuItem item)
        {
            if (items.Remove (item))
                item.Menu = null;
        }

        public virtual void RemoveItemAt (nint index) => RemoveItem (items [(int) index]);

        public virtual void RemoveAllItems ()
        {
            foreach (var item in items)
                item.Menu = null;
            items.Clear ();
        }

        public virtual NSMenuItem ItemAt (nint index) => index >= 0 && index < items.Count ? items [(int) index] : null;

        public virtual NSMenuItem ItemWithTag (nint tag) => items.FirstOrDefault (item => item.Tag == tag);

        public virtual NSMenuItem ItemWithTitle (string title) => items.FirstOrDefault (item => item.Title == title);

        public virtual nint IndexOf (NSMenuItem item) => items.IndexOf (item);

        /// <summary>
        /// Always null, even for a menu set as an item's Submenu; AppKit gives the menu that holds
        /// it.
        /// </summary>
        public NSMenu Supermenu => items.Count == 0 ? null : null;

        /// <summary>What AppKit does before a menu shows: the delegate hears menuWillOpen:.</summary>
        public void WillOpen ()
        {
            if (WeakDelegate is not null && Runtime.RespondsToSelector (WeakDelegate, "menuWillOpen:"))
                Runtime.SendVoid (WeakDelegate.Handle, Selector.GetHandle ("menuWillOpen:"), Handle);
        }

        /// <summary>The last menu popped up as a context menu, with its view (a person picks an item from it).</summary>
        public static NSMenu LastContextMenu { get; internal set; }

        public static NSView LastContextMenuView { get; private set; }

        /// <summary>
        /// Returns at once after recording the menu and view and sending menuWillOpen:, whereas
        /// AppKit shows the menu and tracks the mouse until it closes. The overload below ignores
        /// its font.
        /// </summary>
        public static void PopUpContextMenu (NSMenu menu, NSEvent theEvent, NSView view)
        {
            LastContextMenu = menu;
            LastContextMenuView = view;
            menu?.WillOpen ();
        }

        public static void PopUpContextMenu (NSMenu menu, NSEvent theEvent, NSView view, NSFont font) => PopUpContextMenu (menu, theEvent, view);
    }

    [Register ("NSMenuItem", true)]
    public class NSMenuItem : NSObject
    {
        NSMenu submenu;

        public NSMenuItem ()
        {
        }

        public NSMenuItem (string title)
        {
            Title = title;
        }

        public NSMenuItem (string title, Selector selectorAction, string charCode)
        {
            Title = title;
            Action = selectorAction;
            KeyEquivalent = charCode ?? string.Empty;
        }

        public NSMenuItem (string title, string charCode)
        {
            Title = title;
            KeyEquivalent = charCode ?? string.Empty;
        }

        public NSMenuItem (string title, string charCode, EventHandler handler) : this (title, charCode)
        {
            Activated += handler;
        }

        public NSMenuItem (string title, EventHandler handler) : this (title, string.Empty, handler)
        {
        }

        protected internal NSMenuItem (NativeHandle handle) : base (handle)
        {
        }

        public static NSMenuItem SeparatorItem => new NSMenuItem { IsSeparatorItem = true };

        public virtual bool IsSeparatorItem { get; private set; }

        public virtual string Title { get; set; } = string.Empty;

        public virtual string KeyEquivalent { get; set; } = string.Empty;

        public virtual NSEventModifierMask KeyEquivalentModifierMask { get; set; }

        public virtual Selector Action { get; set; }

        public virtual NSObject Target { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public virtual bool Hidden { get; set; }

        public virtual nint Tag { get; set; }

        public virtual nint IndentationLevel { get; set; }

        public virtual NSCellStateValue State { get; set; }

        public virtual NSImage Image { get; set; }

        public virtual string ToolTip { get; set; }

        public virtual NSObject RepresentedObject { get; set; }

        public virtual NSMenu Menu { get; internal set; }

        public virtual bool HasSubmenu => submenu is not null;

        public virtual NSMenu Submenu {
            get => submenu;
            set => submenu = value;
        }

        public event EventHandler Activated;

        /// <summary>Picks the item the way a person would: its handler runs, then its action is sent.</summary>
        public bool Activate ()
        {
            if (!Enabled || Hidden || IsSeparatorItem)
                return false;
            var handled = false;
            if (Activated is not null) {
                Activated (this, EventArgs.Empty);
                handled = true;
            }
            if (Action is not null)
                handled |= NSApplication.SharedApplication.SendAction (Action, Target, this);
            return handled;
        }
    }

    [Register ("NSRunningApplication", true)]
    public class NSRunningApplication : NSObject
    {
        static readonly NSRunningApplication current = new NSRunningApplication (Environment.ProcessId, NSBundle.MainBundle.BundleIdentifier);

        NSRunningApplication (int processIdentifier, string bundleIdentifier)
        {
            ProcessIdentifier = processIdentifier;
            BundleIdentifier = bundleIdentifier;
        }

        public static NSRunningApplication CurrentApplication => current;

        /// <summary>Running processes of this bundle: here, this process and others started from the same executable.</summary>
        public static NSRunningApplication [] GetRunningApplications (string bundleIdentifier)
        {
            // Any other bundle identifier gives an empty array, where AppKit lists that bundle's
            // running applications. Where /proc cannot be read, IsSameProgram gives false, so only
            // this process comes back.
            if (bundleIdentifier != current.BundleIdentifier)
                return Array.Empty<NSRunningApplication> ();
            var result = new List<NSRunningApplication> { current };
            try {
                var me = Process.GetCurrentProcess ();
                var path = me.MainModule?.FileName;
                foreach (var process in Process.GetProcessesByName (me.ProcessName)) {
                    if (process.Id == me.Id)
                        continue;
                    string otherPath = null;
                    try {
                        otherPath = process.MainModule?.FileName;
                    } catch (Exception) {
                    }
                    if (otherPath == path && IsSameProgram (process))
                        result.Add (new NSRunningApplication (process.Id, bundleIdentifier));
                }
            } catch (Exception) {
            }
            return result.ToArray ();
        }

        static bool IsSameProgram (Process process)
        {
            try {
                var commandLine = System.IO.File.ReadAllText ($"/proc/{process.Id}/cmdline").Replace ('\0', ' ');
                var own = System.IO.File.ReadAllText ($"/proc/{Environment.ProcessId}/cmdline").Replace ('\0', ' ');
                // The entry assembly by its path (without extension, as the app host is named), so
                // that a test host of another checkout is not taken for this program.
                var assembly = System.IO.Path.ChangeExtension (System.Reflection.Assembly.GetEntryAssembly ()?.Location, null);
                return !string.IsNullOrEmpty (assembly) && commandLine.Contains (assembly) && own.Contains (assembly);
            } catch (Exception) {
                return false;
            }
        }

        public int ProcessIdentifier { get; }

        public string BundleIdentifier { get; }

        public bool Active { get; private set; } = true;

        public bool Activate (NSApplicationActivationOptions options)
        {
            Active = true;
            if (this == current)
                NSApplication.SharedApplication.Activate ();
            return true;
        }
    }

    [Register ("NSWorkspace", true)]
    public class NSWorkspace : NSObject
    {
        static readonly NSWorkspace shared = new NSWorkspace ();

        readonly List<NSUrl> openedUrls = new List<NSUrl> ();

        public static NSWorkspace SharedWorkspace => shared;

        /// <summary>The URLs handed to the workspace to open, in order (there is no browser or Finder here).</summary>
        public NSUrl [] OpenedUrls {
            get {
                lock (openedUrls)
                    return openedUrls.ToArray ();
            }
        }

        /// <summary>
        /// Nothing is opened: the URL is recorded and written to standard error, and any non-null
        /// URL gives true, where AppKit gives false when no application can open it.
        /// </summary>
        public virtual bool OpenUrl (NSUrl url)
        {
            if (url is null)
                return false;
            lock (openedUrls)
                openedUrls.Add (url);
            Console.Error.WriteLine ("open " + url.AbsoluteString);
            return true;
        }

        public virtual bool OpenUrl (NSUrl url, NSWorkspaceLaunchOptions options, NSDictionary configuration, out NSError error)
        {
            error = null;
            return OpenUrl (url);
        }

        public virtual bool OpenFile (string fullPath) => OpenUrl (NSUrl.FromFilename (fullPath));
    }

    [Register ("NSAnimationContext", true)]
    public class NSAnimationContext : NSObject
    {
        public virtual double Duration { get; set; } = 0.25;

        public virtual bool AllowsImplicitAnimation { get; set; }

        public static NSAnimationContext CurrentContext { get; } = new NSAnimationContext ();

        /// <summary>Runs the changes at once (nothing animates here), then the completion handler.</summary>
        public static void RunAnimation (Action<NSAnimationContext> changes, Action completionHandler)
        {
            changes?.Invoke (new NSAnimationContext ());
            completionHandler?.Invoke ();
        }

        public static void RunAnimation (Action<NSAnimationContext> changes) => RunAnimation (changes, null);

        /// <summary>
        /// Grouping does nothing here, where AppKit pushes and pops a context for each group.
        /// CurrentContext here stays one shared instance, and RunAnimation hands its changes a new
        /// one.
        /// </summary>
        public static void BeginGrouping ()
        {
        }

        public static void EndGrouping ()
        {
        }
    }
}
