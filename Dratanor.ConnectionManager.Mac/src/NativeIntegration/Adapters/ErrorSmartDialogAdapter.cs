/*
 * Wraps an ErrorSmartDialogViewModel in an NSObject for the native error dialog, passing its
 * title, message, details and link text through unchanged.
 */
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Foundation;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public class ErrorSmartDialogAdapter : NSObject, ConnectionManagerUIBinding.ISmartErrorDialogAdapter
{
    private readonly ErrorSmartDialogViewModel viewModel;

    public ErrorSmartDialogAdapter(ErrorSmartDialogViewModel viewModel)
    {
        this.viewModel = viewModel;
    }

    public string Title => viewModel.Title;

    public string Message => viewModel.Message;

    public string Details => viewModel.Details;

    public string Link => viewModel.Link;

    public string LinkText => viewModel.LinkText;

    public void OnClose()
    {
        // Closing runs the OK command; if the view model has none, closing does nothing here.
        viewModel.OkCommand?.Execute();
    }
}
