/*
 * Creates, edits and bulk-edits SSH connections kept in the local repository store. The create
 * dialog fills its fields from the default user settings in Prepare, validates them in Save,
 * writes them into a new SshSecret through WriteTo and stores the entry through SaveEntry. The
 * edit dialog reuses Load and WriteTo but reads and updates one existing entry. The four terminal
 * colours and the preset choice keep each other in step through PresetChanged and ColorChanged.
 * The bulk dialog builds one field per setting from the selected connections and writes only the
 * fields marked for editing into each of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.Utils;
using Dratanor.ConnectionManager.Core.Structures;
using Dratanor.ConnectionManager.LocalStorage;
using Dratanor.ConnectionManager.SecureStrings;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Creates an SSH connection in the folder of the request: host, port, credentials, terminal
    /// character set, font and colours, private key and tunnels.
    /// </summary>
    public class CreateSshSecretDialogViewModel : RepositoryEntityDialogViewModel<SshSecretRequest, SshSecretResponse>
    {
        /// <summary>
        /// The font sizes the terminal offers.
        /// </summary>
        internal static readonly int[] SshFontSizes = { 9, 10, 11, 12, 13, 14, 16, 18, 20, 24 };

        /// <summary>
        /// ApplyPreset and PresetOf number these presets from 1, with 0 meaning that no preset
        /// matches.
        /// </summary>
        internal static readonly SshTerminalColors[] Presets = { SshTerminalColors.DefaultPreset };

        private SecStr passphrase;
        /// <summary>
        /// Null until AddTunnel runs and again after each Save; empty after a tunnel was added;
        /// otherwise the refusal text. ErrorMessage reads it first.
        /// </summary>
        private string tunnelErrorMessage;
        /// <summary>
        /// True while ApplyPreset writes the four colours. Without it, the first colour written
        /// would make ColorChanged recompute the preset from half-changed colours and overwrite the
        /// choice.
        /// </summary>
        private bool loadingPreset;

        public CreateSshSecretDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
            PresetColors = new Preset(new List<string> { GetText("TextBlock_DefaultPreset") }, PresetChanged);
            BackgroundColor = new Observable<string>(null, ColorChanged);
            BoldColor = new Observable<string>(null, ColorChanged);
            ForegroundColor = new Observable<string>(null, ColorChanged);
            UnderlinedColor = new Observable<string>(null, ColorChanged);
            // TunnelsCount is derived from the collection, so every add, remove or replace
            // announces it.
            Tunnels.CollectionChanged += (sender, e) => RaisePropertyChanged(nameof(TunnelsCount));
            AddTunnelCommand = new MvxCommand(AddTunnel);
            RemoveTunnelCommand = new MvxCommand<SshTunnel>(tunnel => Tunnels.Remove(tunnel));
            SaveCommand = new MvxCommand(Save);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public string ConnectionName { get; set; }

        public string ComputerName { get; set; }

        public string Port { get; set; } = "22";

        public string SelectedCharacterSet { get; set; }

        public string SelectedFont { get; set; }

        public int SelectedFontSize { get; set; }

        public int[] FontSizes => SshFontSizes;

        /// <summary>
        /// The connection keeps colours of its own (else the terminal takes the default ones).
        /// </summary>
        public Observable<bool> CustomColors { get; } = new Observable<bool>();

        /// <summary>
        /// The preset the four colours match; choosing one loads its colours.
        /// </summary>
        public Preset PresetColors { get; }

        public Observable<string> BackgroundColor { get; }

        public Observable<string> BoldColor { get; }

        public Observable<string> ForegroundColor { get; }

        public Observable<string> UnderlinedColor { get; }

        public string PrivateKeyFile { get; set; }

        public string Passphrase
        {
            // Write-only. An empty entry stores null, so clearing the field removes the passphrase
            // rather than saving an empty one.
            set => passphrase = string.IsNullOrEmpty(value) ? null : value.ToSecStr();
        }

        public SecureString SecurePassphrase => passphrase.ToSecureString();

        public MvxObservableCollection<SshTunnel> Tunnels { get; } = new MvxObservableCollection<SshTunnel>();

        /// <summary>
        /// Empty with no tunnels, otherwise the count in brackets, e.g. "(3)" for three tunnels.
        /// </summary>
        public string TunnelsCount => Tunnels.Count == 0 ? string.Empty : $"({Tunnels.Count})";

        /// <summary>
        /// The tunnel that AddTunnelCommand adds.
        /// </summary>
        public string LocalPort { get; set; }

        public string DestinationServer { get; set; }

        public string DestinationPort { get; set; }

        /// <summary>
        /// After adding a tunnel, why it was refused ("" when it was added); else the message of
        /// the first error of the connection.
        /// </summary>
        public new string ErrorMessage => tunnelErrorMessage ?? base.ErrorMessage;

        public IMvxCommand AddTunnelCommand { get; }

        public IMvxCommand<SshTunnel> RemoveTunnelCommand { get; }

        public IMvxCommand SaveCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(SshSecretRequest parameter)
        {
            base.Prepare(parameter);
            ParentFolderId = parameter.ParentFolderId;
            // A connection in a folder inherits the folder's credentials by default; one at the
            // root has none.
            SelectedCredential = ParentFolderId != null ? CredentialsType.Inherit : CredentialsType.None;
            Load(DefaultUserSettings?.SshSettings ?? new SshSecret());
            // Load turns custom colours on when the defaults carry colours. A new connection
            // starts without colours of its own, so this line must follow Load.
            CustomColors.V = false;
            LoadParentCredentials();
        }

        /// <summary>
        /// Fills the dialog from a connection; without colours of its own it shows the default ones.
        /// </summary>
        protected void Load(SshSecret sshSecret)
        {
            ComputerName = sshSecret.ComputerName;
            // A connection without a port shows the standard SSH port.
            Port = sshSecret.Port ?? "22";
            SelectedCharacterSet = sshSecret.CharacterSet;
            SelectedFont = sshSecret.Font;
            SelectedFontSize = sshSecret.FontSize;
            PrivateKeyFile = sshSecret.PrivateKeyFile;
            passphrase = sshSecret.PrivateKeyPassphrase;
            Tunnels.ReplaceWith(sshSecret.Tunnels);
            CustomColors.V = sshSecret.TerminalColors != null;
            // Takes the connection's own colours first, then the user's default ones, then the
            // built-in preset. Each colour written below runs ColorChanged, so the preset choice
            // follows.
            var colors = sshSecret.TerminalColors ?? DefaultUserSettings?.SshSettings?.TerminalColors ?? SshTerminalColors.DefaultPreset;
            BackgroundColor.V = colors.BackgroundColor;
            BoldColor.V = colors.BoldColor;
            ForegroundColor.V = colors.ForegroundColor;
            UnderlinedColor.V = colors.UnderlinedColor;
        }

        /// <summary>
        /// Writes the dialog into a connection (what it does not show stays as it is).
        /// </summary>
        protected SshSecret WriteTo(SshSecret sshSecret)
        {
            // Trim needs a non-null name; this relies on Save having checked it with Require
            // before SaveEntry calls this.
            sshSecret.ComputerName = ComputerName.Trim();
            sshSecret.Port = Port;
            sshSecret.CharacterSet = SelectedCharacterSet;
            sshSecret.Font = SelectedFont;
            sshSecret.FontSize = SelectedFontSize;
            sshSecret.PrivateKeyFile = PrivateKeyFile;
            sshSecret.PrivateKeyPassphrase = passphrase;
            // ToList builds a new list, so later edits in the dialog do not change the stored
            // connection's tunnels.
            sshSecret.Tunnels = Tunnels.ToList();
            // With custom colours unticked, null is stored even though the fields still show
            // colours.
            sshSecret.TerminalColors = CustomColors ? new SshTerminalColors { BackgroundColor = BackgroundColor, BoldColor = BoldColor, ForegroundColor = ForegroundColor, UnderlinedColor = UnderlinedColor } : null;
            return sshSecret;
        }

        /// <summary>
        /// Stores the connection; answers the stored entry.
        /// </summary>
        protected virtual LocalSecret SaveEntry()
        {
            // AddSecret returns the stored entry. Credentials are applied to it afterwards, and
            // Update persists them.
            var secret = Store.AddSecret(ParentFolderId, new LocalSecret { Name = ConnectionName.Trim(), Type = SecretType.SSH, Secret = WriteTo(new SshSecret()) });
            ApplyCredentials(secret);
            Store.Update(secret);
            return secret;
        }

        private void Save()
        {
            tunnelErrorMessage = null;
            // The single & runs all three checks, so every invalid field gets its error at once;
            // with && only the first failure would be shown.
            if (Require(nameof(ConnectionName), ConnectionName, "NameRequired") & Require(nameof(ComputerName), ComputerName, "HostRequired") & RequirePort(nameof(Port), Port))
            {
                CloseWithResponse(new SshSecretResponse(new[] { SaveEntry().Id }));
            }
        }

        private void AddTunnel()
        {
            // Fields are checked in order and the first failure wins. LocalPort "8080",
            // DestinationServer " db.local " and DestinationPort "5432" add a tunnel to
            // "db.local", while a local port of "0" stops at the first check. A null or blank
            // server gives Unknown.
            tunnelErrorMessage = !IsPort(LocalPort) ? ErrorText("LocalPortInvalid")
                : Uri.CheckHostName(DestinationServer?.Trim()) == UriHostNameType.Unknown ? ErrorText("DestinationServerInvalid")
                : !IsPort(DestinationPort) ? ErrorText("DestinationPortInvalid")
                : string.Empty;
            if (tunnelErrorMessage.Length == 0)
            {
                Tunnels.Add(new SshTunnel { LocalPort = LocalPort, DestinationServer = DestinationServer.Trim(), DestinationPort = DestinationPort });
            }
        }

        private static bool IsPort(string port)
        {
            // Accepts 1 to 65535. int.TryParse rejects non-numbers and values too big for int, and
            // the range check rejects the rest, so "70000" and "abc" both fail.
            return int.TryParse(port, out var number) && number >= 1 && number <= 65535;
        }

        private void PresetChanged()
        {
            // A value of 0 means no preset and leaves the colours as they are.
            if (PresetColors.V > 0)
            {
                loadingPreset = true;
                ApplyPreset(PresetColors.V, BackgroundColor, BoldColor, ForegroundColor, UnderlinedColor);
                loadingPreset = false;
            }
            // Raised in every case, so the view shows the current choice.
            RaisePropertyChanged(nameof(PresetColors));
        }

        /// <summary>
        /// The preset follows the colours: the one they match, else none.
        /// </summary>
        private void ColorChanged()
        {
            if (!loadingPreset)
            {
                // Editing a colour selects the preset that the four colours now match, or 0. The
                // Observables are passed as their string values.
                PresetColors.V = PresetOf(BackgroundColor, BoldColor, ForegroundColor, UnderlinedColor);
            }
        }

        /// <summary>
        /// Puts the colours of a preset (counted from 1) into the four colour fields.
        /// </summary>
        internal static void ApplyPreset(int preset, Observable<string> background, Observable<string> bold, Observable<string> foreground, Observable<string> underlined)
        {
            // The preset number must lie between 1 and the number of presets.
            var colors = Presets[preset - 1];
            background.V = colors.BackgroundColor;
            bold.V = colors.BoldColor;
            foreground.V = colors.ForegroundColor;
            underlined.V = colors.UnderlinedColor;
        }

        /// <summary>
        /// The preset (counted from 1) that the four colours match, else 0.
        /// </summary>
        internal static int PresetOf(string background, string bold, string foreground, string underlined)
        {
            // FindIndex gives -1 when nothing matches, so the result is 0; a match at index 0
            // gives 1.
            return Array.FindIndex(Presets, preset => Same(preset.BackgroundColor, background) && Same(preset.BoldColor, bold) && Same(preset.ForegroundColor, foreground) && Same(preset.UnderlinedColor, underlined)) + 1;
        }

        internal static bool Same(string color, string other)
        {
            // Case is ignored, so "#FFFFFF" equals "#ffffff", and two nulls are equal.
            return string.Equals(color, other, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Changes one SSH connection in place.
    /// </summary>
    public class EditSshSecretDialogViewModel : CreateSshSecretDialogViewModel
    {
        /// <summary>
        /// The entry being edited: found in Prepare and changed in place by SaveEntry.
        /// </summary>
        private LocalSecret secret;

        public EditSshSecretDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
        }

        public override void Prepare(SshSecretRequest parameter)
        {
            // The base fills the dialog with defaults and the request's folder; the lines below
            // overwrite both from the stored entry.
            base.Prepare(parameter);
            // Single throws unless the request names exactly one entity, and the cast throws if
            // that entity is not a LocalSecret.
            secret = (LocalSecret)Store.Find(parameter.EntityIds.Single());
            // Null for an entry at the root.
            ParentFolderId = Store.FindParent(secret.Id)?.Id;
            ConnectionName = secret.Name;
            Load((SshSecret)secret.Secret);
            LoadCredentials(secret);
            LoadParentCredentials();
        }

        protected override LocalSecret SaveEntry()
        {
            // No new entry is added. The Id stays the same, so Save answers the edited entry's Id.
            secret.Name = ConnectionName.Trim();
            WriteTo((SshSecret)secret.Secret);
            ApplyCredentials(secret);
            Store.Update(secret);
            return secret;
        }
    }

    /// <summary>
    /// Changes the fields ticked for editing in several SSH connections at once.
    /// </summary>
    public class BulkEditSshSecretsDialogViewModel : BulkItemsDialogViewModel<SshSecretRequest, SshSecretResponse>
    {
        public BulkEditSshSecretsDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
            SaveCommand = new MvxCommand(Save);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public int ConnectionsCount => Entities.Count;

        public BulkField<string> ComputerName { get; private set; }

        public BulkField<string> Port { get; private set; }

        public BulkField<string> SelectedCharacterSet { get; private set; }

        public BulkField<string> SelectedFont { get; private set; }

        public BulkField<int?> SelectedFontSize { get; private set; }

        public BulkField<string> PrivateKeyFile { get; private set; }

        public BulkField<SecStr> Passphrase { get; private set; }

        /// <summary>
        /// The private key file and its passphrase are written.
        /// </summary>
        public bool CanEditPrivateKey { get; set; }

        public int[] FontSizes => CreateSshSecretDialogViewModel.SshFontSizes;

        public IMvxCommand SaveCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(SshSecretRequest parameter)
        {
            base.Prepare(parameter);
            // Each BulkField is built from the value of every selected connection.
            ComputerName = Shared(entity => Ssh(entity).ComputerName);
            Port = Shared(entity => Ssh(entity).Port);
            SelectedCharacterSet = Shared(entity => Ssh(entity).CharacterSet);
            SelectedFont = Shared(entity => Ssh(entity).Font);
            // Cast to int? so that the field can hold null, which Save treats as leaving each font
            // size unchanged.
            SelectedFontSize = Shared(entity => (int?)Ssh(entity).FontSize);
            PrivateKeyFile = Shared(entity => Ssh(entity).PrivateKeyFile);
            Passphrase = Shared(entity => Ssh(entity).PrivateKeyPassphrase);
        }

        private static SshSecret Ssh(LocalEntity entity)
        {
            // Throws InvalidCastException for an entity that is not a LocalSecret holding an
            // SshSecret.
            return (SshSecret)((LocalSecret)entity).Secret;
        }

        /// <summary>
        /// A popup left on "multiple values" (null) leaves the entries as they are.
        /// </summary>
        private void Save()
        {
            // Only fields marked for editing are checked. Both checks run before the test, so both
            // errors show together.
            var hostValid = !ComputerName.CanEdit || Require(nameof(ComputerName), ComputerName.Value, "HostRequired");
            var portValid = !Port.CanEdit || RequirePort(nameof(Port), Port.Value);
            if (!hostValid || !portValid)
            {
                return;
            }
            foreach (var entity in Entities)
            {
                var sshSecret = Ssh(entity);
                if (ComputerName.CanEdit)
                {
                    // No null check is needed here: a field marked for editing has passed Require
                    // above.
                    sshSecret.ComputerName = ComputerName.Value.Trim();
                }
                if (Port.CanEdit)
                {
                    sshSecret.Port = Port.Value;
                }
                // These pop-up fields are skipped on null as well as when they are not marked.
                if (SelectedCharacterSet.CanEdit && SelectedCharacterSet.Value != null)
                {
                    sshSecret.CharacterSet = SelectedCharacterSet.Value;
                }
                if (SelectedFont.CanEdit && SelectedFont.Value != null)
                {
                    sshSecret.Font = SelectedFont.Value;
                }
                if (SelectedFontSize.CanEdit && SelectedFontSize.Value.HasValue)
                {
                    sshSecret.FontSize = SelectedFontSize.Value.Value;
                }
                // File and passphrase are written together, null included, so every connection
                // gets the same key, or no key.
                if (CanEditPrivateKey)
                {
                    sshSecret.PrivateKeyFile = PrivateKeyFile.Value;
                    sshSecret.PrivateKeyPassphrase = Passphrase.Value;
                }
                // Credentials are applied to each connection whether or not any field changed, and
                // each connection is stored on its own.
                ApplyCredentials(entity);
                Store.Update(entity);
            }
            // Answers the Ids of all selected connections.
            CloseWithResponse(new SshSecretResponse(Entities.Select(entity => entity.Id)));
        }
    }
}
