// Stands in for WebKit.WKWebView of Apple's platform assembly: a view that keeps the URL it was
// asked to load; no page is fetched or shown.
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace WebKit
{
    [Register ("WKWebView", true)]
    public class WKWebView : AppKit.NSView
    {
        public WKWebView ()
        {
        }

        public WKWebView (CGRect frame) : base (frame)
        {
        }

        protected internal WKWebView (NativeHandle handle) : base (handle)
        {
        }

        public virtual NSUrl Url { get; protected set; }

        public virtual NSObject LoadRequest (NSUrlRequest request)
        {
            Url = request?.Url;
            return null;
        }
    }
}
