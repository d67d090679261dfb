/*
 * Shows the confirmation for leaving encrypted mode, building one of two native alert layouts in
 * the constructor. The view model's IsRequestedByUser flag picks the layout. The four entries bind
 * the view model's Cancel, Default, Help and Ok commands into the dialog's command list. Both
 * layouts put their body text in the same rectangle and add a Learn More link.
 */
using MvvmCross.ViewModels;
using Foundation;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [MvxViewFor(typeof(DisableEncryptedModeDialogViewModel))]
    [Register("DisableEncryptedModeDialogController")]
    public class DisableEncryptedModeDialogController : DialogController<DisableEncryptedModeDialogController, DisableEncryptedModeDialogViewModel, DisableEncryptedModeRequest, BoolDialogResponse>
    {
        public DisableEncryptedModeDialogController() : base()
        {
            Commands = new ViewToModelCommand<DisableEncryptedModeDialogController, DisableEncryptedModeDialogViewModel>[]
            {
                new (this, (DisableEncryptedModeDialogViewModel m) => m.CancelCommand!),
                new (this, (DisableEncryptedModeDialogViewModel m) => m.DefaultCommand!),
                new (this, (DisableEncryptedModeDialogViewModel m) => m.HelpCommand!),
                new (this, (DisableEncryptedModeDialogViewModel m) => m.OkCommand!),
            };

            // User-requested case: a two-button alert labelled Disable Local Vault and Cancel,
            // followed by the info text and a Learn More link at the lower left.
            if (ViewModel.IsRequestedByUser)
            {
                Alert = new IAlert(
                    Localize("TextBlock_Title"),
                    Localize("TextBlock_Message"),
                    null,
                    Localize("Button_DisableLocalVault"),
                    Localize("Button_Cancel"),
                    1,
                    0,
                    5,
                    this
                );
                Alert.AddLink(null, Localize("TextBlock_Info"), IAlert.Tag.Content, NSTextAlignment.Left, null, new CGRect(31, 112, 582, 82));
                Alert.AddLink(Localize("Button_LearnMore"), null, IAlert.Tag.LearnMore, NSTextAlignment.Left, null, new CGRect(30, 42, 86, 18));
            }
            else
            {
                // The displayed version drops its last two characters, so "1.20.3" becomes "1.20".
                // A version shorter than two characters makes Substring throw.
                var version = AppDelegate.AppVersion;
                Alert = new IAlert(
                    Utils.Objc(string.Format((string)Localize("TextBlock_Prefix"), version.Substring(0, version.Length - 2))),
                    Localize("TextBlock_Header"),
                    Localize("Button_GotIt"),
                    null,
                    1,
                    0,
                    this
                );
                // After the links are added, fonts are forced on the first two subviews of
                // Alert.Content. Both must be NSTextField instances, or the null-forgiving cast
                // leads to a NullReferenceException.
                Alert.AddLink(null, Localize("TextBlock_Description"), IAlert.Tag.Content, NSTextAlignment.Left, null, new CGRect(31, 112, 582, 82));
                Alert.AddLink(Localize("Button_LearnMore"), null, IAlert.Tag.LearnMore, NSTextAlignment.Left, null, new CGRect(506, 111, 86, 18));
                // In this layout the disable action is a link tagged Default rather than an alert
                // button, and Learn More sits to the right of the body text.
                Alert.AddLink(Localize("Button_DisableLocalVault"), null, IAlert.Tag.Default, NSTextAlignment.Left, null, new CGRect(30, 42, 143, 18));
                (Alert.Content.Subviews[0] as NSTextField)!.Font = IUtils.FontWithType(IUtils.FontType.Bold, IUtils.FontSize.Large);
                (Alert.Content.Subviews[1] as NSTextField)!.Font = IUtils.FontWithType(IUtils.FontType.Light, IUtils.FontSize.XLarge);
            }
        }
    }
}
