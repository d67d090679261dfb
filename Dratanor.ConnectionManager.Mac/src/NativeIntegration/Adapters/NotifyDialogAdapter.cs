/*
 * Wraps a dialog view model in an NSObject so native macOS code can read its text and trigger its
 * buttons. Properties read the view model on each access, so they show its current values, and
 * each On method runs the matching command.
 */
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public class NotifyDialogAdapter : NSObject, INotifyDialogAdapter
{
    private readonly NotifyDialogViewModel viewModel;

    public NotifyDialogAdapter(NotifyDialogViewModel viewModel)
    {
        this.viewModel = viewModel;
    }

    public bool ShowInfo => viewModel.ShowInfo;

    public string Tag => viewModel.Tag;

    public string Info => viewModel.Info;

    public string Title => viewModel.Title;

    public string Message => viewModel.Message;

    /// <summary>
    /// The view model's Link and LinkText are exposed here under different names.
    /// </summary>
    public string LinkURL => viewModel.Link;

    public string LinkTitle => viewModel.LinkText;

    public string CancelButtonName => viewModel.CancelButtonName;

    public string ConfirmButtonName => viewModel.ConfirmButtonName;

       public string AlternateButtonName => viewModel.AlternateButtonName;

    public void OnCancel()
    {
        // If no command is set, the button press is ignored.
        viewModel.CancelCommand?.Execute();
    }

    public void OnConfirm()
    {
        viewModel.ConfirmCommand?.Execute();
    }

    public void OnAlternate()
    {
        viewModel.AlternateCommand?.Execute();
    }
}
