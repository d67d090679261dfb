/*
 * Hosts a content view inside an optional custom scroll view and defers relayout while the view is
 * being live-resized. SetScroll builds the scroll view, and SetViews then sets the first
 * responder, the document view and the optional scroll observers. Frame changes go through
 * SetFrame, which records the frame and relays out only while Update is true. Live-resize
 * callbacks clear Update at the start and restore it at the end, so a single catch-up layout runs
 * once resizing stops.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.Core.Managers.Config;
using ObjCRuntime;
using MvvmCross;

namespace Dratanor.ConnectionManager.Mac
{
    class BoxView : NSView
    {
        /// <summary>
        /// Last frame recorded while Update was true; UpdateFrame compares against it to see
        /// whether a deferred layout is still owed.
        /// </summary>
        CGRect frame;
        public IScrollView ScrollView;
        NSView FirstResponder;
        public bool Update = true;

        public BoxView() : base(new CGRect(0, 0, 500, 500))
        {
        }

        public override CGRect Frame
        {
            get { return base.Frame; }
            set
            {
                // Skips setting an unchanged frame, so an equal assignment triggers no layout
                // work.
                if (Frame != value)
                {
                    SetFrame(value);
                }
            }
        }

        public void SetScroll(CGRect frame, string scrollColor, bool hasHoriz)
        {
            ScrollView = IScrollView.ScrollViewWith(frame, Utils.Objc("BackgroundColor"));
            ScrollView.HorizontalScrollElasticity = ScrollView.VerticalScrollElasticity = NSScrollElasticity.None;
            // Assigns HasHorizontalScroller and tests the assigned value in one step, so a
            // horizontal scroller is created only when hasHoriz is true.
            if (ScrollView.HasHorizontalScroller = hasHoriz)
            {
                ScrollView.HorizontalScroller = IScroller.ScrollerWith(Utils.Objc(scrollColor), true, true);
            }
            ScrollView.VerticalScroller = IScroller.ScrollerWith(Utils.Objc(scrollColor), false, true);
            ScrollView.HasVerticalScroller = ScrollView.AutohidesScrollers = true;
            ScrollView.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
            ScrollView.DrawsBackground = false;
            AddSubview(ScrollView);
        }

        public virtual void SetViews(NSView firstResponder, NSView documentView = null, bool delegates = false)
        {
            FirstResponder = firstResponder;
            // The first responder is stored even without a scroll view, so focus forwarding works
            // when SetScroll was never called.
            if (ScrollView == null)
            {
                return;
            }
            if (documentView != null)
            {
                ScrollView.DocumentView = documentView;
            }
            if (delegates)
            {
                // Observers are scoped to this ScrollView's notifications only.
                NSNotificationCenter.DefaultCenter.AddObserver(NSScrollView.DidLiveScrollNotification, ScrollViewDidLiveScroll, ScrollView);
                NSNotificationCenter.DefaultCenter.AddObserver(NSScrollView.DidEndLiveScrollNotification, ScrollViewDidEndLiveScroll, ScrollView);
            }
        }

        [Export("scrollViewDidEndLiveScroll:")]
        public void ScrollViewDidEndLiveScroll(NSNotification a)
        {
            (ScrollView.DocumentView as IScrollingView).Scrolling();
        }

        public void ScrollViewDidLiveScroll(NSNotification a)
        {
            // Debounces scrolling: each live-scroll event cancels the pending
            // Utils.DidEndLiveScroll request and schedules a new one 0.3 seconds later, so only a
            // pause in scrolling lets it fire.
            NSObject.CancelPreviousPerformRequest(this, Utils.DidEndLiveScroll, null);
            PerformSelector(Utils.DidEndLiveScroll, null, 0.3);
        }

        protected void SimpleSetFrame(CGRect value)
        {
            base.Frame = value;
        }

        protected virtual void SetFrame(CGRect value)
        {
            SimpleSetFrame(value);
            // While Update is false during a live resize, the base frame still changes, but the
            // recorded frame and layout are left stale.
            if (Update)
            {
                frame = value;
            }
            if (Update)
            {
                UpdateLayout();
            }
        }

        public virtual void UpdateFrame(bool finished)
        {
            // Assigns Update first. With finished false, this only suspends layout. With finished
            // true, it relays out only if the frame moved since the last recorded one.
            if ((Update = finished) && Frame != frame)
            {
                SetFrame(Frame);
            }
        }

        public override void ViewWillStartLiveResize()
        {
            base.ViewWillStartLiveResize();
            UpdateFrame(false);
        }

        public override void ViewDidEndLiveResize()
        {
            base.ViewDidEndLiveResize();
            UpdateFrame(true);
        }

        public override bool BecomeFirstResponder()
        {
            return Window.MakeFirstResponder(FirstResponder);
        }

        public override bool ResignFirstResponder()
        {
            // With no first responder set, resigning always succeeds.
            return FirstResponder == null || FirstResponder.ResignFirstResponder();
        }

        protected virtual void UpdateLayout()
        {
            // Reassigns the frame to itself so that the responder's own frame-setting logic runs
            // again.
            FirstResponder.Frame = FirstResponder.Frame;
        }
    }
}
