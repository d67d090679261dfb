/*
 * Dialog view models for managing Secret Server connections. The list dialog mirrors the manager's
 * servers and rebuilds whenever the manager raises ServersChanged; add and edit open a wizard, and
 * remove asks for confirmation first. The sign-in base class holds the form state and wraps every
 * sign-in call in Connect, which toggles Connecting and turns a SecretServerException into an
 * error on Password. The wizard moves CurrentStep forward from the address step to the template
 * step: signing in through the client loads the templates, and Finish saves the settings through
 * the manager and then signs in. The reconnect dialog signs in by server id, or opens the connect
 * dialog when no password is stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.SecretServer.Models;
using Dratanor.ConnectionManager.SecretServer.Services;
using Dratanor.ConnectionManager.SecureStrings;
using Microsoft.Extensions.Logging;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// The configured Secret Servers: add (the wizard), edit, remove (after asking).
    /// </summary>
    public class ConfigurationSecretServersDialogViewModel : DialogViewModelBase<DummyRequest, ConfigurationSecretServerResponse>
    {
        /// <summary>
        /// Source of the server list and of the ServersChanged event this dialog subscribes to.
        /// </summary>
        private readonly ISecretServerManager secretServerManager;

        public ConfigurationSecretServersDialogViewModel(ISecretServerManager secretServerManager)
        {
            this.secretServerManager = secretServerManager;
            // Close answers with an empty response object, not null.
            CloseCommand = new MvxCommand(() => CloseWithResponse(new ConfigurationSecretServerResponse()));
            // The wizard's response is discarded; this list changes only through Reload, which
            // runs at construction and on ServersChanged.
            AddCommand = new MvxAsyncCommand(() => NavigationService.Navigate<CreateSecretServerDialogViewModel, CreateSecretServerRequest, SecretServerDialogResponse>(new CreateSecretServerRequest()));
            EditCommand = new MvxAsyncCommand<SecretServerRepositoryViewModel>(server => NavigationService.Navigate<EditSecretServerDialogViewModel, SecretServerDialogRequest, SecretServerDialogResponse>(new SecretServerDialogRequest(server.Id)));
            RemoveCommand = new MvxAsyncCommand<SecretServerRepositoryViewModel>(Remove);
            // The manager holds a reference to this handler until ViewDestroy removes it, so
            // Reload would otherwise keep running after the dialog is gone.
            secretServerManager.ServersChanged += OnServersChanged;
            // Fills the list before any change event arrives.
            Reload();
        }

        public MvxObservableCollection<SecretServerRepositoryViewModel> SecretServers { get; } = new MvxObservableCollection<SecretServerRepositoryViewModel>();

        public IMvxCommand CloseCommand { get; }

        public IMvxCommand AddCommand { get; }

        public IMvxCommand<SecretServerRepositoryViewModel> EditCommand { get; }

        public IMvxCommand<SecretServerRepositoryViewModel> RemoveCommand { get; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Pairs the subscription made in the constructor.
            secretServerManager.ServersChanged -= OnServersChanged;
            base.ViewDestroy(viewFinishing);
        }

        private async Task Remove(SecretServerRepositoryViewModel server)
        {
            var response = await NavigationService.Navigate<NotifyDialogViewModel, NotificationRequest, NotificationResponse>(
                new NotificationRequest("remove_secret_server_title", "remove_secret_server_message", confirmButtonCaption: "remove_button", abortButtonCaption: "cancel_button", icon: NotifyDialogIcon.Warning));
            // A null response or the abort button leaves the server in place; comparing with true
            // handles the nullable value.
            if (response?.ConfirmButtonSelected == true)
            {
                secretServerManager.Remove(server.Id);
            }
        }

        private void OnServersChanged(object sender, EventArgs e)
        {
            // Reload replaces the bound collection, so it is posted to the main thread whatever
            // thread raised the event.
            InvokeOnMainThread(Reload);
        }

        private void Reload()
        {
            // The whole content is swapped on each change; a server without an open session shows
            // as locked, because IsLocked is the negation of IsSignedIn.
            SecretServers.ReplaceWith(secretServerManager.Servers.Select(server => new SecretServerRepositoryViewModel(server.Id, server.Name, server.Url)
            {
                UserName = server.UserName,
                IsLocked = !secretServerManager.IsSignedIn(server.Id)
            }));
        }
    }

    /// <summary>
    /// Secret Server sign-in form: user name and password (a domain, and a PIN when the server asks
    /// for one); only local sign-in is provided.
    /// </summary>
    public abstract class ConnectSecretServerDialogViewModel<TRequest> : DialogViewModelBase<TRequest, SecretServerDialogResponse>
    {
        private string name;
        private string url;
        private string username;
        private string domain;
        private string pinCode;
        private bool storeCredentials;
        private bool isLaunchAutomatically;
        private bool connecting;
        /// <summary>
        /// Local is the default and also the only entry in the wizard's AuthTypes.
        /// </summary>
        private SecretServerAuthType authType = SecretServerAuthType.Local;
        private SecretServerTwoFactorAuthType twoFactorAuthType;

        protected ConnectSecretServerDialogViewModel(ISecretServerManager secretServerManager, ISecretServerClient secretServerClient)
        {
            SecretServerManager = secretServerManager;
            SecretServerClient = secretServerClient;
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        protected ISecretServerManager SecretServerManager { get; }

        protected ISecretServerClient SecretServerClient { get; }

        public string SSName
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public string SSUrl
        {
            get => url;
            // Trimmed on set, so surrounding spaces never reach the Uri check in CanGoNext or the
            // client calls.
            set => SetProperty(ref url, value?.Trim());
        }

        public SecretServerAuthType AuthType
        {
            get => authType;
            set => SetProperty(ref authType, value);
        }

        public string Username
        {
            get => username;
            set => SetProperty(ref username, value);
        }

        public string Password
        {
            set
            {
                // The plain text is converted at once and not kept; null becomes an empty
                // password, so HasCredentials stays false.
                SecurePassword = (value ?? string.Empty).ToSecStr().ToSecureString();
                // Raised by hand because the setter assigns SecurePassword directly rather than
                // through SetProperty.
                RaisePropertyChanged(nameof(SecurePassword));
            }
        }

        public SecureString SecurePassword { get; protected set; }

        public string Domain
        {
            get => domain;
            set => SetProperty(ref domain, value);
        }

        public SecretServerTwoFactorAuthType TwoFactorAuthType
        {
            get => twoFactorAuthType;
            set => SetProperty(ref twoFactorAuthType, value);
        }

        /// <summary>
        /// Sent as second factor when filled.
        /// </summary>
        public string PinCode
        {
            get => pinCode;
            set
            {
                SetProperty(ref pinCode, value);
                // Typing a PIN switches the second factor to PinCode, and clearing it switches
                // back to None.
                TwoFactorAuthType = string.IsNullOrEmpty(value) ? SecretServerTwoFactorAuthType.None : SecretServerTwoFactorAuthType.PinCode;
            }
        }

        public bool StoreCredentials
        {
            get => storeCredentials;
            set => SetProperty(ref storeCredentials, value);
        }

        public bool DisableStoreCredentials => false;

        public bool IsLaunchAutomatically
        {
            get => isLaunchAutomatically;
            set => SetProperty(ref isLaunchAutomatically, value);
        }

        public bool IsPlatformLogin => false;

        public bool IsExternalBrowserCorrectVersion => false;

        public bool Connecting
        {
            get => connecting;
            set => SetProperty(ref connecting, value);
        }

        public abstract IMvxCommand ConnectCommand { get; }

        public IMvxCommand CancelCommand { get; }

        /// <summary>
        /// Null when no password has been typed or filled.
        /// </summary>
        protected string PlainPassword => SecurePassword?.ToSecStr().GetPlainText();

        /// <summary>
        /// Needs a non-blank user name, a non-empty password and no sign-in in progress; a null
        /// SecurePassword makes the length test false.
        /// </summary>
        protected bool HasCredentials => !string.IsNullOrWhiteSpace(Username) && SecurePassword?.Length > 0 && !Connecting;

        /// <summary>
        /// Runs a sign-in; a refusal shows the server's message and answers false.
        /// </summary>
        protected async Task<bool> Connect(Func<Task> signIn)
        {
            // Set before the call and cleared in finally, so HasCredentials and the wizard's
            // commands read false for as long as the sign-in runs, however it ends.
            Connecting = true;
            // Clears the message from an earlier attempt.
            SetError(nameof(Password), null);
            try
            {
                await signIn();
                return true;
            }
            catch (SecretServerException exception)
            {
                // Only SecretServerException is shown as a field error; any other exception
                // propagates to the caller after Connecting is reset.
                SetError(nameof(Password), exception.Message);
                return false;
            }
            finally
            {
                Connecting = false;
            }
        }

        /// <summary>
        /// Uses the property setters, so SSUrl is trimmed and change notifications are raised; a
        /// null stored password leaves SecurePassword null. The PIN is not filled.
        /// </summary>
        protected void Fill(SecretServerSettings server)
        {
            SSName = server.Name;
            SSUrl = server.Url;
            AuthType = server.AuthType;
            Username = server.UserName;
            Domain = server.Domain;
            StoreCredentials = server.StoreCredentials;
            IsLaunchAutomatically = server.IsLaunchAutomatically;
            SecurePassword = server.Password?.ToSecureString();
        }
    }

    /// <summary>
    /// Signs in to a configured server whose session is not open (the stored settings, the password typed).
    /// </summary>
    public class ConnectSecretServerDialogViewModel : ConnectSecretServerDialogViewModel<SecretServerDialogRequest>
    {
        /// <summary>
        /// The stored settings found in Prepare; they are changed and saved after a successful
        /// sign-in.
        /// </summary>
        private SecretServerSettings server;

        public ConnectSecretServerDialogViewModel(ISecretServerManager secretServerManager, ISecretServerClient secretServerClient) : base(secretServerManager, secretServerClient)
        {
            ConnectCommand = new MvxAsyncCommand(ConnectToServer, () => HasCredentials);
        }

        /// <summary>
        /// Formats the header text with the server name; with no text, the "{0}" fallback shows the
        /// name alone.
        /// </summary>
        public string Title => string.Format(GetText("TextBlock_Header") ?? "{0}", server?.Name);

        public override IMvxCommand ConnectCommand { get; }

        public override void Prepare(SecretServerDialogRequest parameter)
        {
            base.Prepare(parameter);
            // An unknown id yields blank settings, so Fill and the sign-in still have an object to
            // work on.
            server = SecretServerManager.Servers.FirstOrDefault(item => item.Id == parameter.ServerId) ?? new SecretServerSettings();
            Fill(server);
        }

        private async Task ConnectToServer()
        {
            // Read once, so the same text is used both for the sign-in and as the stored password.
            var password = PlainPassword;
            if (await Connect(() => SecretServerManager.SignIn(server.Id, password, PinCode)))
            {
                // Saves when the flag changed or is on. For example, on to on refreshes the stored
                // password, on to off saves with the flag false, and off to off skips the save.
                if (StoreCredentials != server.StoreCredentials || StoreCredentials)
                {
                    server.StoreCredentials = StoreCredentials;
                    server.Password = password.ToSecStr();
                    SecretServerManager.Save(server);
                }
                await CloseWithResponse(new SecretServerDialogResponse(server.Id));
            }
        }
    }

    /// <summary>
    /// A secret template offered by the connection wizard.
    /// </summary>
    public class TemplateItem
    {
        /// <summary>
        /// Kept as text; Finish parses it back with int.Parse.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// Wizard that adds or edits a Secret Server connection: address and name, sign-in kind,
    /// credentials (signed in to before the next step), the templates to show; Finish saves it and
    /// keeps the session.
    /// </summary>
    public abstract class ModifySecretServerDialogViewModel<TRequest> : ConnectSecretServerDialogViewModel<TRequest>
    {
        /// <summary>
        /// All loaded templates; the filtered collection holds the same instances, so IsChecked is
        /// shared between the two.
        /// </summary>
        private readonly List<TemplateItem> templates = new List<TemplateItem>();
        /// <summary>
        /// Back decrements and Next increments this value, so the enum order is the wizard's page
        /// order.
        /// </summary>
        private VaultCreatingSteps currentStep;
        private string searchSecretTemplate;
        /// <summary>
        /// Starts true, which matches an empty TemplateIds meaning that every template is checked.
        /// </summary>
        private bool selectAllTemplates = true;
        private ObservableCollection<TemplateItem> secretTemplatesFiltered = new ObservableCollection<TemplateItem>();

        protected ModifySecretServerDialogViewModel(ISecretServerManager secretServerManager, ISecretServerClient secretServerClient) : base(secretServerManager, secretServerClient)
        {
            // Available only on the credentials step, and only while HasCredentials holds.
            ConnectCommand = new MvxAsyncCommand(ConnectAndLoadTemplates, () => CurrentStep == VaultCreatingSteps.EnterCredentials && HasCredentials);
            NextCommand = new MvxAsyncCommand(Next, CanGoNext);
            // Not available on the first step or while a sign-in runs.
            BackCommand = new MvxCommand(() => CurrentStep--, () => CurrentStep > VaultCreatingSteps.EnterUrl && !Connecting);
            FinishCommand = new MvxAsyncCommand(Finish, () => CurrentStep == VaultCreatingSteps.SelectTemplates && !Connecting);
            // Writes the field directly so that SelectAllTemplates is recomputed over all
            // templates without its setter re-checking every shown item.
            SelectSecretTemplateCommand = new MvxCommand<TemplateItem>(item => SetProperty(ref selectAllTemplates, templates.All(template => template.IsChecked), nameof(SelectAllTemplates)));
        }

        /// <summary>
        /// The server's id (a new one for a new server).
        /// </summary>
        protected string ServerId { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// The templates checked when they are loaded (empty: all).
        /// </summary>
        protected List<int> TemplateIds { get; set; } = new List<int>();

        public VaultCreatingSteps CurrentStep
        {
            get => currentStep;
            set
            {
                // Clears the sign-in error on every step change, so a failure message does not
                // stay on another page.
                SetError(nameof(Password), null);
                SetProperty(ref currentStep, value);
            }
        }

        public List<SecretServerAuthType> AuthTypes { get; } = new List<SecretServerAuthType> { SecretServerAuthType.Local };

        public bool SelectAllTemplates
        {
            get => selectAllTemplates;
            set
            {
                SetProperty(ref selectAllTemplates, value);
                // Applies only to the templates the filter shows, after which the flag is
                // recomputed over all of them. With 3 templates and a filter showing 1, setting
                // true checks that one and the flag falls back to false.
                NeedToSelectLoadingItems = value;
            }
        }

        public string SearchSecretTemplate
        {
            get => searchSecretTemplate;
            set
            {
                SetProperty(ref searchSecretTemplate, value);
                // Each keystroke rebuilds the filtered collection.
                FilterTemplates();
            }
        }

        public ObservableCollection<TemplateItem> SecretTemplatesFiltered
        {
            get => secretTemplatesFiltered;
            private set => SetProperty(ref secretTemplatesFiltered, value);
        }

        /// <summary>
        /// Checks (or unchecks) the templates the filter shows.
        /// </summary>
        public bool NeedToSelectLoadingItems
        {
            // False when the filter shows nothing; otherwise true only when every shown template
            // is checked.
            get => SecretTemplatesFiltered.Count > 0 && SecretTemplatesFiltered.All(template => template.IsChecked);
            set
            {
                foreach (var template in SecretTemplatesFiltered)
                {
                    template.IsChecked = value;
                }
                SetProperty(ref selectAllTemplates, templates.All(template => template.IsChecked), nameof(SelectAllTemplates));
                // Rebuilds the collection so the view picks up the new IsChecked values, since
                // TemplateItem raises no change notifications.
                FilterTemplates();
            }
        }

        public bool IsAutoCloseBrowserLogin { get; set; }

        public IMvxCommand SelectSecretTemplateCommand { get; }

        public override IMvxCommand ConnectCommand { get; }

        public IMvxCommand NextCommand { get; }

        public IMvxCommand BackCommand { get; }

        public IMvxCommand FinishCommand { get; }

        private bool CanGoNext()
        {
            // The address must be absolute with an http or https scheme; a bare host name or any
            // other scheme blocks Next. The template step returns false, so Finish is the only way
            // out of it.
            return CurrentStep switch
            {
                VaultCreatingSteps.EnterUrl => Uri.TryCreate(SSUrl, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps),
                VaultCreatingSteps.SelectAuth => AuthTypes.Contains(AuthType),
                VaultCreatingSteps.EnterCredentials => HasCredentials,
                _ => false
            };
        }

        private async Task Next()
        {
            // On the credentials step Next performs the sign-in, which moves to the template step
            // only when it succeeds.
            if (CurrentStep == VaultCreatingSteps.EnterCredentials)
            {
                await ConnectAndLoadTemplates();
                return;
            }
            if (CurrentStep == VaultCreatingSteps.EnterUrl && string.IsNullOrWhiteSpace(SSName))
            {
                // An empty name defaults to the host of the address CanGoNext already validated.
                SSName = new Uri(SSUrl).Host;
            }
            CurrentStep++;
        }

        /// <summary>
        /// Signs in with the typed credentials and reads the server's templates; a refusal stays on this step.
        /// </summary>
        private async Task ConnectAndLoadTemplates()
        {
            // Assigned inside the sign-in lambda; Connect returns false before it is set, so past
            // the check below it holds the result.
            IReadOnlyList<SecretServerTemplate> loaded = null;
            var signedIn = await Connect(async () =>
            {
                // An empty PIN is sent as null.
                var token = await SecretServerClient.SignIn(SSUrl, Username, PlainPassword, Domain, string.IsNullOrEmpty(PinCode) ? null : PinCode);
                loaded = await SecretServerClient.GetTemplates(SSUrl, token);
            });
            if (!signedIn)
            {
                return;
            }
            templates.Clear();
            // Sorted by name. Each template is checked when TemplateIds is empty (meaning all) or
            // contains its id.
            templates.AddRange(loaded.OrderBy(template => template.Name).Select(template => new TemplateItem
            {
                Id = template.Id.ToString(),
                Name = template.Name,
                IsChecked = TemplateIds.Count == 0 || TemplateIds.Contains(template.Id)
            }));
            SetProperty(ref selectAllTemplates, templates.All(template => template.IsChecked), nameof(SelectAllTemplates));
            FilterTemplates();
            // The step change also clears any leftover password error.
            CurrentStep = VaultCreatingSteps.SelectTemplates;
        }

        private void FilterTemplates()
        {
            var search = SearchSecretTemplate?.Trim();
            // Case-insensitive substring match on the trimmed search; a blank search shows every
            // template.
            SecretTemplatesFiltered = new ObservableCollection<TemplateItem>(templates.Where(template => string.IsNullOrEmpty(search) || template.Name.Contains(search, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Saves the server (the checked templates; all of them are kept as none) and signs in to it.
        /// </summary>
        private async Task Finish()
        {
            var password = PlainPassword;
            var server = new SecretServerSettings
            {
                Id = ServerId,
                Name = SSName,
                Url = SSUrl,
                AuthType = AuthType,
                UserName = Username,
                Domain = Domain,
                Password = password.ToSecStr(),
                StoreCredentials = StoreCredentials,
                IsLaunchAutomatically = IsLaunchAutomatically,
                TemplateIds = templates.All(template => template.IsChecked) ? new List<int>() : templates.Where(template => template.IsChecked).Select(template => int.Parse(template.Id)).ToList()
            };
            // Saved before the sign-in, so the settings are kept even when the sign-in fails and
            // the dialog stays open with the error.
            SecretServerManager.Save(server);
            if (await Connect(() => SecretServerManager.SignIn(server.Id, password, PinCode)))
            {
                await CloseWithResponse(new SecretServerDialogResponse(server.Id));
            }
        }
    }

    public class CreateSecretServerDialogViewModel : ModifySecretServerDialogViewModel<CreateSecretServerRequest>
    {
        public CreateSecretServerDialogViewModel(ISecretServerManager secretServerManager, ISecretServerClient secretServerClient) : base(secretServerManager, secretServerClient)
        {
        }
    }

    public class EditSecretServerDialogViewModel : ModifySecretServerDialogViewModel<SecretServerDialogRequest>
    {
        public EditSecretServerDialogViewModel(ISecretServerManager secretServerManager, ISecretServerClient secretServerClient) : base(secretServerManager, secretServerClient)
        {
        }

        public override void Prepare(SecretServerDialogRequest parameter)
        {
            base.Prepare(parameter);
            // An unknown id leaves the new GUID and an empty form, so the wizard behaves like a
            // create.
            var server = SecretServerManager.Servers.FirstOrDefault(item => item.Id == parameter.ServerId);
            if (server != null)
            {
                ServerId = server.Id;
                // Null stored ids become empty, meaning that every template is checked.
                TemplateIds = server.TemplateIds ?? new List<int>();
                Fill(server);
            }
        }
    }

    /// <summary>
    /// Asks whether to reconnect to a Secret Server whose session was lost; Reconnect signs in
    /// again with the stored credentials (or asks for them) and stays open while that fails.
    /// </summary>
    public class ReconnectingSecretServerDialogViewModel : DialogViewModelBase<ReconnectingSecretServerDialogRequest, ReconnectingSecretServerDialogResponse>
    {
        private readonly ISecretServerManager secretServerManager;
        private SecretServerSettings server;

        public ReconnectingSecretServerDialogViewModel(ISecretServerManager secretServerManager)
        {
            this.secretServerManager = secretServerManager;
            ReconnectCommand = new MvxAsyncCommand(Reconnect);
            CancelCommand = new MvxCommand(() => CloseWithResponse(new ReconnectingSecretServerDialogResponse(false)));
        }

        public string Title => string.Format(GetText("TextBlock_Header") ?? "{0}", server?.Name);

        public IMvxCommand ReconnectCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(ReconnectingSecretServerDialogRequest parameter)
        {
            base.Prepare(parameter);
            // An unknown id gets blank settings with that id; their password is null, so Reconnect
            // opens the sign-in form.
            server = secretServerManager.Servers.FirstOrDefault(item => item.Id == parameter.ServerId) ?? new SecretServerSettings { Id = parameter.ServerId };
        }

        private async Task Reconnect()
        {
            // With no stored password the user types credentials in the connect dialog; a null
            // response, as from Cancel there, leaves this dialog open.
            if (server.Password == null)
            {
                var response = await NavigationService.Navigate<ConnectSecretServerDialogViewModel, SecretServerDialogRequest, SecretServerDialogResponse>(new SecretServerDialogRequest(server.Id));
                if (response != null)
                {
                    await CloseWithResponse(new ReconnectingSecretServerDialogResponse(true));
                }
                return;
            }
            try
            {
                // The manager signs in from the id alone.
                await secretServerManager.SignIn(server.Id);
                await CloseWithResponse(new ReconnectingSecretServerDialogResponse(true));
            }
            catch (SecretServerException exception)
            {
                // A refused sign-in is only logged, and the dialog stays open so Reconnect can be
                // tried again; other exceptions propagate.
                Logger.LogWarning("Reconnecting to {Name} failed: {Message}", server.Name, exception.Message);
            }
        }
    }
}
