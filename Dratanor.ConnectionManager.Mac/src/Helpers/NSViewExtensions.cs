/*
 * Two NSView helpers: one overlays a centered, wrapping, read-only label laid out with Auto Layout
 * and returns it, and one renders the view's current contents into an NSImage.
 */
using AppKit;
using CoreGraphics;

namespace Dratanor.ConnectionManager.Mac.Helpers;

public static class NSViewExtensions
{
    public static NSTextField ShowInfoMessage(this NSView view, string text)
    {
        var label = new NSTextField()
        {
            Editable = false,
            Bordered = false,
            Alignment = NSTextAlignment.Center,
            StringValue = text,
            LineBreakMode = NSLineBreakMode.ByWordWrapping,
            MaximumNumberOfLines = 0,
            Font = Native.IUtils.FontWithType(Native.FontType.Normal, 14),
            TextColor = Native.IUtils.ColorNamed(Utils.Objc("AppTextColor")),
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        // The label must be in the view's hierarchy before constraints to the view's anchors are
        // activated.
        view.AddSubview(label);

        // Width is the view's width minus 40 points, so 20 on each side when centered; a 400-point
        // view gives a 360-point label. Height grows with the wrapped text up to the view's height
        // minus 40.
        NSLayoutConstraint.ActivateConstraints(new []
        {
            label.CenterXAnchor.ConstraintEqualTo(view.CenterXAnchor),
            label.CenterYAnchor.ConstraintEqualTo(view.CenterYAnchor),
            label.WidthAnchor.ConstraintEqualTo(view.WidthAnchor, 1f, -40f),
            label.HeightAnchor.ConstraintLessThanOrEqualTo(view.HeightAnchor, 1f, -40f)
        });

        return label;
    }

    public static NSImage CaptureViewAsImage(this NSView view)
    {
        NSImage nsImage = null;
        // InvokeOnMainThread waits for the block, so nsImage is set before the return below.
        view.InvokeOnMainThread(() =>
        {
            var rect = view.Bounds;

            // The bitmap rep is sized to the full bounds; CacheDisplay then draws the view into
            // it.
            var imageRep = view.BitmapImageRepForCachingDisplayInRect(rect);
            view.CacheDisplay(rect, imageRep);

            nsImage = new NSImage(rect.Size);
            nsImage.AddRepresentation(imageRep);
        });

        return nsImage;
    }
}
