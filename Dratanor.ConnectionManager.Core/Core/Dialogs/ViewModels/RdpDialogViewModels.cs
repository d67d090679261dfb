/*
 * Backs the RDP connection dialogs: create, edit, bulk edit, and the choice of shared local
 * drives. The create dialog copies a connection model into flat properties (LoadSettings),
 * validates on Save, writes the properties back (ApplySettings) and stores the connection. The
 * edit dialog reuses that flow but loads and updates an existing connection. Bulk edit wraps each
 * setting in a BulkField built from all selected connections and writes only fields that are open
 * for editing and hold a value. Drive sharing is a three-state value: all drives, no drives, or
 * the list chosen in the drives dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.Utils;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Creates an RDP connection with its credentials in the folder of the request, starting from
    /// the defaults for new RDP connections.
    /// </summary>
    public class CreateRdpSecretDialogViewModel : RepositoryEntityDialogViewModel<RdpSecretRequest, RdpSecretResponse>
    {
        /// <summary>
        /// Backs IsLocalDrivesEnabled; localDrives holds the chosen drives and is saved only while
        /// this is null.
        /// </summary>
        private bool? isLocalDrivesEnabled;
        private List<string> localDrives;

        /// <summary>
        /// CustomizeDrives is async because it waits for the drives dialog to close.
        /// </summary>
        public CreateRdpSecretDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
            SaveCommand = new MvxCommand(Save);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
            CustomizeDrivesCommand = new MvxAsyncCommand(CustomizeDrives);
        }

        public string ConnectionName { get; set; }

        public string ComputerName { get; set; }

        public string Port { get; set; }

        /// <summary>
        /// Every desktop size and colour depth, in the order of their values.
        /// </summary>
        public IList<DesktopSize> DesktopSizes { get; } = Enum.GetValues<DesktopSize>();

        public IList<ColorDepth> ColorDepths { get; } = Enum.GetValues<ColorDepth>();

        public DesktopSize SelectedDesktopSize { get; set; }

        public bool IsAutoExpand { get; set; }

        public ColorDepth SelectedColorDepth { get; set; }

        public bool RunAsAdmin { get; set; }

        public bool IsLocalClipboardEnabled { get; set; }

        /// <summary>
        /// All local drives are shared (true), none (false) or those chosen in the local drives
        /// dialog (null).
        /// </summary>
        public bool? IsLocalDrivesEnabled
        {
            get => isLocalDrivesEnabled;
            set => SetProperty(ref isLocalDrivesEnabled, value);
        }

        public bool IsLocalPrinterEnabled { get; set; }

        public bool IsLocalSmartCardsEnabled { get; set; }

        public bool RemapMacShortcutsToWindows { get; set; }

        public AudioResources Audio { get; set; }

        public bool IsRecordAudio { get; set; }

        public bool IsWebAuthnRedirectionEnabled { get; set; }

        public IMvxCommand SaveCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public IMvxCommand CustomizeDrivesCommand { get; }

        /// <summary>
        /// The connection model the dialog writes into when it saves.
        /// </summary>
        protected RdpSecret RdpSecret { get; set; }

        public override void Prepare(RdpSecretRequest parameter)
        {
            base.Prepare(parameter);
            // Load fills the properties and credentials first; LoadParentCredentials runs after
            // it, once ParentFolderId is set.
            Load(parameter);
            LoadParentCredentials();
        }

        /// <summary>
        /// The drives setting of a connection as the dialogs show it (see IsLocalDrivesEnabled).
        /// </summary>
        internal static bool? LocalDrivesState(RdpSecret rdpSecret)
        {
            // Disabled gives false, enabled with a list gives null, and enabled with an empty list
            // gives true. For example, enabled with ["C:"] shows as chosen drives, and enabled
            // with [] as all drives.
            return !rdpSecret.IsLocalDrivesEnabled ? false : rdpSecret.LocalDrives.Count > 0 ? null : true;
        }

        protected virtual void Load(RdpSecretRequest parameter)
        {
            ParentFolderId = parameter.ParentFolderId;
            // A new connection inside a folder inherits the folder's credentials; one at the top
            // level starts without credentials.
            SelectedCredential = ParentFolderId != null ? CredentialsType.Inherit : CredentialsType.None;
            RdpSecret = new RdpSecret();
            // Defaults come from the user's saved RDP settings; without them, a blank model with
            // port 3389 is used.
            LoadSettings(DefaultUserSettings.RdpSettings ?? new RdpSecret { Port = "3389" });
        }

        protected void LoadSettings(RdpSecret rdpSecret)
        {
            ComputerName = rdpSecret.ComputerName;
            Port = rdpSecret.Port;
            SelectedDesktopSize = rdpSecret.DesktopSize;
            IsAutoExpand = rdpSecret.AutoExpand;
            SelectedColorDepth = rdpSecret.ColorDepth;
            RunAsAdmin = rdpSecret.RunAsAdmin;
            IsLocalClipboardEnabled = rdpSecret.IsLocalClipboardEnabled;
            IsLocalDrivesEnabled = LocalDrivesState(rdpSecret);
            // Copied, so choosing drives in the dialog does not touch the source model's list
            // before Save.
            localDrives = rdpSecret.LocalDrives.ToList();
            IsLocalPrinterEnabled = rdpSecret.IsPrinterRedirectionEnabled;
            IsLocalSmartCardsEnabled = rdpSecret.IsSmartCardRedirectionEnabled;
            RemapMacShortcutsToWindows = rdpSecret.RemapMacShortcutsToWindows;
            Audio = rdpSecret.Audio;
            IsRecordAudio = rdpSecret.IsRecordAudio;
            IsWebAuthnRedirectionEnabled = rdpSecret.IsWebAuthnRedirectionEnabled;
        }

        private void ApplySettings()
        {
            // Runs only after Save's checks pass. The computer name is trimmed here, while the
            // port is stored as typed.
            RdpSecret.ComputerName = ComputerName.Trim();
            RdpSecret.Port = Port;
            RdpSecret.DesktopSize = SelectedDesktopSize;
            RdpSecret.AutoExpand = IsAutoExpand;
            RdpSecret.ColorDepth = SelectedColorDepth;
            RdpSecret.RunAsAdmin = RunAsAdmin;
            RdpSecret.IsLocalClipboardEnabled = IsLocalClipboardEnabled;
            // Null (chosen drives) and true both enable drives, and only null keeps the list. For
            // example, null with ["C:"] saves enabled with ["C:"], while true saves enabled with
            // an empty list.
            RdpSecret.IsLocalDrivesEnabled = IsLocalDrivesEnabled != false;
            RdpSecret.LocalDrives = IsLocalDrivesEnabled == null ? localDrives : new List<string>();
            RdpSecret.IsPrinterRedirectionEnabled = IsLocalPrinterEnabled;
            RdpSecret.IsSmartCardRedirectionEnabled = IsLocalSmartCardsEnabled;
            RdpSecret.RemapMacShortcutsToWindows = RemapMacShortcutsToWindows;
            RdpSecret.Audio = Audio;
            RdpSecret.IsRecordAudio = IsRecordAudio;
            RdpSecret.IsWebAuthnRedirectionEnabled = IsWebAuthnRedirectionEnabled;
        }

        /// <summary>
        /// Keeps the connection (the settings are in RdpSecret by now).
        /// </summary>
        protected virtual LocalSecret SaveSecret()
        {
            // The store adds the connection first; credentials are applied to the returned entity
            // and written by a second update.
            var secret = Store.AddSecret(ParentFolderId, new LocalSecret { Name = ConnectionName.Trim(), Type = SecretType.RDP, Secret = RdpSecret });
            ApplyCredentials(secret);
            Store.Update(secret);
            return secret;
        }

        private void Save()
        {
            // Every field is checked, so that each wrong one is marked.
            var valid = Require(nameof(ConnectionName), ConnectionName, "NameRequired");
            valid &= Require(nameof(ComputerName), ComputerName, "HostRequired");
            valid &= RequirePort(nameof(Port), Port);
            // Nothing is written or stored while any check fails; the marked fields stay open for
            // correction.
            if (!valid)
            {
                return;
            }
            ApplySettings();
            // A create answers with the single new id.
            CloseWithResponse(new RdpSecretResponse(new[] { SaveSecret().Id }));
        }

        /// <summary>
        /// Chooses the drives to share: the ones chosen are shared, or none when none is.
        /// </summary>
        private async Task CustomizeDrives()
        {
            // The current list is offered as the starting selection.
            var response = await NavigationService.Navigate<LocalDrivesDialogViewModel, LocalDrivesRequest, LocalDrivesResponse>(new LocalDrivesRequest(localDrives));
            if (response == null)
            {
                // A cancelled drives dialog answers null and leaves the setting unchanged.
                return;
            }
            localDrives = response.Drives.ToList();
            // Ticking nothing switches drives off rather than sharing all of them: ["C:", "D:"]
            // sets null, while [] sets false.
            IsLocalDrivesEnabled = localDrives.Count > 0 ? null : false;
        }
    }

    /// <summary>
    /// Changes an RDP connection: its name, settings and credentials.
    /// </summary>
    public class EditRdpSecretDialogViewModel : CreateRdpSecretDialogViewModel
    {
        /// <summary>
        /// The connection being edited; Load finds it and SaveSecret updates it.
        /// </summary>
        private LocalSecret secret;

        public EditRdpSecretDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
        }

        protected override void Load(RdpSecretRequest parameter)
        {
            // The request must name exactly one entity, or Single throws. The entity is cast to
            // LocalSecret and its Secret to RdpSecret.
            secret = (LocalSecret)Store.Find(parameter.EntityIds.Single());
            // Null when the store finds no parent folder.
            ParentFolderId = Store.FindParent(secret.Id)?.Id;
            ConnectionName = secret.Name;
            LoadCredentials(secret);
            // ApplySettings later writes into this model read from the connection, not into a new
            // one.
            RdpSecret = (RdpSecret)secret.Secret;
            LoadSettings(RdpSecret);
        }

        /// <summary>
        /// Unlike the create path, nothing is added to the store: this sets only the name and
        /// credentials and updates the existing entity.
        /// </summary>
        protected override LocalSecret SaveSecret()
        {
            secret.Name = ConnectionName.Trim();
            ApplyCredentials(secret);
            Store.Update(secret);
            return secret;
        }
    }

    /// <summary>
    /// Changes the settings and credentials of several RDP connections at once: only the fields
    /// switched on for editing that hold a value are written.
    /// </summary>
    public class BulkEditRdpSecretsDialogViewModel : BulkItemsDialogViewModel<RdpSecretRequest, RdpSecretResponse>
    {
        public BulkEditRdpSecretsDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
            SaveCommand = new MvxCommand(Save);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public int ConnectionsCount => Entities.Count;

        public IList<DesktopSize> DesktopSizes { get; } = Enum.GetValues<DesktopSize>();

        public IList<ColorDepth> ColorDepths { get; } = Enum.GetValues<ColorDepth>();

        public BulkField<string> ComputerName { get; private set; }

        public BulkField<string> Port { get; private set; }

        public BulkField<DesktopSize?> SelectedDesktopSize { get; private set; }

        public BulkField<bool?> IsAutoExpand { get; private set; }

        public BulkField<ColorDepth?> SelectedColorDepth { get; private set; }

        public BulkField<bool?> RunAsAdmin { get; private set; }

        public BulkField<bool?> IsLocalClipboardEnabled { get; private set; }

        /// <summary>
        /// True: all drives, false: none; null leaves each connection's drives as they are.
        /// </summary>
        public BulkField<bool?> IsLocalDrivesEnabled { get; private set; }

        public BulkField<bool?> IsLocalPrinterEnabled { get; private set; }

        public BulkField<bool?> IsLocalSmartCardsEnabled { get; private set; }

        public BulkField<bool?> RemapMacShortcutsToWindows { get; private set; }

        public BulkField<AudioResources?> Audio { get; private set; }

        public BulkField<bool?> IsRecordAudio { get; private set; }

        /// <summary>
        /// The local devices (clipboard, drives, printers, smart cards) take part in the save.
        /// </summary>
        public bool CanEditOptions { get; set; }

        public IMvxCommand SaveCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(RdpSecretRequest parameter)
        {
            base.Prepare(parameter);
            // Each lambda reads one setting from a connection; Shared combines the results over
            // the selected connections.
            ComputerName = Shared(entity => RdpSecretOf(entity).ComputerName);
            Port = Shared(entity => RdpSecretOf(entity).Port);
            // Value settings are wrapped as nullable so the field can also hold null, which Save
            // treats as no value to write.
            SelectedDesktopSize = Shared(entity => (DesktopSize?)RdpSecretOf(entity).DesktopSize);
            IsAutoExpand = Shared(entity => (bool?)RdpSecretOf(entity).AutoExpand);
            SelectedColorDepth = Shared(entity => (ColorDepth?)RdpSecretOf(entity).ColorDepth);
            RunAsAdmin = Shared(entity => (bool?)RdpSecretOf(entity).RunAsAdmin);
            IsLocalClipboardEnabled = Shared(entity => (bool?)RdpSecretOf(entity).IsLocalClipboardEnabled);
            // Uses the same three-state mapping as the single dialogs, so connections with chosen
            // drives yield null for this field.
            IsLocalDrivesEnabled = Shared(entity => CreateRdpSecretDialogViewModel.LocalDrivesState(RdpSecretOf(entity)));
            IsLocalPrinterEnabled = Shared(entity => (bool?)RdpSecretOf(entity).IsPrinterRedirectionEnabled);
            IsLocalSmartCardsEnabled = Shared(entity => (bool?)RdpSecretOf(entity).IsSmartCardRedirectionEnabled);
            RemapMacShortcutsToWindows = Shared(entity => (bool?)RdpSecretOf(entity).RemapMacShortcutsToWindows);
            Audio = Shared(entity => (AudioResources?)RdpSecretOf(entity).Audio);
            IsRecordAudio = Shared(entity => (bool?)RdpSecretOf(entity).IsRecordAudio);
        }

        private static RdpSecret RdpSecretOf(LocalEntity entity)
        {
            // Both casts throw InvalidCastException for an entity that is not a LocalSecret, or
            // that holds another secret type.
            return (RdpSecret)((LocalSecret)entity).Secret;
        }

        /// <summary>
        /// Writes the value of a field that takes part in the save and holds one.
        /// </summary>
        private static void Write<T>(BulkField<T?> field, bool canEdit, Action<T> write) where T : struct
        {
            // A field that is switched off, or switched on but null, leaves the connection's value
            // as it is; for example, Audio switched on with null writes nothing.
            if (canEdit && field.Value.HasValue)
            {
                write(field.Value.Value);
            }
        }

        private void Save()
        {
            // Strings cannot go through Write, which takes value types only, so they are checked
            // here; a null value counts as not edited.
            var editComputerName = ComputerName.CanEdit && ComputerName.Value != null;
            var editPort = Port.CanEdit && Port.Value != null;
            // Old errors are cleared first, because Require and RequirePort run only for edited
            // fields below.
            SetError(nameof(ComputerName), null);
            SetError(nameof(Port), null);
            // || short-circuits, so a field that is not being edited is never validated.
            var valid = !editComputerName || Require(nameof(ComputerName), ComputerName.Value, "HostRequired");
            valid &= !editPort || RequirePort(nameof(Port), Port.Value);
            if (!valid)
            {
                return;
            }
            // Validation finishes before the loop starts, so a failed check writes to no
            // connection.
            foreach (var entity in Entities)
            {
                var rdpSecret = RdpSecretOf(entity);
                if (editComputerName)
                {
                    // Trimmed as in the single dialogs; the port is written as entered.
                    rdpSecret.ComputerName = ComputerName.Value.Trim();
                }
                if (editPort)
                {
                    rdpSecret.Port = Port.Value;
                }
                Write(SelectedDesktopSize, SelectedDesktopSize.CanEdit, value => rdpSecret.DesktopSize = value);
                Write(IsAutoExpand, IsAutoExpand.CanEdit, value => rdpSecret.AutoExpand = value);
                Write(SelectedColorDepth, SelectedColorDepth.CanEdit, value => rdpSecret.ColorDepth = value);
                Write(RunAsAdmin, RunAsAdmin.CanEdit, value => rdpSecret.RunAsAdmin = value);
                // The four local device settings follow CanEditOptions instead of their own
                // CanEdit.
                Write(IsLocalClipboardEnabled, CanEditOptions, value => rdpSecret.IsLocalClipboardEnabled = value);
                Write(IsLocalDrivesEnabled, CanEditOptions, value =>
                {
                    rdpSecret.IsLocalDrivesEnabled = value;
                    // Writing true or false also clears any chosen drives, so a connection that
                    // shared certain drives now shares all or none.
                    rdpSecret.LocalDrives = new List<string>();
                });
                Write(IsLocalPrinterEnabled, CanEditOptions, value => rdpSecret.IsPrinterRedirectionEnabled = value);
                Write(IsLocalSmartCardsEnabled, CanEditOptions, value => rdpSecret.IsSmartCardRedirectionEnabled = value);
                Write(RemapMacShortcutsToWindows, RemapMacShortcutsToWindows.CanEdit, value => rdpSecret.RemapMacShortcutsToWindows = value);
                Write(Audio, Audio.CanEdit, value => rdpSecret.Audio = value);
                Write(IsRecordAudio, IsRecordAudio.CanEdit, value => rdpSecret.IsRecordAudio = value);
                // Credentials are applied and each connection is updated on its own, whichever
                // fields changed.
                ApplyCredentials(entity);
                Store.Update(entity);
            }
            // Answers with the ids of every connection in the edit.
            CloseWithResponse(new RdpSecretResponse(Entities.Select(entity => entity.Id)));
        }
    }

    /// <summary>
    /// Chooses which drives of this computer an RDP connection shares. The view lists the drives
    /// (Drives); SharedDrives holds the ones ticked.
    /// </summary>
    public class LocalDrivesDialogViewModel : DialogViewModelBase<LocalDrivesRequest, LocalDrivesResponse>
    {
        public LocalDrivesDialogViewModel()
        {
            // Each tick sends the drive name through CheckCommand.
            CheckCommand = new MvxCommand<string>(Check);
            // Answers the SharedDrives collection itself; the create dialog copies it with ToList.
            FinishCommand = new MvxCommand(() => CloseWithResponse(new LocalDrivesResponse(SharedDrives)));
            // A null answer tells CustomizeDrives to keep its list.
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        /// <summary>
        /// The drives of this computer that the view offers.
        /// </summary>
        public List<string> Drives { get; set; }

        /// <summary>
        /// An MvxObservableCollection raises a change notice on each add and remove.
        /// </summary>
        public MvxObservableCollection<string> SharedDrives { get; } = new MvxObservableCollection<string>();

        public IMvxCommand<string> CheckCommand { get; }

        public IMvxCommand FinishCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(LocalDrivesRequest parameter)
        {
            base.Prepare(parameter);
            // Starts from the drives already chosen; Drives itself is not filled here.
            SharedDrives.AddRange(parameter.Drives);
        }

        /// <summary>
        /// Ticks a drive, or unticks it when it is ticked.
        /// </summary>
        private void Check(string drive)
        {
            // Remove returns false when the drive was not ticked, and then the drive is ticked, so
            // a ticked "C:" becomes unticked and an unticked one becomes ticked.
            if (!SharedDrives.Remove(drive))
            {
                SharedDrives.Add(drive);
            }
        }
    }
}
