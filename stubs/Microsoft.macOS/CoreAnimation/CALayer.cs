// Stands in for CoreAnimation.CALayer of Apple's platform assembly: a layer that keeps its colours,
// border and corner radius; nothing is composited.
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace CoreAnimation
{
    [Register ("CALayer", true)]
    public class CALayer : NSObject
    {
        public virtual CGColor BackgroundColor { get; set; }

        public virtual CGColor BorderColor { get; set; }

        public virtual nfloat BorderWidth { get; set; }

        public virtual nfloat CornerRadius { get; set; }

        public virtual bool MasksToBounds { get; set; }

        public virtual float Opacity { get; set; } = 1;

        public virtual CGRect Frame { get; set; }

        public virtual bool Hidden { get; set; }
    }
}
