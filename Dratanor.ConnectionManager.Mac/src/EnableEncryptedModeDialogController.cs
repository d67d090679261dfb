/*
 * Shows the confirmation for turning on encrypted mode as one fixed alert with a title, a message,
 * Enable Local Vault and Cancel buttons, info text and a Learn More link. It takes a DummyRequest,
 * so nothing from the request shapes the alert. Its three entries bind the view model's Cancel, Ok
 * and Help commands.
 */
using MvvmCross.ViewModels;
using Foundation;
using CoreGraphics;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using AppKit;

namespace Dratanor.ConnectionManager.Mac
{
    [MvxViewFor(typeof(EnableEncryptedModeDialogViewModel))]
    [Register("EnableEncryptedModeDialogController")]
    public class EnableEncryptedModeDialogController : DialogController<EnableEncryptedModeDialogController, EnableEncryptedModeDialogViewModel, DummyRequest, BoolDialogResponse>
    {
        public EnableEncryptedModeDialogController() : base()
        {
            Commands = new ViewToModelCommand<EnableEncryptedModeDialogController, EnableEncryptedModeDialogViewModel>[]
            {
                new (this, (EnableEncryptedModeDialogViewModel m) => m.CancelCommand!),
                new (this, (EnableEncryptedModeDialogViewModel m) => m.OkCommand!),
                new (this, (EnableEncryptedModeDialogViewModel m) => m.HelpCommand!),
            };

            Alert = new IAlert(
                Localize("TextBlock_Title"),
                Localize("TextBlock_Message"),
                null,
                Localize("Button_EnableLocalVault"),
                Localize("Button_Cancel"),
                1,
                0,
                5,
                this
            );
            // This body rectangle spans y 122 to 184, shorter than the disable dialog's 112 to
            // 194.
            Alert.AddLink(null, Localize("TextBlock_Info"), IAlert.Tag.Content, NSTextAlignment.Left, null, new CGRect(31, 122, 582, 62));
            Alert.AddLink(Localize("Button_LearnMore"), null, IAlert.Tag.LearnMore, NSTextAlignment.Left, null, new CGRect(30, 42, 86, 18));
        }
    }
}
