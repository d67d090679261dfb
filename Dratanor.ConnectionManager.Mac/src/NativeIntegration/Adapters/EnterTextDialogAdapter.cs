/*
 * Wraps an EnterTextDialogViewModel in an NSObject so native macOS dialog code can bind to it, and
 * every property reads the view model directly so nothing is cached.
 */
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Foundation;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public class EnterTextDialogAdapter : NSObject, ConnectionManagerUIBinding.IEnterTextDialogAdapter
{
    private readonly EnterTextDialogViewModel viewModel;

    public EnterTextDialogAdapter(EnterTextDialogViewModel viewModel)
    {
        this.viewModel = viewModel;
    }

    public string CaptionText => viewModel.CaptionText;

    public string LabelText => viewModel.LabelText;

    public string OkButtonText => viewModel.OkButtonText;

    /// <summary>
    /// Two-way: edits from the native text field are written straight into the view model.
    /// </summary>
    public string Text
    {
        get => viewModel.Text;
        set => viewModel.Text = value;
    }

    public void OnCancel()
    {
        viewModel.CancelCommand?.Execute();
    }

    public void OnSave()
    {
        viewModel.SaveCommand?.Execute();
    }
}
