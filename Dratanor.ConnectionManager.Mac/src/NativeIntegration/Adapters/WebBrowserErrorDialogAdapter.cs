/*
 * Exposes a WebBrowserErrorDialogViewModel through IWebBrowserErrorDialogAdapter. The read-only
 * properties pass view model values through, LinkURL and LinkTitle under other names.
 * DoNotShowAgain reads and writes the view model's DoNotShowMore flag, and the two actions run its
 * confirm and cancel commands.
 */
using Dratanor.ConnectionManager.Core.Dialogs;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Foundation;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public class WebBrowserErrorDialogAdapter : NSObject, IWebBrowserErrorDialogAdapter
{
    private readonly WebBrowserErrorDialogViewModel _viewModel;

    public WebBrowserErrorDialogAdapter(WebBrowserErrorDialogViewModel viewModel)
    {
        _viewModel = viewModel;
    }

    public bool ShowInfo => _viewModel.ShowInfo;
    public string Tag => _viewModel.Tag;
    public string Info => _viewModel.Info;
    public string Title => _viewModel.Title;
    public string Message => _viewModel.Message;
    public string LinkURL => _viewModel.Link;
    public string LinkTitle => _viewModel.LinkText;

    public bool DoNotShowAgain
    {
        get => _viewModel.DoNotShowMore;
        set => _viewModel.DoNotShowMore = value;
    }

    /// <summary>
    /// If either command is null, the call does nothing.
    /// </summary>
    public void OnConfirm() => _viewModel.ConfirmCommand?.Execute();
    public void OnCancel() => _viewModel.CancelCommand?.Execute();
}
