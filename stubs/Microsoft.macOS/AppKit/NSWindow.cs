// Stands in for AppKit.NSWindow, NSWindowController, NSViewController, NSScreen and NSEvent of
// Apple's platform assembly: windows that keep their frame, title, content and first responder;
// view controllers with the lifecycle callbacks the app overrides.
using System;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
    [Register ("NSWindow", true)]
    public class NSWindow : NSResponder
    {
        public virtual string AccessibilityLabel { get; set; }

        public virtual NSObject [] AccessibilityChildren { get; set; } = Array.Empty<NSObject> ();

        NSView contentView;
        NSViewController contentViewController;
        NSResponder firstResponder;
        CGRect frame;

        public NSWindow ()
        {
            ContentView = new NSView ();
        }

        public NSWindow (CGRect contentRect, NSWindowStyle aStyle, NSBackingStore bufferingType, bool deferCreation)
        {
            // The content rect becomes the whole window frame, and later the content view is sized
            // to that frame. In AppKit the frame also takes in the title bar, so it is larger than
            // the content rect for a titled window.
            frame = contentRect;
            StyleMask = aStyle;
            ContentView = new NSView (new CGRect (0, 0, contentRect.Width, contentRect.Height));
        }

        public NSWindow (NSCoder coder)
        {
            ContentView = new NSView ();
        }

        protected NSWindow (NSObjectFlag t) : base (t)
        {
            ContentView = new NSView ();
        }

        protected internal NSWindow (NativeHandle handle) : base (handle)
        {
            ContentView = new NSView ();
        }

        public virtual NSView ContentView {
            get => contentView;
            set {
                contentView?.SetWindow (null);
                contentView = value;
                if (value is not null) {
                    value.SetWindow (this);
                    value.Frame = new CGRect (0, 0, frame.Width, frame.Height);
                }
            }
        }

        public virtual NSViewController ContentViewController {
            get => contentViewController;
            set {
                contentViewController = value;
                if (value is not null)
                    ContentView = value.View;
            }
        }

        public virtual CGRect Frame => frame;

        public virtual void SetFrame (CGRect frameRect, bool display)
        {
            frame = frameRect;
            if (contentView is not null)
                contentView.Frame = new CGRect (0, 0, frameRect.Width, frameRect.Height);
        }

        public virtual void SetFrame (CGRect frameRect, bool display, bool animate) => SetFrame (frameRect, display);

        public virtual void SetContentSize (CGSize size) => SetFrame (new CGRect (frame.Location, size), true);

        public virtual void Center ()
        {
            var screen = NSScreen.MainScreen.Frame;
            // The window is placed at the exact middle of a fixed 1920 by 1080 screen. AppKit's
            // center puts it somewhat above the middle.
            frame = new CGRect ((screen.Width - frame.Width) / 2, (screen.Height - frame.Height) / 2, frame.Width, frame.Height);
        }

        public virtual string Title { get; set; } = string.Empty;

        public virtual NSColor BackgroundColor { get; set; }

        public virtual NSWindowLevel Level { get; set; }

        public virtual NSWindowStyle StyleMask { get; set; }

        public virtual CGSize MinSize { get; set; }

        public virtual CGSize MaxSize { get; set; }

        public virtual bool IsVisible { get; protected set; }

        public virtual bool IsKeyWindow => NSApplication.SharedApplication.KeyWindow == this;

        public virtual bool IsMainWindow => NSApplication.SharedApplication.MainWindow == this;

        public virtual bool ReleasedWhenClosed { get; set; }

        public virtual NSObject WeakDelegate { get; set; }

        public virtual nint WindowNumber => (nint) (long) Handle.Handle;

        public virtual NSResponder FirstResponder => firstResponder ?? this;

        public virtual bool MakeFirstResponder (NSResponder aResponder)
        {
            if (firstResponder == aResponder)
                return true;
            if (firstResponder is not null && !firstResponder.ResignFirstResponder ())
                return false;
            if (aResponder is not null && !aResponder.BecomeFirstResponder ())
                return false;
            firstResponder = aResponder;
            return true;
        }

        public virtual void OrderFront (NSObject sender)
        {
            IsVisible = true;
            NSApplication.SharedApplication.AddWindow (this);
        }

        public virtual void OrderOut (NSObject sender)
        {
            IsVisible = false;
        }

        public virtual void MakeKeyAndOrderFront (NSObject sender)
        {
            OrderFront (sender);
            NSApplication.SharedApplication.MakeKey (this);
        }

        public virtual void MakeKeyWindow () => NSApplication.SharedApplication.MakeKey (this);

        /// <summary>Closes the window: it leaves the screen and the application's window list.</summary>
        public virtual void Close ()
        {
            IsVisible = false;
            NSApplication.SharedApplication.RemoveWindow (this);
            NSNotificationCenter.DefaultCenter.PostNotificationName (new NSString ("NSWindowWillCloseNotification"), this);
        }

        /// <summary>What the close button does: asks the delegate (windowShouldClose:), then closes.</summary>
        public virtual void PerformClose (NSObject sender)
        {
            // The style mask is not checked. AppKit's performClose: beeps and leaves the window
            // open when it has no close button.
            var windowDelegate = WeakDelegate;
            if (windowDelegate is not null && Runtime.RespondsToSelector (windowDelegate, "windowShouldClose:")
                && !Runtime.Send<bool> (windowDelegate.Handle, Selector.GetHandle ("windowShouldClose:"), Handle))
                return;
            Close ();
        }

        public virtual NSScreen Screen => NSScreen.MainScreen;
    }

    [Register ("NSPanel", true)]
    public class NSPanel : NSWindow
    {
        public NSPanel ()
        {
        }

        protected NSPanel (NSObjectFlag t) : base (t)
        {
        }
    }

    [Register ("NSWindowController", true)]
    public class NSWindowController : NSResponder
    {
        public NSWindowController ()
        {
        }

        public NSWindowController (NSWindow window)
        {
            Window = window;
        }

        protected internal NSWindowController (NativeHandle handle) : base (handle)
        {
        }

        public virtual NSWindow Window { get; set; }

        public virtual NSViewController ContentViewController {
            get => Window?.ContentViewController;
            set {
                if (Window is not null)
                    Window.ContentViewController = value;
            }
        }

        public virtual void ShowWindow (NSObject sender) => Window?.MakeKeyAndOrderFront (sender);

        public virtual void Close () => Window?.Close ();
    }

    [Register ("NSViewController", true)]
    public partial class NSViewController : NSResponder
    {
        NSView view;
        bool loaded;

        public NSViewController ()
        {
        }

        public NSViewController (string nibNameOrNull, NSBundle nibBundleOrNull)
        {
            requestedNibName = nibNameOrNull;
        }

        public NSViewController (NSCoder coder)
        {
        }

        protected NSViewController (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSViewController (NativeHandle handle) : base (handle)
        {
        }

        public virtual string NibName => requestedNibName;

        /// <summary>
        /// The bundle given to the constructor is ignored, and this always answers the main bundle.
        /// AppKit returns the bundle that was passed.
        /// </summary>
        public virtual NSBundle NibBundle => NSBundle.MainBundle;

        public virtual string Title { get; set; }

        public virtual NSObject RepresentedObject { get; set; }

        public virtual bool IsViewLoaded => view is not null;

        /// <summary>The view, loaded on first use: LoadView then ViewDidLoad.</summary>
        public virtual NSView View {
            get {
                if (view is null && !loaded) {
                    loaded = true;
                    LoadView ();
                    view ??= new NSView ();
                    ViewDidLoad ();
                }
                return view;
            }
            set {
                view = value;
                loaded = true;
            }
        }

        public virtual void LoadView ()
        {
            LoadNib ();
            view ??= new NSView ();
        }

        public virtual void ViewDidLoad ()
        {
        }

        public virtual void ViewWillAppear ()
        {
        }

        public virtual void ViewDidAppear ()
        {
        }

        public virtual void ViewWillDisappear ()
        {
        }

        public virtual void ViewDidDisappear ()
        {
        }

        public virtual void ViewWillLayout ()
        {
        }

        public virtual void ViewDidLayout ()
        {
        }

        public virtual NSViewController PresentingViewController { get; internal set; }

        public virtual NSViewController [] PresentedViewControllers { get; internal set; } = Array.Empty<NSViewController> ();

        public virtual void DismissViewController (NSViewController viewController)
        {
            viewController?.ViewWillDisappear ();
            viewController?.View?.Window?.Close ();
            viewController?.ViewDidDisappear ();
        }
    }

    [Register ("NSScreen", true)]
    public class NSScreen : NSObject
    {
        /// <summary>
        /// One screen is always reported, at a fixed size and a backing scale of 1. AppKit reports
        /// the displays that are actually attached.
        /// </summary>
        static readonly NSScreen main = new NSScreen (new CGRect (0, 0, 1920, 1080));

        NSScreen (CGRect frame)
        {
            Frame = frame;
            VisibleFrame = frame;
        }

        public static NSScreen MainScreen => main;

        public static NSScreen [] Screens => new [] { main };

        public virtual CGRect Frame { get; }

        public virtual CGRect VisibleFrame { get; }

        public virtual nfloat BackingScaleFactor => 1;
    }

    [Register ("NSEvent", true)]
    public class NSEvent : NSObject
    {
        public NSEvent ()
        {
        }

        public NSEvent (NSEventType type, CGPoint locationInWindow, NSWindow window, NSEventModifierMask modifierFlags = 0, nint clickCount = 1, string characters = null)
        {
            Type = type;
            LocationInWindow = locationInWindow;
            Window = window;
            ModifierFlags = modifierFlags;
            ClickCount = clickCount;
            Characters = characters;
        }

        public virtual NSEventType Type { get; }

        public virtual CGPoint LocationInWindow { get; }

        public virtual NSWindow Window { get; }

        public virtual NSEventModifierMask ModifierFlags { get; }

        public virtual nint ClickCount { get; } = 1;

        public virtual string Characters { get; }

        /// <summary>
        /// This returns Characters unchanged. AppKit removes the effect of most modifier keys here.
        /// </summary>
        public virtual string CharactersIgnoringModifiers => Characters;

        public virtual ushort KeyCode { get; set; }

        /// <summary>
        /// These are fixed values: no modifier keys held and the pointer at the origin. AppKit
        /// reads the current keyboard and mouse state.
        /// </summary>
        public static NSEventModifierMask CurrentModifierFlags => 0;

        public static CGPoint CurrentMouseLocation => CGPoint.Empty;
    }
}
