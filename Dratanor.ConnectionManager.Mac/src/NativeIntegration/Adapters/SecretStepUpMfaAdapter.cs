/*
 * Lets a native step-up MFA view read the URL it should load and report back when it finishes. A
 * token arrives as a JSON string, is deserialized into PlatformToken and is stored on the view
 * model before the close command runs. Closing without a token runs the same command and leaves
 * Token unchanged.
 */
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;
using Newtonsoft.Json;
using Dratanor.ConnectionManager.Common.Models;
using System.Diagnostics.CodeAnalysis;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
  public class SecretStepUpMfaAdapter : NSObject, ISecretStepUpMfaAdapter
  {
    #region Fields

    private readonly SecretStepUpMfaDialogViewModel viewModel;

    #endregion

    #region Constructors

    public SecretStepUpMfaAdapter(SecretStepUpMfaDialogViewModel viewModel)
    {
      this.viewModel = viewModel;
    }
    #endregion

    #region ISecretStepUpMfaAdapter Implementation

    [Export("StepUpMfaUrl")]
    public string StepUpMfaUrl => viewModel.StepUpMfaUrl;

    [Export("OnTokenReceived:")]
    public void OnTokenReceived(string tokenResponse)
    {
      var token = JsonConvert.DeserializeObject<PlatformToken>(tokenResponse);
      // Token is assigned first, so it is already in place when the close command runs.
      viewModel.Token = token;
      viewModel.CloseDialogCommand.Execute();
    }

    [Export("OnClose")]
    public void OnClose()
    {
      viewModel.CloseDialogCommand.Execute();
    }
    #endregion
  }
}
