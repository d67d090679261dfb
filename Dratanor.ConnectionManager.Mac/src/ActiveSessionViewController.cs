/*
 * Lays out session screenshots in a scrolling grid of fixed-size cells, each with a name line
 * above its image, and reports taps and the visible index range through events. Setting Frame
 * recomputes column count, gap and content height, rebuilds tooltips when BoxView.Update is set,
 * then raises Scrolled. GetRange maps a rectangle to item indices for drawing and scrolling, and
 * DrawRect and MouseDown use the same cell geometry. The screenshots, names and tooltips lists are
 * filled from outside, and layout uses screenshots.Count as the item count.
 */
using System;
using System.Collections.Generic;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.Platforms.Mac.Views;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    internal class ActiveSessionsView : NSView, IScrollingView
    {
        public event ScrollEventHandler Scrolled;

        public delegate void ScrollEventHandler(int start, int finish);

        public event TappedEventHandler Tapped;

        public delegate void TappedEventHandler(int index);

        /// <summary>
        /// Item and margin sizes are halved when AppSettings.ScreenShots is set.
        /// </summary>
        protected int ItemWidth = AppSettings.ScreenShots ? 200 : 400;
        protected int ItemHeight = AppSettings.ScreenShots ? 150 : 300;
        protected int MinWidth = AppSettings.ScreenShots ? 100 : 200;
        protected int MinHeight = AppSettings.ScreenShots ? 50 : 100;

        /// <summary>
        /// line holds the number of columns and shift the horizontal gap between and around them,
        /// both set by the Frame setter.
        /// </summary>
        protected int line;
        protected int shift;

        public int cellWidth;
        public int cellHeight;

        public int count = 0;

        public List<NSImage> screenshots = new List<NSImage>();
        public List<NSAttributedString> names = null;
        public List<NSString> tooltips = null;
        public NSView HeaderView;
        public BoxView BoxView;
        private static NSImage malevich = IUtils.ImageNamed("Malevich128x128");

        public ActiveSessionsView(BoxView boxView, CGRect frame, NSView headerView, TappedEventHandler itemSelected, ScrollEventHandler viewIsScrolled)
        {
            BoxView = boxView;
            Tapped += itemSelected;
            HeaderView = headerView;
            Scrolled += viewIsScrolled;
            AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.WidthSizable | NSViewResizingMask.MinXMargin | NSViewResizingMask.MaxXMargin | NSViewResizingMask.MinYMargin | NSViewResizingMask.MaxYMargin;
            // The scroll view is configured before this view is installed, so Frame can take its
            // bounds.
            boxView.SetScroll(frame, "LightScrollColor", false);
            boxView.SetViews(this, this, true);
            Frame = boxView.ScrollView.Bounds;
        }

        /// <summary>
        /// Reuses image when given, replacing all its representations with the first representation
        /// of the data's image, or of the static fallback when there is no image or it has no
        /// representations.
        /// </summary>
        public static NSImage UpdateImage(object data, NSImage image)
        {
            var source = (data as ImagesData)?.Image;
            var target = (source?.Representations()?.Length ?? 0) > 0 ? source : malevich;

            if (image == null)
            {
                image = new NSImage(target.Size);
            }
            else
            {
                while (image.Representations().Length > 0)
                {
                    image.RemoveRepresentation(image.Representations()[0]);
                }
            }

            image.AddRepresentation(target.Representations()[0]);
            return image;
        }

        public override CGRect Frame
        {
            get => base.Frame;
            set
            {
                int width = (int)value.Width;

                cellWidth = ItemWidth + MinWidth;
                cellHeight = ItemHeight + MinHeight;

                // Columns use a minimum cell of item plus margin: width 1300 gives 1300 / 600 = 2
                // columns. With zero columns the frame is set without layout.
                line = width / cellWidth;
                if (line == 0)
                {
                    base.Frame = value;
                    return;
                }
                count = screenshots.Count;
                // Spare width is split evenly into line + 1 gaps: (1300 - 800) / 3 = 166, so each
                // cell is 566 wide.
                shift = (width - ItemWidth * line) / (line + 1);

                cellWidth = ItemWidth + shift;

                // During live resize only the frame changes, and ViewDidEndLiveResize redoes the
                // full layout.
                if (InLiveResize)
                {
                    base.Frame = value;
                    return;
                }

                // Rows are rounded up, and the height never drops below the scroll view's, so few
                // items stay at the top.
                int items = count / line + (count % line != 0 ? 1 : 0);
                base.Frame = new CGRect(0, 0, value.Width, Math.Max(cellHeight * items + MinHeight, EnclosingScrollView?.Frame.Height ?? value.Height));

                if (BoxView.Update)
                {
                    RemoveAllToolTips();
                    for (int i = 0; i < count && i < tooltips?.Count; i++)
                    {
                        base.AddToolTip(new CGRect(shift + cellWidth * (i % line), Frame.Height - MinHeight - cellHeight * (i / line) + 4, ItemWidth, 12), tooltips[i], IntPtr.Zero);
                    }
                }
                Scrolling();
            }
        }

        public override void ViewDidEndLiveResize()
        {
            base.ViewDidEndLiveResize();
            // Re-assigning Frame runs the layout skipped during live resize.
            Frame = Frame;
        }

        /// <summary>
        /// Returns the first and last index of items whose rows meet rect, counting rows down from
        /// the view's top; (0, -1) means none. With height 1700 and cell height 400, a rect
        /// reaching the top covers row 0, indices from 0.
        /// </summary>
        public (int start, int finish) GetRange(CGRect rect)
        {
            if (line <= 0 || count <= 0)
            {
                return (0, -1);
            }
            int begin = Math.Max((int)(Frame.Height - rect.Bottom) / cellHeight * line, 0);
            int end = Math.Min(((int)(Frame.Height - rect.Top) / cellHeight + 1) * line, count) - 1;
            end = Math.Min(end, count - 1);
            return (begin, end);
        }

        public void SetNeedsDisplayInRange(int start, int finish)
        {
            if (line <= 0)
            {
                return;
            }
            // Invalidates one rectangle spanning every column of the rows from start's row to
            // finish's row.
            SetNeedsDisplayInRect(new CGRect(shift, (Frame.Height - cellHeight * (finish / line + 1)), (cellWidth * (line - 1) + ItemWidth), (cellHeight * ((finish / line) - (start / line)) + ItemHeight)));
        }

        public override void DrawRect(CGRect dirtyRect)
        {
            base.DrawRect(dirtyRect);
            (int first, int last) = GetRange(dirtyRect);
            int screens = screenshots.Count;
            // This local count is the number of names and hides the field; items draw only where a
            // name and a screenshot both exist.
            int count = names?.Count ?? 0;
            for (int i = first; i <= last && i < screens && i < count; i++)
            {
                // The name is drawn in the margin above the image, at the same spot as its
                // tooltip.
                names[i].DrawInRect(new CGRect(shift + cellWidth * (i % line), Frame.Height - MinHeight - cellHeight * (i / line) + 4, ItemWidth, 12));
                screenshots[i].Draw(new CGRect(shift + cellWidth * (i % line), Frame.Height - cellHeight * (i / line + 1), ItemWidth, ItemHeight), new CGRect(0, 0, screenshots[i].Size.Width, screenshots[i].Size.Height), NSCompositingOperation.Copy, 1);
            }
        }

        public override void MouseDown(NSEvent theEvent)
        {
            base.MouseDown(theEvent);

            var loc = ConvertPointFromView(theEvent.LocationInWindow, null);
            int x = (int)loc.X - shift;
            // y is measured down from the top, past the first margin, so y % cellHeight <=
            // ItemHeight means the point lies on an image.
            int y = (int)(Frame.Height - loc.Y - MinHeight);

            if (x >= 0 && x % cellWidth <= ItemWidth &&
                y >= 0 && y % cellHeight <= ItemHeight)
            {
                x /= cellWidth;
                y /= cellHeight;

                // Clicks in the gap right of the last column or past the last item are ignored.
                if (x < line && x + y * line < count)
                {
                    Tapped.Invoke(x + y * line);
                }
            }
        }

        public void Scrolling()
        {
            (int first, int last) = GetRange(VisibleRect());
            Scrolled.Invoke(first, last);
        }
    }

    [MvxWindowPresentation(windowControllerName: "DetailViewController")]
    [MvxViewFor(typeof(ActiveSessionViewModel))]
    [Register(nameof(ActiveSessionViewController))]
    public class ActiveSessionViewController : ViewController<ActiveSessionViewModel>
    {
    }
}
