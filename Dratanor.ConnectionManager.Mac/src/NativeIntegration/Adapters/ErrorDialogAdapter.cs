/*
 * Wraps an ErrorDialogViewModel in an NSObject for the native error dialog, forwarding its message
 * and unhandled-exception flag and turning the close action into the OK command.
 */
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Foundation;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public class ErrorDialogAdapter : NSObject, ConnectionManagerUIBinding.IErrorDialogAdapter
{
    private readonly ErrorDialogViewModel viewModel;

    public ErrorDialogAdapter(ErrorDialogViewModel viewModel)
    {
        this.viewModel = viewModel;
    }

    public bool IsUnhandledException => viewModel.IsUnhandledException;

    public string Message => viewModel.Message;

    public void OnClose()
    {
        viewModel.OkCommand?.Execute();
    }
}
