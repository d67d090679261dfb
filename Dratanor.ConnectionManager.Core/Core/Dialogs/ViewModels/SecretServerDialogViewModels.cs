/*
 * Backs three Secret Server dialogs and the item type one of them lists. The secret picker takes
 * the Secret Server repositories of a tree manager. Every node choice, filter change or next-page
 * request goes through Show, which asks the manager to load a page of secrets and then copies the
 * node's secret children into Secrets. The launcher prompt dialog is filled by Prepare, checks the
 * typed computer in Connect and answers it together with the AD site. The launcher chooser is
 * filled by Prepare, preselects the first launcher and answers the choice with the reuse flag.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    // Dialog view models of the Secret Server jobs, with the members the native adapters and
    // controllers use.

    /// <summary>
    /// Picks a secret of a Secret Server: the servers and their folders as a tree (choosing a node
    /// opens it), the secrets of the node chosen (the server searches them by name), a page at a time.
    /// </summary>
    public class SelectSecretServerSecretDialogViewModel : DialogViewModelBase<DummyRequest, SelectSecretServerSecretResponse>
    {
        private readonly Interfaces.IRepositoryTreeManager treeManager;
        private readonly MvxInteraction<SelectTreeViewNodeRequest> selectTreeViewNodeInteraction = new MvxInteraction<SelectTreeViewNodeRequest>();
        private readonly MvxInteraction<ExpandTreeViewNodeRequest> expandTreeViewNodeInteraction = new MvxInteraction<ExpandTreeViewNodeRequest>();
        private string textForFiltering;
        private SecretViewModel selectedSecret;

        public SelectSecretServerSecretDialogViewModel(Interfaces.IRepositoryTreeManager treeManager)
        {
            this.treeManager = treeManager;
            // Only Secret Server repositories are offered. The collection is copied once here, so
            // repositories the manager gains later do not appear.
            Repositories = new MvxObservableCollection<RepositoryViewModel>(treeManager.Repositories.OfType<SecretServerRepositoryViewModel>());
            // An object that is not a RepositoryEntityViewModel becomes null, which Show treats as
            // no node: it sets SelectedRepository to null and loads nothing.
            SelectNodeCommand = new MvxAsyncCommand<object>(node => Show(node as RepositoryEntityViewModel, 0));
            // Enabled only while the chosen node is a locked repository; the connect dialog is
            // keyed by that repository's Id.
            UnlockRepositoryCommand = new MvxAsyncCommand(() => DialogNavigation.Navigate(NavigationService, "ConnectSecretServerDialogViewModel", new SecretServerDialogRequest(SelectedRepository.Id)), () => SelectedRepository is RepositoryViewModel { IsLocked: true });
            // Skip equals the number of secrets already shown, so the next page follows on: with
            // 50 shown and a total of 120, Show loads from 50, and the command stays enabled until
            // the count reaches the total.
            LoadMoreCommand = new MvxAsyncCommand(() => Show(SelectedRepository, Secrets.Count), () => SelectedRepository != null && treeManager.SecretsTotal(SelectedRepository) > Secrets.Count);
            SelectCommand = new MvxCommand(() => CloseWithResponse(new SelectSecretServerSecretResponse(SelectedSecret.Id, SelectedSecret.Name)), () => SelectedSecret != null);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public MvxObservableCollection<RepositoryViewModel> Repositories { get; }

        public MvxObservableCollection<SecretViewModel> Secrets { get; } = new MvxObservableCollection<SecretViewModel>();

        public RepositoryEntityViewModel SelectedRepository { get; private set; }

        public SecretViewModel SelectedSecret
        {
            get => selectedSecret;
            set
            {
                selectedSecret = value;
                UpdateCommands();
            }
        }

        public string TextForFiltering
        {
            get => textForFiltering;
            set
            {
                textForFiltering = value;
                // Each change reloads the current node from the first page with the new filter;
                // the task is discarded rather than awaited, so the setter returns at once.
                _ = Show(SelectedRepository, 0);
            }
        }

        public IMvxInteraction<SelectTreeViewNodeRequest> SelectTreeViewNodeInteraction => selectTreeViewNodeInteraction;

        public IMvxInteraction<ExpandTreeViewNodeRequest> ExpandTreeViewNodeInteraction => expandTreeViewNodeInteraction;

        public IMvxCommand SelectNodeCommand { get; }

        public IMvxCommand UnlockRepositoryCommand { get; }

        public IMvxCommand LoadMoreCommand { get; }

        public IMvxCommand SelectCommand { get; }

        public IMvxCommand CancelCommand { get; }

        /// <summary>
        /// The secrets of a signed-in server's node, from skip on (0: the first page).
        /// </summary>
        private async Task Show(RepositoryEntityViewModel node, int skip)
        {
            // Set before any await, so the check after loading can tell whether a later call chose
            // another node meanwhile.
            SelectedRepository = node;
            UnlockRepositoryCommand.RaiseCanExecuteChanged();
            if (node != null && skip == 0)
            {
                // Only a fresh selection expands the node in the tree; loading further pages
                // leaves the tree alone.
                expandTreeViewNodeInteraction.Raise(new ExpandTreeViewNodeRequest { NodeViewModel = node });
            }
            // Nothing is loaded for no node or a locked repository, and Secrets keeps what it
            // showed before.
            if (node == null || node is RepositoryViewModel { IsLocked: true })
            {
                return;
            }
            try
            {
                // ConfigureAwait(true) resumes on the captured context, so Secrets is changed on
                // the context that started the call.
                await treeManager.LoadSecrets(node, TextForFiltering, skip).ConfigureAwait(true);
            }
            catch (SecretServer.Services.SecretServerException)
            {
                // A Secret Server error ends the call quietly and leaves Secrets as it was.
                return;
            }
            // If the user picked another node while this load ran, these results are dropped
            // instead of replacing the newer list.
            if (ReferenceEquals(node, SelectedRepository))
            {
                // Replaces the whole list with the node's secret children as the manager holds
                // them after the load; other children are filtered out.
                Secrets.ReplaceWith(treeManager.GetChildren(node).OfType<SecretViewModel>());
            }
        }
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
    /// Asks for the value of a launcher's prompt field before launching: the computer (one of
    /// those offered, or any typed in where the list is not closed) and the AD site; Connect
    /// refuses an empty or (on a closed list) an unlisted computer.
    /// </summary>
    public class LauncherPromptFieldValueDialogViewModel : DialogViewModelBase<LauncherPromptFieldValueRequest, LauncherPromptFieldValueResponse>
    {
        private string computerName;

        public LauncherPromptFieldValueDialogViewModel()
        {
            ConnectCommand = new MvxCommand(Connect);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public string FieldName { get; private set; }

        /// <summary>
        /// Only the computers offered may be chosen.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public bool IsMultiValueField => Computers.Count > 0;

        public bool IsAdSiteSelectionAllowed => ADSiteNames.Count > 0;

        public bool RememberSiteVisible => false;

        public bool RememberSiteValue { get; set; }

        public IList<ComputerItem> Computers { get; private set; } = new List<ComputerItem>();

        public string ComputerName
        {
            get => computerName;
            set
            {
                computerName = value;
                // Typing clears any error Connect set on this field.
                SetError(nameof(ComputerName), null);
            }
        }

        public IList<string> ADSiteNames { get; private set; } = new List<string>();

        public string SelectedADSite { get; set; }

        public IMvxCommand ConnectCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(LauncherPromptFieldValueRequest parameter)
        {
            base.Prepare(parameter);
            (FieldName, IsReadOnly, Computers, ADSiteNames) = (parameter.FieldName, parameter.OnlyListed, parameter.Computers, parameter.ADSiteNames);
            // The first site is preselected; with no sites this is null and the response carries
            // no site.
            SelectedADSite = ADSiteNames.FirstOrDefault();
        }

        private void Connect()
        {
            var computer = ComputerName?.Trim();
            // Flattens one level: a category contributes its children and any other item
            // contributes itself, so a category's own name is never offered.
            var offered = Computers.SelectMany(item => item.IsCategory ? item.ChildValues : new[] { item }).Select(item => item.Name);
            // The empty check comes first, so blank text reports the required error even on a
            // closed list; the offered check ignores case, so " srv01 " trimmed to "srv01" passes
            // when "SRV01" is listed.
            var error = string.IsNullOrEmpty(computer) ? "Error_ComputerRequired"
                : IsReadOnly && !offered.Contains(computer, System.StringComparer.OrdinalIgnoreCase) ? "Error_ComputerNotOffered" : null;
            if (error != null)
            {
                SetError(nameof(ComputerName), GetText(error));
                UpdateCommands();
                return;
            }
            // The trimmed text is answered as typed, not in the listed spelling, and an empty site
            // becomes null.
            CloseWithResponse(new LauncherPromptFieldValueResponse(computer, string.IsNullOrEmpty(SelectedADSite) ? null : SelectedADSite));
        }
    }

    /// <summary>
    /// Asks which of the launchers of a secret's template to launch it with (the first one
    /// preselected), and whether to use it for the template's other secrets.
    /// </summary>
    public class SelectSecretLauncherDialogViewModel : DialogViewModelBase<SelectSecretLauncherRequest, SelectSecretLauncherResponse>
    {
        public SelectSecretLauncherDialogViewModel()
        {
            // Enabled only with a launcher chosen, so an empty launcher list leaves only Cancel.
            LaunchCommand = new MvxCommand(() => CloseWithResponse(new SelectSecretLauncherResponse(SelectedLauncher, UseLauncherForOtherSecrets)), () => SelectedLauncher != null);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public string SecretName { get; private set; }

        public IList<SecretLauncher> Launchers { get; private set; } = new List<SecretLauncher>();

        public SecretLauncher SelectedLauncher { get; set; }

        public bool ShowCheckbox { get; private set; }

        public bool UseLauncherForOtherSecrets { get; set; }

        public IMvxCommand LaunchCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(SelectSecretLauncherRequest parameter)
        {
            base.Prepare(parameter);
            (SecretName, Launchers, ShowCheckbox) = (parameter.SecretName, parameter.Launchers, parameter.ShowCheckbox);
            SelectedLauncher = Launchers.FirstOrDefault();
        }
    }
}
