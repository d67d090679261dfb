/*
 * Builds a fixed-size upgrade announcement dialog on an IAlert and routes its buttons. The
 * continue button goes through the shared dialog commands, while the help link and its icon open a
 * web page. The constructor removes and repositions the alert's default subviews by index before
 * adding the image, labels and links, so every index it uses depends on that exact order.
 */
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.ViewModels;
using MvvmCross.Platforms.Mac.Presenters.Attributes;

namespace Dratanor.ConnectionManager.Mac
{
    [Register(nameof(AboutUpgradeDialogController))]
    [MvxViewFor(typeof(AboutUpgradeDialogViewModel))]
    public class AboutUpgradeDialogController : DialogController<AboutUpgradeDialogController, AboutUpgradeDialogViewModel, bool, BoolDialogResponse>
    {
        public AboutUpgradeDialogController()
        {
            // Both command slots run ContinueCommand, so the base handler continues whether the
            // alert reports button 0 or 1.
            Commands[0] = Commands[1] = new ViewToModelCommand<AboutUpgradeDialogController, AboutUpgradeDialogViewModel>(this, viewModel => viewModel.ContinueCommand);
            Alert = new IAlert(Utils.Objc(""), null, null, Localize("Button_Continue"), null, 1, 1, 0, this);
            Alert.SetFrame(new CGRect(0, 0, 744, 490), true);
            // Removes the first two subviews. The one that was third then sits at index 0 and is
            // centered: x 322 plus half its width of 100 gives 372, which is half of 744.
            Alert.ContentView.Subviews[0].RemoveFromSuperview();
            Alert.ContentView.Subviews[0].RemoveFromSuperview();
            Alert.ContentView.Subviews[0].Frame = new CGRect(322, 30, 100, 32);
            IImageView imageView = new IImageView(new CGRect(0, 256, 744, 244));
            imageView.Image = IUtils.ImageNamed("UpgradeDialogHeader744x224");
            Alert.ContentView.AddSubview(imageView);
            IUtils.LabelWithFrame(new CGRect(30, 208, 300, 24), Localize("TextBlock_Title"), 16, Utils.Objc("SelectionDialogTextColor"), Alert.ContentView).Font = IUtils.FontWithType(IUtils.FontType.Bold, 16);
            IUtils.LabelWithFrame(new CGRect(30, 112, 684, 120), Localize("TextBlock_Message"), 16, Utils.Objc("SelectionDialogTextColor"), Alert.ContentView);
            // The link reports button index 2, which ButtonWasClicked must intercept because the
            // base Commands array has only slots 0 and 1.
            Alert.AddLink(Localize("Button_Help"), null, 2, NSTextAlignment.Center, null, new CGRect(180, 116, 280, 24));
            (Alert.Content.Subviews[4] as NSButton).Font = IUtils.FontWithType(IUtils.FontType.Bold, 16);
            // The icon link also reports index 2, so clicking it opens the same page as the help
            // text.
            Alert.AddLink(new NSString(""), null, 2, NSTextAlignment.Center, new NSString("Link64x64"), new CGRect(460, 118, 20, 20));
        }

        public override void ButtonWasClicked(int button)
        {
            if (button == 2)
            {
                NSError error;
                NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl("https://vendor.example/blog/introducing-product"), NSWorkspaceLaunchOptions.Default, new NSDictionary(), out error);
            }
            else
            {
                base.ButtonWasClicked(button);
            }
        }
    }
}
