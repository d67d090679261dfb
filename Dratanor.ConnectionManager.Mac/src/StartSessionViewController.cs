/*
 * Shows the start-session view model in the detail window as a plain box view whose fill color
 * comes from a color key.
 */
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [MvxWindowPresentation(windowControllerName: "DetailViewController")]
    [MvxViewFor(typeof(StartSessionViewModel))]
    [Register(nameof(StartSessionViewController))]
    public class StartSessionViewController : ViewController<StartSessionViewModel, StartSessionRequest>
    {
        public override int ViewIndex => 1;

        public override void LoadView()
        {
            // The view is a box, so its fill color is set after the cast.
            View = IUtils.BoxWithFrame(new CGRect(0, 0, 100, 100), null, Utils.Objc("DarkColor"), null);
            ((NSBox)View).FillColor = IUtils.ColorWithKey("Tab.BackgroundColor", "DarkColor");
        }
    }
}
