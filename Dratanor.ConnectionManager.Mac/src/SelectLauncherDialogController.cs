/*
 * Shows a native alert for choosing which launcher runs a secret, optionally with a "use for all"
 * checkbox, and writes the choice back to the view model. The constructor maps Cancel and Launch
 * to view-model commands and fills a pop-up with launcher names in Launchers order;
 * StateWasChanged uses the pop-up index directly on that same list.
 */
using System.Linq;

using CoreGraphics;
using Foundation;
using AppKit;
using ObjCRuntime;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac
{
    [Register("SelectLauncherDialogController")]
    [MvxViewFor(typeof(SelectSecretLauncherDialogViewModel))]
    public class SelectLauncherDialogController : DialogController<SelectLauncherDialogController, SelectSecretLauncherDialogViewModel, SelectSecretLauncherRequest, SelectSecretLauncherResponse>
    {
        public SelectLauncherDialogController() : base()
        {
            Commands[0] = new ViewToModelCommand<SelectLauncherDialogController, SelectSecretLauncherDialogViewModel>(this, (doc) => doc.CancelCommand);
            Commands[1] = new ViewToModelCommand<SelectLauncherDialogController, SelectSecretLauncherDialogViewModel>(this, (doc) => doc.LaunchCommand);

            // The secret name is passed only when it is non-null.
            Alert = new IAlert(Localize("TextBlock_Title"), base.ViewModel.SecretName == null ? null : Utils.Objc(base.ViewModel.SecretName), null, Localize("Button_Launch"), Localize("Button_Cancel"),
                1.25, 3, 0, this);

            var launcherNames = base.ViewModel.Launchers.Select(l => l.Name).ToArray();
            // Launchers must hold at least one entry, and only the first launcher decides whether
            // the recording icon is shown.
            Alert.AddPopUpButton(Localize("TextBlock_SelectLauncher"), base.ViewModel.Launchers[0].ShowRecordingIndicator ? Utils.Objc("Recording21x21") : null, NSArray.FromStrings(launcherNames), 1, 0);

            if (base.ViewModel.ShowCheckbox) {
                Alert.Y = -39;
                // The checkbox itself has an empty label; the link added next supplies its visible
                // caption at fixed coordinates.
                Alert.AddCheckboxes(Utils.Objc(""), 0, null, NSArray.FromStrings(""), 0);
                Alert.AddLink(null, Localize("TextBlock_UseForAll"), 0, NSTextAlignment.Left, null, new CGRect(236, 114, 280, 24));
            }
        }

        public override void StateWasChanged(int idx, int type)
        {
            // The pop-up index maps straight into Launchers because the names were built from that
            // list in the same order.
            base.ViewModel.SelectedLauncher = base.ViewModel.Launchers[(int)(NSNumber)Alert.ValueAtIndex(1)];
            base.ViewModel.UseLauncherForOtherSecrets = (bool)(NSNumber)Alert.ValueAtIndex(2);
        }
    }
}
