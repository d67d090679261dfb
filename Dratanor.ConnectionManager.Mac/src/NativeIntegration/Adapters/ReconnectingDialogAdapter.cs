/*
 * Exposes a reconnect dialog view model to native code through exported Objective-C selectors. The
 * text properties are read from the view model on each access. A missing title or text source
 * gives an empty string instead of null, so the native side always receives a string. The two
 * button callbacks run the view model's reconnect or cancel command and do nothing when that
 * command is null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
  public class ReconnectingDialogAdapter : NSObject, IReconnectingDialogAdapter
  {
    #region Fields

    private readonly ReconnectingSecretServerDialogViewModel viewModel;
 
    #endregion

    #region Constructors

    public ReconnectingDialogAdapter(ReconnectingSecretServerDialogViewModel viewModel)
    {
      this.viewModel = viewModel;
    }
    #endregion

    #region IReconnectingDialogAdapter Implementation

    [Export("Title")]
    public string Title => viewModel.Title ?? string.Empty;

    [Export("Message")]
    public string Message => viewModel.TextSource?.GetText("Message") ?? String.Empty;

    [Export("ReconnectButtonName")]
    public string ReconnectButtonName => viewModel.TextSource?.GetText("Button_Reconnect") ?? String.Empty;

    [Export("CancelButtonName")]
    public string CancelButtonName => viewModel.TextSource?.GetText("Button_Cancel") ?? String.Empty;

    [Export("OnReconnect")]
    public void OnReconnect()
    {
      viewModel.ReconnectCommand?.Execute();
    }

    [Export("OnCancel")]
    public void OnCancel()
    {
      viewModel.CancelCommand?.Execute();
    }
    #endregion
  }
}
