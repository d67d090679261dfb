// Stands in for AppKit.NSResponder, NSView, NSGestureRecognizer, NSClickGestureRecognizer and
// NSTrackingArea of Apple's platform assembly: a view tree that keeps frames, subviews, tags,
// tool tips and flags; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
    [Register ("NSResponder", true)]
    public class NSResponder : NSObject
    {
        public NSResponder ()
        {
        }

        protected NSResponder (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSResponder (NativeHandle handle) : base (handle)
        {
        }

        public virtual NSResponder NextResponder { get; set; }

        public virtual bool AcceptsFirstResponder () => false;

        public virtual bool BecomeFirstResponder () => true;

        public virtual bool ResignFirstResponder () => true;

        public virtual void MouseDown (NSEvent theEvent)
        {
            NextResponder?.MouseDown (theEvent);
        }

        public virtual void MouseUp (NSEvent theEvent)
        {
            NextResponder?.MouseUp (theEvent);
        }

        public virtual void RightMouseDown (NSEvent theEvent)
        {
            NextResponder?.RightMouseDown (theEvent);
        }

        /// <summary>
        /// This stub drops mouse-moved, mouse-entered, mouse-exited and key-up events. AppKit's
        /// NSResponder passes each of these to the next responder, as the other handlers in this
        /// class do.
        /// </summary>
        public virtual void MouseMoved (NSEvent theEvent)
        {
        }

        public virtual void MouseEntered (NSEvent theEvent)
        {
        }

        public virtual void MouseExited (NSEvent theEvent)
        {
        }

        public virtual void KeyDown (NSEvent theEvent)
        {
            NextResponder?.KeyDown (theEvent);
        }

        public virtual void KeyUp (NSEvent theEvent)
        {
        }
    }

    [Register ("NSView", true)]
    public class NSView : NSResponder
    {
        readonly List<NSView> subviews = new List<NSView> ();
        readonly List<(CGRect Rect, NSObject Owner, IntPtr Data)> toolTips = new List<(CGRect, NSObject, IntPtr)> ();
        readonly List<NSTrackingArea> trackingAreas = new List<NSTrackingArea> ();
        readonly List<NSGestureRecognizer> gestureRecognizers = new List<NSGestureRecognizer> ();
        CGRect frame;
        NSView superview;
        NSWindow window;
        CALayer layer;

        public NSView ()
        {
        }

        public NSView (CGRect frameRect)
        {
            frame = frameRect;
        }

        /// <summary>
        /// The coder is ignored, so the view starts with an empty frame and no subviews. AppKit
        /// decodes these from the archive.
        /// </summary>
        public NSView (NSCoder coder)
        {
        }

        protected NSView (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSView (NativeHandle handle) : base (handle)
        {
        }

        /// <summary>A new size moves and sizes the subviews as their autoresizing masks ask.</summary>
        public virtual CGRect Frame {
            get => frame;
            // Autoresizing runs here directly, not through ResizeSubviewsWithOldSize, which stays
            // empty, so overriding that method changes nothing. A flexible size also takes the
            // whole change. For example, a widening of 100 with WidthSizable and MinXMargin adds
            // 100 to the width and leaves X alone. AppKit splits such a change among the flexible
            // parts.
            set {
                var (dw, dh) = (value.Width - frame.Width, value.Height - frame.Height);
                frame = value;
                if ((dw == 0 && dh == 0) || !AutoresizesSubviews)
                    return;
                foreach (var view in subviews.ToArray ()) {
                    var mask = view.AutoresizingMask;
                    var old = view.Frame;
                    view.Frame = new CGRect (
                        old.X + (mask.HasFlag (NSViewResizingMask.MinXMargin) && !mask.HasFlag (NSViewResizingMask.WidthSizable) ? dw : 0),
                        old.Y + (mask.HasFlag (NSViewResizingMask.MinYMargin) && !mask.HasFlag (NSViewResizingMask.HeightSizable) ? dh : 0),
                        old.Width + (mask.HasFlag (NSViewResizingMask.WidthSizable) ? dw : 0),
                        old.Height + (mask.HasFlag (NSViewResizingMask.HeightSizable) ? dh : 0));
                }
            }
        }

        public virtual CGRect Bounds {
            get => new CGRect (0, 0, Frame.Width, Frame.Height);
            // Setting bounds here resizes the frame, and bounds always start at 0,0. AppKit's
            // setBounds: changes the view's own coordinate system, its origin and scale, and
            // leaves the frame as it is.
            set => Frame = new CGRect (Frame.X, Frame.Y, value.Width, value.Height);
        }

        public virtual NSView [] Subviews {
            get => subviews.ToArray ();
            set {
                foreach (var view in subviews.ToArray ())
                    view.RemoveFromSuperview ();
                foreach (var view in value ?? Array.Empty<NSView> ())
                    AddSubview (view);
            }
        }

        public virtual NSView Superview => superview;

        public virtual NSWindow Window => window ?? superview?.Window;

        internal void SetWindow (NSWindow value) => window = value;

        public override NSResponder NextResponder {
            get => base.NextResponder ?? (NSResponder) superview ?? window;
            set => base.NextResponder = value;
        }

        public virtual void AddSubview (NSView aView)
        {
            if (aView is null)
                return;
            aView.RemoveFromSuperview ();
            subviews.Add (aView);
            aView.superview = this;
        }

        public virtual void AddSubview (NSView aView, NSWindowOrderingMode place, NSView otherView)
        {
            if (aView is null)
                return;
            aView.RemoveFromSuperview ();
            var index = otherView is null ? -1 : subviews.IndexOf (otherView);
            if (index < 0)
                index = place == NSWindowOrderingMode.Below ? 0 : subviews.Count;
            else if (place == NSWindowOrderingMode.Above)
                index++;
            subviews.Insert (index, aView);
            aView.superview = this;
        }

        public virtual void RemoveFromSuperview ()
        {
            superview?.subviews.Remove (this);
            superview = null;
        }

        public virtual void ReplaceSubviewWith (NSView oldView, NSView newView)
        {
            var index = subviews.IndexOf (oldView);
            if (index < 0) {
                AddSubview (newView);
                return;
            }
            oldView.superview = null;
            subviews [index] = newView;
            newView.superview = this;
        }

        public bool IsDescendantOf (NSView view)
        {
            for (var current = this; current is not null; current = current.superview) {
                if (current == view)
                    return true;
            }
            return false;
        }

        public virtual bool Hidden { get; set; }

        public virtual nfloat AlphaValue { get; set; } = 1;

        public virtual NSViewResizingMask AutoresizingMask { get; set; }

        public virtual bool AutoresizesSubviews { get; set; } = true;

        /// <summary>
        /// An untagged view has tag 0 here, not -1 as in AppKit. ViewWithTag(0) therefore returns
        /// the first untagged view it finds.
        /// </summary>
        public virtual nint Tag { get; set; }

        public virtual string ToolTip { get; set; }

        public virtual string Identifier { get; set; }

        public virtual bool WantsLayer { get; set; }

        public virtual CALayer Layer {
            // A layer is made on first read whatever WantsLayer holds. In AppKit, a view that does
            // not want a layer reports none.
            get => layer ??= new CALayer ();
            set => layer = value;
        }

        public virtual bool TranslatesAutoresizingMaskIntoConstraints { get; set; } = true;

        public virtual bool NeedsDisplay { get; set; }

        public virtual bool NeedsLayout { get; set; }

        public virtual bool InLiveResize { get; protected set; }

        public virtual NSFocusRingType FocusRingType { get; set; }

        public virtual NSView ViewWithTag (nint tag)
        {
            if (Tag == tag)
                return this;
            foreach (var view in subviews) {
                var found = view.ViewWithTag (tag);
                if (found is not null)
                    return found;
            }
            return null;
        }

        public virtual NSScrollView EnclosingScrollView {
            get {
                for (var view = superview; view is not null; view = view.superview) {
                    if (view is NSScrollView scrollView)
                        return scrollView;
                }
                return null;
            }
        }

        /// <summary>
        /// This returns the whole bounds. AppKit clips the visible rect by the enclosing views and
        /// the window.
        /// </summary>
        public virtual CGRect VisibleRect () => Bounds;

        public virtual void SetNeedsDisplayInRect (CGRect invalidRect)
        {
            NeedsDisplay = true;
        }

        public virtual void Display ()
        {
            // Display only clears the flag and never calls DrawRect. AppKit draws the view here.
            NeedsDisplay = false;
        }

        public virtual void DrawRect (CGRect dirtyRect)
        {
        }

        public virtual void ViewWillStartLiveResize ()
        {
            InLiveResize = true;
        }

        public virtual void ViewDidEndLiveResize ()
        {
            InLiveResize = false;
        }

        public virtual void ResizeSubviewsWithOldSize (CGSize oldSize)
        {
        }

        public virtual void Layout ()
        {
        }

        /// <summary>Window coordinates of this view's origin (views are not flipped).</summary>
        CGPoint OriginInWindow ()
        {
            nfloat x = 0, y = 0;
            for (var view = this; view is not null; view = view.superview) {
                x += view.Frame.X;
                y += view.Frame.Y;
            }
            return new CGPoint (x, y);
        }

        public virtual CGPoint ConvertPointToView (CGPoint aPoint, NSView aView)
        {
            var origin = OriginInWindow ();
            var inWindow = new CGPoint (aPoint.X + origin.X - Frame.X, aPoint.Y + origin.Y - Frame.Y);
            if (aView is null)
                return inWindow;
            var target = aView.OriginInWindow ();
            return new CGPoint (inWindow.X - (target.X - aView.Frame.X), inWindow.Y - (target.Y - aView.Frame.Y));
        }

        public virtual CGPoint ConvertPointFromView (CGPoint aPoint, NSView aView)
        {
            if (aView is null) {
                var origin = OriginInWindow ();
                return new CGPoint (aPoint.X - (origin.X - Frame.X), aPoint.Y - (origin.Y - Frame.Y));
            }
            return aView.ConvertPointToView (aPoint, this);
        }

        public virtual CGRect ConvertRectToView (CGRect aRect, NSView aView) => new CGRect (ConvertPointToView (aRect.Location, aView), aRect.Size);

        public virtual CGRect ConvertRectFromView (CGRect aRect, NSView aView) => new CGRect (ConvertPointFromView (aRect.Location, aView), aRect.Size);

        // ---- tool tips, tracking areas, gestures --------------------------------------------

        public virtual nint AddToolTip (CGRect rect, NSObject owner, IntPtr userData)
        {
            toolTips.Add ((rect, owner, userData));
            return toolTips.Count;
        }

        /// <summary>The tool-tip rectangles, for the console (each a region a person can point at).</summary>
        internal IReadOnlyList<(CGRect Rect, NSObject Owner, IntPtr Data)> ToolTipRects => toolTips;

        public virtual void RemoveAllToolTips ()
        {
            toolTips.Clear ();
        }

        /// <summary>The tool tip text at a point: from a tool-tip rectangle's owner, else the ToolTip property.</summary>
        public string ToolTipAt (CGPoint point)
        {
            for (int i = toolTips.Count - 1; i >= 0; i--) {
                var (rect, owner, data) = toolTips [i];
                if (!rect.Contains (point))
                    continue;
                if (owner is INSToolTipOwner toolTipOwner)
                    return toolTipOwner.GetStringForToolTip (this, i + 1, point, data);
                return owner?.ToString ();
            }
            return ToolTip;
        }

        public virtual void AddTrackingArea (NSTrackingArea trackingArea) => trackingAreas.Add (trackingArea);

        public virtual void RemoveTrackingArea (NSTrackingArea trackingArea) => trackingAreas.Remove (trackingArea);

        public virtual NSTrackingArea [] TrackingAreas () => trackingAreas.ToArray ();

        public virtual void AddGestureRecognizer (NSGestureRecognizer gestureRecognizer)
        {
            gestureRecognizers.Add (gestureRecognizer);
            gestureRecognizer.View = this;
        }

        public virtual NSGestureRecognizer [] GestureRecognizers => gestureRecognizers.ToArray ();

        // ---- caching display ----------------------------------------------------------------

        public virtual NSBitmapImageRep BitmapImageRepForCachingDisplayInRect (CGRect rect) => new NSBitmapImageRep (rect.Size);

        public virtual void CacheDisplay (CGRect rect, NSBitmapImageRep bitmapImageRep)
        {
            // DrawRect runs without a graphics context aimed at the bitmap, so the bitmap rep is
            // left as made. AppKit renders the view into it.
            DrawRect (rect);
        }

        // ---- layout anchors -----------------------------------------------------------------

        NSLayoutXAxisAnchor centerXAnchor, leadingAnchor, trailingAnchor, leftAnchor, rightAnchor;
        NSLayoutYAxisAnchor centerYAnchor, topAnchor, bottomAnchor;
        NSLayoutDimension widthAnchor, heightAnchor;

        public NSLayoutXAxisAnchor CenterXAnchor => centerXAnchor ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.CenterX);

        public NSLayoutYAxisAnchor CenterYAnchor => centerYAnchor ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.CenterY);

        public NSLayoutXAxisAnchor LeadingAnchor => leadingAnchor ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Leading);

        public NSLayoutXAxisAnchor TrailingAnchor => trailingAnchor ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Trailing);

        public NSLayoutXAxisAnchor LeftAnchor => leftAnchor ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Left);

        public NSLayoutXAxisAnchor RightAnchor => rightAnchor ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Right);

        public NSLayoutYAxisAnchor TopAnchor => topAnchor ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.Top);

        public NSLayoutYAxisAnchor BottomAnchor => bottomAnchor ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.Bottom);

        public NSLayoutDimension WidthAnchor => widthAnchor ??= new NSLayoutDimension (this, NSLayoutAttribute.Width);

        public NSLayoutDimension HeightAnchor => heightAnchor ??= new NSLayoutDimension (this, NSLayoutAttribute.Height);

        // ---- accessibility and animation ----------------------------------------------------

        public virtual string AccessibilityLabel { get; set; }

        public virtual string AccessibilityIdentifier { get; set; }

        public virtual NSObject [] AccessibilityChildren { get; set; } = Array.Empty<NSObject> ();

        /// <summary>The animation proxy: here animations finish at once, so the proxy is the view itself.</summary>
        public virtual NSView Animator => this;
    }

    [Register ("NSGestureRecognizer", true)]
    public class NSGestureRecognizer : NSObject
    {
        public NSGestureRecognizer ()
        {
        }

        public NSGestureRecognizer (NSObject target, Selector action)
        {
            Target = target;
            Action = action;
        }

        public NSGestureRecognizer (Action action)
        {
            Handler = action;
        }

        public NSObject Target { get; set; }

        public Selector Action { get; set; }

        internal Action Handler { get; set; }

        public virtual NSView View { get; internal set; }

        public virtual bool Enabled { get; set; } = true;

        /// <summary>What AppKit does when the gesture is recognized: the handler runs, or the action goes to the target.</summary>
        public void Recognize ()
        {
            if (!Enabled)
                return;
            Handler?.Invoke ();
            if (Target is not null && Action is not null)
                Runtime.SendVoid (Target.Handle, Action.Handle, Handle);
        }
    }

    [Register ("NSClickGestureRecognizer", true)]
    public class NSClickGestureRecognizer : NSGestureRecognizer
    {
        public NSClickGestureRecognizer ()
        {
        }

        public NSClickGestureRecognizer (NSObject target, Selector action) : base (target, action)
        {
        }

        public NSClickGestureRecognizer (Action action) : base (action)
        {
        }

        public NSClickGestureRecognizer (Action<NSClickGestureRecognizer> action)
        {
            Handler = () => action (this);
        }

        public virtual nint NumberOfClicksRequired { get; set; } = 1;

        public virtual nuint ButtonMask { get; set; } = 1;
    }

    [Register ("NSTrackingArea", true)]
    public class NSTrackingArea : NSObject
    {
        public NSTrackingArea (CGRect rect, NSTrackingAreaOptions options, NSObject owner, NSDictionary userInfo)
        {
            Rect = rect;
            Options = options;
            Owner = owner;
            UserInfo = userInfo;
        }

        public CGRect Rect { get; }

        public NSTrackingAreaOptions Options { get; }

        public NSObject Owner { get; }

        public NSDictionary UserInfo { get; }
    }

    public interface INSToolTipOwner : INativeObject
    {
        string GetStringForToolTip (NSView view, nint tag, CGPoint point, IntPtr data);
    }
}
