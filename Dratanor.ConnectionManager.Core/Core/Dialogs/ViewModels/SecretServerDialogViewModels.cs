using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    // Dialog view models of the Secret Server job. They are declared (abstract, so nothing
    // registers or shows them yet) with the members the native adapters and controllers use; the
    // Secret Server job implements them (see /work/plan/core-A-deferred.md).

    /// <summary>
    /// Shows the platform's step-up MFA page and keeps the token it returns.
    /// </summary>
    public abstract class SecretStepUpMfaDialogViewModel : DialogViewModelBase<DummyRequest, BoolDialogResponse>
    {
        public abstract string StepUpMfaUrl { get; }

        public abstract PlatformToken Token { get; set; }

        public abstract IMvxCommand CloseDialogCommand { get; }
    }

    /// <summary>
    /// Picks a Secret Server secret (e.g. for credentials of a local connection).
    /// </summary>
    public abstract class SelectSecretServerSecretDialogViewModel : DialogViewModelBase<DummyRequest, SelectSecretServerSecretResponse>
    {
        public abstract RepositoryEntityViewModel SelectedRepository { get; }

        public abstract SecretViewModel SelectedSecret { get; set; }

        public abstract string TextForFiltering { get; set; }
    }

    /// <summary>
    /// A computer offered by a launcher prompt; a category groups its child values.
    /// </summary>
    public class ComputerItem
    {
        public string Name { get; set; }

        public bool IsCategory { get; set; }

        public IList<ComputerItem> ChildValues { get; set; } = new List<ComputerItem>();
    }

    /// <summary>
    /// Asks for the value of a launcher's prompt field (computer, AD site) before launching.
    /// </summary>
    public abstract class LauncherPromptFieldValueDialogViewModel : DialogViewModelBase<LauncherPromptFieldValueRequest, LauncherPromptFieldValueResponse>
    {
        public abstract string FieldName { get; }

        public abstract bool IsReadOnly { get; }

        public abstract bool IsMultiValueField { get; }

        public abstract bool IsAdSiteSelectionAllowed { get; }

        public abstract bool RememberSiteVisible { get; }

        public abstract bool RememberSiteValue { get; set; }

        public abstract IList<ComputerItem> Computers { get; }

        public abstract string ComputerName { get; set; }

        public abstract IList<string> ADSiteNames { get; }

        public abstract string SelectedADSite { get; set; }

        public abstract IMvxCommand ConnectCommand { get; }

        public abstract IMvxCommand CancelCommand { get; }
    }
}
