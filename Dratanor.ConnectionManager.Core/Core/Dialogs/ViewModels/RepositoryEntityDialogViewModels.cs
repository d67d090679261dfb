using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Security;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.Utils;
using Dratanor.ConnectionManager.Core.Localization;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.LocalStorage;
using Dratanor.ConnectionManager.SecureStrings;
using MvvmCross;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// What the dialogs on entries of the local repository share: the store, the folder the entries
    /// lie in, the credentials that folder passes on, and the validation messages.
    /// </summary>
    public abstract class RepositoryEntityDialogViewModelBase<TRequest, TResponse> : DialogViewModelBase<TRequest, TResponse>
        where TRequest : RepositoryEntityRequest
        where TResponse : class
    {
        protected RepositoryEntityDialogViewModelBase(ILocalRepositoryStore store, IAppSettings appSettings)
        {
            Store = store;
            AppSettings = appSettings;
            SelectSecretCommand = new MvxAsyncCommand(SelectSecret);
        }

        /// <summary>
        /// Maps a secret picked on a Secret Server: the credentials become that secret's.
        /// </summary>
        private async Task SelectSecret()
        {
            var picked = await NavigationService.Navigate<SelectSecretServerSecretDialogViewModel, DummyRequest, SelectSecretServerSecretResponse>(new DummyRequest()).ConfigureAwait(true);
            if (picked != null)
            {
                MapSecret(picked.Name, picked.SecretId);
                RaisePropertyChanged("SecretName");
            }
        }

        /// <summary>
        /// Takes the picked secret (its name and "server/secret/id") as the credentials.
        /// </summary>
        protected abstract void MapSecret(string name, string secretId);

        protected ILocalRepositoryStore Store { get; }

        protected IAppSettings AppSettings { get; }

        /// <summary>
        /// The defaults for new connections: those saved in the global settings, else the platform's.
        /// </summary>
        protected UserSettings DefaultUserSettings => Mvx.IoCProvider.Resolve<IConfigurationManager>().UserSettings ?? AppSettings.DefaultUserSettings;

        /// <summary>
        /// Folder of the entries (null: the root of the local repository).
        /// </summary>
        protected string ParentFolderId { get; set; }

        /// <summary>
        /// Path of the folder that passes its credentials on ("" when none does).
        /// </summary>
        public string ParentFolderCredentialsPath { get; private set; } = string.Empty;

        /// <summary>
        /// The user name (or mapped secret) passed on; null when none.
        /// </summary>
        public string ParentFolderCredentialsValue { get; private set; }

        public string ParentFolderCredentialsHeader => ParentFolderCredentialsValue != null ? GetText("TextBlock_Credential") : string.Empty;

        /// <summary>
        /// The policy does not allow keeping credentials with local entries.
        /// </summary>
        public bool DisableStoreCredentials => !AppSettings.IsSavingCredentialsForLocalSecretsAllowed;

        public IMvxCommand SelectSecretCommand { get; }

        /// <summary>
        /// "Root/Folder/Sub" for the folder (the repository's name alone for the root).
        /// </summary>
        protected string FolderPath(string folderId)
        {
            var names = new List<string> { GetRepositoryName() };
            if (folderId != null)
            {
                names.AddRange(Store.GetPath(folderId).Select(folder => folder.Name));
                names.Add(Store.Find(folderId)?.Name);
            }
            return string.Join("/", names);
        }

        /// <summary>
        /// Reads what the folder of the entries passes on to an entry that inherits.
        /// </summary>
        protected void LoadParentCredentials()
        {
            var source = ParentFolderId == null ? null : Store.ResolveCredentials(ParentFolderId);
            ParentFolderCredentialsPath = source == null ? string.Empty : FolderPath(source.Id);
            ParentFolderCredentialsValue = source == null ? null : source.CredentialsType == CredentialsType.Secret ? source.SecretName : source.UserName ?? string.Empty;
        }

        protected string ErrorText(string key)
        {
            return Mvx.IoCProvider.Resolve<ILocalization>().GetErrorMessageText(key);
        }

        /// <summary>
        /// Checks that a required text is there; records or clears the member's error.
        /// </summary>
        protected bool Require(string propertyName, string value, string errorKey)
        {
            SetError(propertyName, string.IsNullOrWhiteSpace(value) ? ErrorText(errorKey) : null);
            return !string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Checks that a port is a number from 1 to 65535.
        /// </summary>
        protected bool RequirePort(string propertyName, string port)
        {
            var valid = int.TryParse(port, out var number) && number >= 1 && number <= 65535;
            SetError(propertyName, valid ? null : ErrorText("PortInvalid"));
            return valid;
        }

        private string GetRepositoryName()
        {
            return Mvx.IoCProvider.Resolve<Interfaces.IRepositoryTreeManager>().LocalRepository?.Name ?? string.Empty;
        }
    }

    /// <summary>
    /// A dialog on one entry of the local repository with its credentials block: none, a local user
    /// name and password, those of the folder above, or a mapped secret.
    /// </summary>
    public abstract class RepositoryEntityDialogViewModel<TRequest, TResponse> : RepositoryEntityDialogViewModelBase<TRequest, TResponse>
        where TRequest : RepositoryEntityRequest
        where TResponse : class
    {
        private SecStr password;
        private string secretId;

        protected RepositoryEntityDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
        }

        protected override void MapSecret(string name, string secretId)
        {
            (SecretName, this.secretId, SelectedCredential) = (name, secretId, CredentialsType.Secret);
        }

        public CredentialsType SelectedCredential { get; set; }

        public string UserName { get; set; }

        public string Password
        {
            set => password = string.IsNullOrEmpty(value) ? null : value.ToSecStr();
        }

        public SecureString SecurePassword => password.ToSecureString();

        /// <summary>
        /// Name of the mapped secret; "" when none.
        /// </summary>
        public string SecretName { get; protected set; } = string.Empty;

        /// <summary>
        /// Fills the credentials block from a stored entry.
        /// </summary>
        protected void LoadCredentials(LocalEntity entity)
        {
            SelectedCredential = entity.CredentialsType;
            UserName = entity.UserName;
            password = entity.Password;
            SecretName = entity.SecretName ?? string.Empty;
            secretId = entity.SecretId;
        }

        /// <summary>
        /// Writes the credentials block into an entry; only what its type uses is kept.
        /// </summary>
        protected void ApplyCredentials(LocalEntity entity)
        {
            var local = SelectedCredential == CredentialsType.Local && !DisableStoreCredentials;
            entity.CredentialsType = SelectedCredential;
            entity.UserName = local ? UserName : null;
            entity.Password = local ? password : null;
            entity.SecretName = SelectedCredential == CredentialsType.Secret ? SecretName : null;
            entity.SecretId = SelectedCredential == CredentialsType.Secret ? secretId : null;
        }
    }

    /// <summary>
    /// A dialog on several entries of the local repository at once, with the bulk credentials
    /// block: each field starts with the value the entries share (null when they differ) and only
    /// changed fields are written, when EditCredentials is on.
    /// </summary>
    public abstract class BulkItemsDialogViewModel<TRequest, TResponse> : RepositoryEntityDialogViewModelBase<TRequest, TResponse>
        where TRequest : RepositoryEntityRequest
        where TResponse : class
    {
        private string secretId;

        protected BulkItemsDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
        }

        protected override void MapSecret(string name, string secretId)
        {
            (SecretName.Value, this.secretId, CredentialType.Value) = (name, secretId, CredentialsType.Secret);
        }

        protected List<LocalEntity> Entities { get; private set; } = new List<LocalEntity>();

        public BulkField<CredentialsType?> CredentialType { get; private set; } = new BulkField<CredentialsType?>();

        public BulkField<string> UserName { get; private set; } = new BulkField<string>();

        public BulkField<SecStr> Password { get; private set; } = new BulkField<SecStr>();

        public BulkField<string> SecretName { get; private set; } = new BulkField<string>();

        public bool EditCredentials { get; set; }

        public override void Prepare(TRequest parameter)
        {
            base.Prepare(parameter);
            Entities = parameter.EntityIds.Select(Store.Find).Where(entity => entity != null).ToList();
            // The entries' folder when they share one: it is the one that passes credentials on.
            var parents = parameter.EntityIds.Select(id => Store.FindParent(id)?.Id).Distinct().ToList();
            ParentFolderId = parents.Count == 1 ? parents[0] : null;
            LoadParentCredentials();
            CredentialType = Shared(entity => (CredentialsType?)entity.CredentialsType);
            UserName = Shared(entity => entity.UserName);
            Password = Shared(entity => entity.Password);
            SecretName = Shared(entity => entity.SecretName);
        }

        /// <summary>
        /// A field holding the value every entry has, or null with a "multiple values" placeholder.
        /// </summary>
        protected BulkField<T> Shared<T>(System.Func<LocalEntity, T> read)
        {
            var values = Entities.Select(read).Distinct().ToList();
            return values.Count == 1 ? new BulkField<T>(values[0], values[0] is SecStr secret ? new string('•', secret.Length) : values[0]?.ToString()) : new BulkField<T>(default, GetText("TextBlock_MultipleValuesSelected"));
        }

        /// <summary>
        /// Writes the changed credential fields into every entry (when EditCredentials is on).
        /// </summary>
        protected void ApplyCredentials(LocalEntity entity)
        {
            if (!EditCredentials)
            {
                return;
            }
            if (CredentialType.HasChanges && CredentialType.Value.HasValue)
            {
                entity.CredentialsType = CredentialType.Value.Value;
            }
            if (UserName.HasChanges && !DisableStoreCredentials)
            {
                entity.UserName = UserName.Value;
            }
            if (Password.HasChanges && !DisableStoreCredentials)
            {
                entity.Password = Password.Value;
            }
            if (SecretName.HasChanges)
            {
                (entity.SecretName, entity.SecretId) = (SecretName.Value, secretId);
            }
        }
    }
}
