/*
 * Shows MvvmCross view models either as dialogs in their own windows or as views inside a parent
 * detail controller, and closes them again. TryShowViewModel tries the dialog table first and then
 * the view table. A view model that matches neither returns false, and so does any exception,
 * which is logged. Each shown view model is recorded in shownViewModels together with how it was
 * shown. TryCloseViewModel uses that record to close the window or notify the presenter before it
 * drops the entry. HasShownViewModel and HasShownDialog report the record's current state.
 */
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;
using Foundation;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Presenters;

public class ModernViewPresenter
{
    /// <summary>
    /// The logger is resolved through Lazy on first use, not when the presenter is constructed.
    /// </summary>
    private readonly Lazy<ILogger<ModernViewPresenter>> log = new(MvxLogHost.GetLog<ModernViewPresenter>);

    /// <summary>
    /// Keyed by view model instance, with one entry per shown view model. Dictionary.Add throws if
    /// the same instance is shown a second time, and TryShowViewModel catches that and returns
    /// false.
    /// </summary>
    private readonly Dictionary<IMvxViewModel, PresentationInfo> shownViewModels = new();

    private ILogger<ModernViewPresenter> Log => log.Value;

    public bool HasShownViewModel => shownViewModels.Any();

    /// <summary>
    /// True while at least one tracked entry was shown as a dialog; views in the detail controller
    /// don't count.
    /// </summary>
    public bool HasShownDialog => shownViewModels.Any(p => p.Value.PresentationType == PresentationType.Dialog);

    /// <summary>
    /// Dialog types are checked before view types, and || stops at the first success. beforeShow is
    /// invoked only on the dialog path, just before the dialog is shown.
    /// </summary>
    public bool TryShowViewModel(IMvxViewModel viewModel, Dictionary<string, IViewController> parentControllers, Action beforeShow)
    {
        try
        {
            return TryShowDialog(viewModel, beforeShow) ||
                   TryShowViewInParent(viewModel, parentControllers, beforeShow);
        }
        catch (Exception e)
        {
            Log.LogError(e, "TryShowViewModel error");
            return false;
        }
    }

    private bool TryShowViewInParent(IMvxViewModel viewModel, Dictionary<string, IViewController> parentControllers, Action beforeShow)
    {
        // Cases are tested top to bottom and the first matching type wins. Each case passes a
        // factory, so no presenter is created when the detail controller is missing.
        switch (viewModel)
        {
            case SecretServerRdpSessionViewModel secretServerRdpSessionViewModel:
                return TryShowInDetailViewController(viewModel, parentControllers, () => new RdpSessionPresenter(secretServerRdpSessionViewModel));
            case RdpSessionViewModel rdpSessionViewModel:
                return TryShowInDetailViewController(viewModel, parentControllers, () => new RdpSessionPresenter(rdpSessionViewModel));
            case SshSessionViewModel sshSessionViewModel:
                return TryShowInDetailViewController(viewModel, parentControllers, () => new SshSessionPresenter(sshSessionViewModel));
            case SecretServerSshSessionViewModel sshSessionViewModel:
                return TryShowInDetailViewController(viewModel, parentControllers, () => new SshSessionPresenter(sshSessionViewModel));
            case SecretServerWebSessionViewModel webSessionViewModel:
                return TryShowInDetailViewController(viewModel, parentControllers, () => new WebSessionPresenter(webSessionViewModel));
            case SshGroupViewModel sshGroupViewModel:
                return TryShowInDetailViewController(viewModel, parentControllers, () => new SshGroupPresenter(sshGroupViewModel));
            default:
                return false;
        }
    }

    private bool TryShowInDetailViewController(
        IMvxViewModel viewModel,
        Dictionary<string, IViewController> parentControllers,
        Func<IViewController> createPresenter)
    {
        // Views are placed only into the controller registered under this key; if no controller
        // has that key, nothing is shown and false is returned.
        var parentViewControllerKey = "DetailViewController";
        if (!parentControllers.ContainsKey(parentViewControllerKey))
        {
            return false;
        }

        var presenter = createPresenter();
        parentControllers[parentViewControllerKey].ShowController(presenter);
        // Recorded after ShowController, so TryCloseViewModel can later call OnClosed on this
        // presenter.
        shownViewModels.Add(viewModel, new PresentationInfo { PresentationType = PresentationType.View, Presenter = presenter });
        return true;
    }

    private bool TryShowDialog(IMvxViewModel viewModel, Action beforeShow)
    {
        // Stays null for any view model type not listed, which ends the method with false before a
        // window is created.
        NSObject? adapter = null;
        switch (viewModel)
        {
            case SecretStepUpMfaDialogViewModel secretStepUpMfaDialogViewModel:
                adapter = new SecretStepUpMfaAdapter(secretStepUpMfaDialogViewModel);
                break;
            case CreateStorageDialogViewModel createStorageDialogViewModel:
                adapter = new CreateStorageDialogAdapter(createStorageDialogViewModel);
                break;
            case LauncherPromptFieldValueDialogViewModel launcherPromptFieldValueDialogViewModel:
                adapter = new LauncherPromptFieldAdapter(launcherPromptFieldValueDialogViewModel);
                break;
            case NotifyDialogViewModel notifyDialogViewModel:
                adapter = new NotifyDialogAdapter(notifyDialogViewModel);
                break;
            case ErrorDialogViewModel errorDialogViewModel:
                adapter = new ErrorDialogAdapter(errorDialogViewModel);
                break;
            case EnterTextDialogViewModel enterTextDialogViewModel:
                adapter = new EnterTextDialogAdapter(enterTextDialogViewModel);
                break;
            case AboutDialogViewModel aboutDialogViewModel:
                adapter = new AboutDialogAdapter(aboutDialogViewModel);
                break;
            case WebBrowserErrorDialogViewModel webBrowserErrorDialogViewModel:
                adapter = new WebBrowserErrorDialogAdapter(webBrowserErrorDialogViewModel);
                break;
            case TrainingDialogViewModel trainingDialogViewModel:
                adapter = new TrainingDialogAdapter(trainingDialogViewModel);
                break;
            case ErrorSmartDialogViewModel errorSmartDialogViewModel:
                adapter = new ErrorSmartDialogAdapter(errorSmartDialogViewModel);
                break;
            case CreateSecretServerDialogViewModel createSecretServerDialogViewModel:
                adapter = new ConnectionDialogAdapter<CreateSecretServerRequest>(createSecretServerDialogViewModel);
                break;
            case EditSecretServerDialogViewModel editSecretServerDialogViewModel:
                adapter = new ConnectionDialogAdapter<SecretServerDialogRequest>(editSecretServerDialogViewModel);
                break;
            case ConnectSecretServerDialogViewModel connectSecretServerDialogViewModel:
                adapter = new ConnectDialogAdapter(connectSecretServerDialogViewModel);
                break;
            case ReconnectingSecretServerDialogViewModel reconnectingSecretServerDialogViewModel:
                adapter = new ReconnectingDialogAdapter(reconnectingSecretServerDialogViewModel);
                break;
        }

        if (adapter is null)
        {
            return false;
        }

        // A null window is logged and reported as false, and nothing is recorded for the view
        // model.
        var window = DialogProvider.CreateWindow;
        if (window is null)
        {
            Log.LogError("Failed to create window");
            return false;
        }

        // The entry is added before beforeShow runs and before the dialog is shown, so
        // HasShownDialog is already true during both.
        shownViewModels.Add(viewModel, new PresentationInfo { PresentationType = PresentationType.Dialog, Window = window, Adapter = adapter });
        beforeShow?.Invoke();
        // Failures come back through the out error rather than as an exception; its localized
        // description is logged and false is returned.
        DialogProvider.ShowDialog(adapter, window, false, out var error);
        if (error is not null)
        {
            Log.LogError("{Error}", error?.LocalizedDescription);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Does nothing for a view model that was never shown or has already been closed.
    /// </summary>
    public void TryCloseViewModel(IMvxViewModel viewModel)
    {
        if (!shownViewModels.ContainsKey(viewModel))
        {
            return;
        }

        var presentationInfo = shownViewModels[viewModel];
        switch (presentationInfo.PresentationType)
        {
            case PresentationType.Dialog:
                // Dialogs are closed through their window. Views are notified through
                // IViewPresenter.OnClosed if their presenter implements it; otherwise only the
                // entry is dropped.
                presentationInfo.Window?.Close();
                break;
            case PresentationType.View:
                (presentationInfo.Presenter as IViewPresenter)?.OnClosed();
                break;
        }

        // The entry is removed before UpdateMenu runs, so HasShownDialog no longer counts this
        // dialog when the menu is refreshed; closing a view does not refresh the menu.
        shownViewModels.Remove(viewModel);
        if (presentationInfo.PresentationType == PresentationType.Dialog)
        {
            AppDelegate.App.UpdateMenu();
        }
    }

    private enum PresentationType
    {
        Dialog,
        View,
    }

    /// <summary>
    /// Per-entry record: Window and Adapter are set only for dialogs, and Presenter only for views.
    /// </summary>
    private class PresentationInfo
    {
        public PresentationType PresentationType { get; set; }

        public NSWindow? Window { get; set; }

        /// <summary>
        /// Typed as object; TryCloseViewModel casts it to IViewPresenter and skips OnClosed when
        /// the cast fails.
        /// </summary>
        public object? Presenter { get; set; }
        public NSObject? Adapter { get; set; }
    }
}
