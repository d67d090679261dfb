/*
 * Adapts the connect view model to the shared connection-dialog adapter by exposing its title,
 * keeping the current step in a local field, and signalling the interactor when the title changes.
 */
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using System.ComponentModel;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public class ConnectDialogAdapter : BaseConnectionDialogAdapter<ConnectSecretServerDialogViewModel,SecretServerDialogRequest>
{
    /// <summary>
    /// Starts at the SecretServer step and changes only through the CurrentStep setter.
    /// </summary>
    private VaultCreatingStep _currentStep = VaultCreatingStep.SecretServer;

    public ConnectDialogAdapter(ConnectSecretServerDialogViewModel vm) : base(vm)
    {
    }

    public override string Title => vm.Title;

    public override VaultCreatingStep CurrentStep
    {
        get => _currentStep;
        set => _currentStep = value;
    }

    protected override void VmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        base.VmOnPropertyChanged(sender, e);
        // A title change triggers StepUpdated after the base handling runs, and nothing happens if
        // no interactor is set.
        if (e.PropertyName == nameof(vm.Title))
        {
            Interactor?.StepUpdated();
            return;
        }
    }
}
