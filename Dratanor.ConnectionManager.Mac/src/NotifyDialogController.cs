/*
 * Presents a general notification alert built from the view model's title, message, info and
 * button names. It maps each alert button to a view model command: 0 to cancel, 1 to confirm and 2
 * to the alternate action. The alternate button and its command exist only when the view model
 * names one.
 */
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using MvvmCross.Platforms.Mac.Views;
using MvvmCross.ViewModels;
using Foundation;

namespace Dratanor.ConnectionManager.Mac
{
    [Register (nameof(NotifyDialogController))]
    [MvxViewFor(typeof(NotifyDialogViewModel))]
    public class NotifyDialogController : DialogController<NotifyDialogController, NotifyDialogViewModel, NotificationRequest, NotificationResponse>
    {

        public NotifyDialogController ()
        {
            var alternateButtonPresented = ViewModel.AlternateButtonName != null;
            if (alternateButtonPresented)
            {
                // Replaced with a three-slot array so index 2 can hold the alternate command.
                Commands = new ViewToModelCommand<NotifyDialogController, NotifyDialogViewModel>[3];
            }
            Commands[0] = new ViewToModelCommand<NotifyDialogController, NotifyDialogViewModel>(this, viewModel => viewModel.CancelCommand);
            Commands[1] = new ViewToModelCommand<NotifyDialogController, NotifyDialogViewModel>(this, viewModel => viewModel.ConfirmCommand);
            if (alternateButtonPresented)
            {
                Commands[2] = new ViewToModelCommand<NotifyDialogController, NotifyDialogViewModel>(this, viewModel => viewModel.AlternateCommand);
            }
            Alert = Utils.CreateAlert(ViewModel.Title, ViewModel.Message, ViewModel.Info, null,  Utils.Objc(ViewModel.ConfirmButtonName),  Utils.Objc(ViewModel.CancelButtonName), this);
            if (alternateButtonPresented)
            {
                // Set after creation because CreateAlert takes only the confirm and cancel names.
                Alert.AlternateButton = Utils.Objc(ViewModel.AlternateButtonName);
            }
        }
    }
}
