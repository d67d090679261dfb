/*
 * Edits the user settings that new RDP and SSH connections and the tab titles start from. The
 * constructor takes the configuration manager's settings, or the application defaults when it has
 * none, and Load copies them into bindable properties. Save writes the properties back into that
 * same object, creating missing RDP or SSH sections, and stores it through the configuration
 * manager. The SSH colour preset and the four colours follow each other: choosing a preset writes
 * the colours, and changing a colour re-derives the preset. The loadingPreset flag stops that loop
 * while a preset is being applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Secret;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.Structures;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// The global settings: the defaults that new RDP and SSH connections start from and how
    /// session tabs are named. Save keeps them in the settings file.
    /// </summary>
    public class GlobalSessionsSettingsDialogViewModel : DialogViewModelBase<GlobalUserSettingsDialogRequest, DialogResultResponse>
    {
        /// <summary>
        /// The connections of the tab title preview: name, name mapped from Secret Server, server.
        /// </summary>
        private static readonly (string Name, string MappedName, string Server)[] Examples =
        {
            ("Web server", "Production web server", "web01.example.com"),
            ("Database", "Finance database", "db01.example.com"),
            ("Build agent", "Build agent", "build01.example.com")
        };

        private readonly IConfigurationManager configurationManager;
        /// <summary>
        /// This is the object Save edits and hands back to the configuration manager.
        /// </summary>
        private readonly UserSettings userSettings;
        private bool? isLocalDrivesEnabled;
        /// <summary>
        /// The drives chosen in the local drives dialog. They are kept whatever the tri-state is,
        /// but Save writes them only while IsLocalDrivesEnabled is null.
        /// </summary>
        private List<string> localDrives;
        private bool displayServerNameBeforeSecretName;
        private bool replaceLocalSecretNameWithMapped;
        /// <summary>
        /// True while a preset writes its colours, so that ColorChanged does not re-derive the
        /// preset from a half-applied set of colours.
        /// </summary>
        private bool loadingPreset;

        public GlobalSessionsSettingsDialogViewModel(IAppSettings appSettings, IConfigurationManager configurationManager)
        {
            this.configurationManager = configurationManager;
            userSettings = configurationManager.UserSettings ?? appSettings.DefaultUserSettings;
            // PresetChanged is handed to the preset and ColorChanged to each colour below, which
            // links the two directions of the colour sync.
            PresetColors = new Preset(new List<string> { GetText("TextBlock_DefaultPreset") }, PresetChanged);
            BackgroundColor = new Observable<string>(null, ColorChanged);
            BoldColor = new Observable<string>(null, ColorChanged);
            ForegroundColor = new Observable<string>(null, ColorChanged);
            UnderlinedColor = new Observable<string>(null, ColorChanged);
            SaveCommand = new MvxCommand(Save);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
            CustomizeDrivesCommand = new MvxAsyncCommand(CustomizeDrives);
            // Load must run last, because it writes into the colour observables created above.
            Load();
        }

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

        public string SelectedCharacterSet { get; set; }

        public string SelectedFont { get; set; }

        public int SelectedFontSize { get; set; }

        /// <summary>
        /// The SSH connection dialog's list of font sizes is reused, so both dialogs offer the same
        /// sizes.
        /// </summary>
        public int[] FontSizes => CreateSshSecretDialogViewModel.SshFontSizes;

        /// <summary>
        /// The preset the four colours match; choosing one loads its colours.
        /// </summary>
        public Preset PresetColors { get; }

        public Observable<string> BackgroundColor { get; }

        public Observable<string> BoldColor { get; }

        public Observable<string> ForegroundColor { get; }

        public Observable<string> UnderlinedColor { get; }

        public bool DisplayServerNameBeforeSecretName
        {
            get => displayServerNameBeforeSecretName;
            set
            {
                // Only ExampleTabContent is raised. It joins ExampleTabContents, so that one
                // notification refreshes the preview.
                if (SetProperty(ref displayServerNameBeforeSecretName, value))
                {
                    RaisePropertyChanged(nameof(ExampleTabContent));
                }
            }
        }

        public bool ReplaceLocalSecretNameWithMapped
        {
            get => replaceLocalSecretNameWithMapped;
            set
            {
                if (SetProperty(ref replaceLocalSecretNameWithMapped, value))
                {
                    RaisePropertyChanged(nameof(ExampleTabContent));
                }
            }
        }

        /// <summary>
        /// The titles that session tabs of the example connections get with the naming chosen.
        /// </summary>
        public IList<string> ExampleTabContents => Examples.Select(example =>
        {
            // For the first example, with mapping on and the server first, this gives
            // "web01.example.com - Production web server". With both options off it gives "Web
            // server - web01.example.com".
            var name = ReplaceLocalSecretNameWithMapped ? example.MappedName : example.Name;
            return DisplayServerNameBeforeSecretName ? $"{example.Server} - {name}" : $"{name} - {example.Server}";
        }).ToList();

        /// <summary>
        /// Changes whenever the example tab titles do.
        /// </summary>
        public string ExampleTabContent => string.Join("\n", ExampleTabContents);

        /// <summary>
        /// The status of the browser extensions' native messaging host; this build has none.
        /// </summary>
        public string NmhStatus => null;

        public string NmhComment => null;

        public IMvxCommand SaveCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public IMvxCommand CustomizeDrivesCommand { get; }

        private void Load()
        {
            // A missing RDP or SSH section is shown with the defaults of a fresh secret, but Load
            // does not store it; Save does.
            var rdp = userSettings.RdpSettings ?? new RdpSecret();
            SelectedDesktopSize = rdp.DesktopSize;
            IsAutoExpand = rdp.AutoExpand;
            SelectedColorDepth = rdp.ColorDepth;
            RunAsAdmin = rdp.RunAsAdmin;
            IsLocalClipboardEnabled = rdp.IsLocalClipboardEnabled;
            // The RDP connection dialog's rule turns the stored flag and drive list into the
            // tri-state.
            IsLocalDrivesEnabled = CreateRdpSecretDialogViewModel.LocalDrivesState(rdp);
            // A copy, so that choosing drives here leaves the stored list alone until Save.
            localDrives = rdp.LocalDrives.ToList();
            IsLocalPrinterEnabled = rdp.IsPrinterRedirectionEnabled;
            IsLocalSmartCardsEnabled = rdp.IsSmartCardRedirectionEnabled;
            RemapMacShortcutsToWindows = rdp.RemapMacShortcutsToWindows;
            Audio = rdp.Audio;
            IsRecordAudio = rdp.IsRecordAudio;
            IsWebAuthnRedirectionEnabled = rdp.IsWebAuthnRedirectionEnabled;
            var ssh = userSettings.SshSettings ?? new SshSecret();
            SelectedCharacterSet = ssh.CharacterSet;
            SelectedFont = ssh.Font;
            SelectedFontSize = ssh.FontSize;
            var colors = ssh.TerminalColors ?? SshTerminalColors.DefaultPreset;
            BackgroundColor.V = colors.BackgroundColor;
            BoldColor.V = colors.BoldColor;
            ForegroundColor.V = colors.ForegroundColor;
            UnderlinedColor.V = colors.UnderlinedColor;
            // The backing fields are set directly, without notifications. Without tab naming
            // settings the server comes first and local names are kept.
            displayServerNameBeforeSecretName = userSettings.TabNamingSettings?.DisplayServerNameBeforeSecretName ?? true;
            replaceLocalSecretNameWithMapped = userSettings.TabNamingSettings?.ReplaceLocalSecretNameWithMapped ?? false;
        }

        /// <summary>
        /// Keeps the defaults in the settings file; the next new connections start from them.
        /// </summary>
        private void Save()
        {
            // A missing RDP section is created with port 3389 and stored into the settings by ??=.
            var rdp = userSettings.RdpSettings ??= new RdpSecret { Port = "3389" };
            rdp.DesktopSize = SelectedDesktopSize;
            rdp.AutoExpand = IsAutoExpand;
            rdp.ColorDepth = SelectedColorDepth;
            rdp.RunAsAdmin = RunAsAdmin;
            rdp.IsLocalClipboardEnabled = IsLocalClipboardEnabled;
            // The tri-state is mapped to two fields: true gives enabled with an empty list, null
            // gives enabled with the chosen drives, and false gives disabled with an empty list.
            rdp.IsLocalDrivesEnabled = IsLocalDrivesEnabled != false;
            rdp.LocalDrives = IsLocalDrivesEnabled == null ? localDrives : new List<string>();
            rdp.IsPrinterRedirectionEnabled = IsLocalPrinterEnabled;
            rdp.IsSmartCardRedirectionEnabled = IsLocalSmartCardsEnabled;
            rdp.RemapMacShortcutsToWindows = RemapMacShortcutsToWindows;
            rdp.Audio = Audio;
            rdp.IsRecordAudio = IsRecordAudio;
            rdp.IsWebAuthnRedirectionEnabled = IsWebAuthnRedirectionEnabled;
            // A missing SSH section is created with port 22.
            var ssh = userSettings.SshSettings ??= new SshSecret { Port = "22" };
            ssh.CharacterSet = SelectedCharacterSet;
            ssh.Font = SelectedFont;
            ssh.FontSize = SelectedFontSize;
            // A new colours object always replaces the previous one, even when the colours match a
            // preset.
            ssh.TerminalColors = new SshTerminalColors { BackgroundColor = BackgroundColor, BoldColor = BoldColor, ForegroundColor = ForegroundColor, UnderlinedColor = UnderlinedColor };
            // The tab naming section is replaced as a whole by the two current options.
            userSettings.TabNamingSettings = new TabNamingSettings { DisplayServerNameBeforeSecretName = DisplayServerNameBeforeSecretName, ReplaceLocalSecretNameWithMapped = ReplaceLocalSecretNameWithMapped };
            // The edited settings are handed back before Save writes them out.
            configurationManager.UserSettings = userSettings;
            configurationManager.Save();
            CloseWithResponse(new DialogResultResponse(true));
        }

        /// <summary>
        /// Chooses the drives new connections share: the ones chosen, or none when none is.
        /// </summary>
        private async Task CustomizeDrives()
        {
            // The response is null when the drives dialog closes without an answer; the current
            // choice is then kept.
            var response = await NavigationService.Navigate<LocalDrivesDialogViewModel, LocalDrivesRequest, LocalDrivesResponse>(new LocalDrivesRequest(localDrives));
            if (response == null)
            {
                return;
            }
            localDrives = response.Drives.ToList();
            // Choosing two drives gives null, which means those drives. Choosing none gives false,
            // which means no sharing.
            IsLocalDrivesEnabled = localDrives.Count > 0 ? null : false;
        }

        private void PresetChanged()
        {
            // Only a value above zero loads colours; with zero the colours stay as they are, but
            // the preset is still announced below.
            if (PresetColors.V > 0)
            {
                // The flag is set around the apply, so that each colour write does not re-derive
                // the preset while the others are still old.
                loadingPreset = true;
                CreateSshSecretDialogViewModel.ApplyPreset(PresetColors.V, BackgroundColor, BoldColor, ForegroundColor, UnderlinedColor);
                loadingPreset = false;
            }
            RaisePropertyChanged(nameof(PresetColors));
        }

        /// <summary>
        /// The preset follows the colours: the one they match, else none.
        /// </summary>
        private void ColorChanged()
        {
            // Colours written by a preset leave the preset alone; any other edit re-derives it
            // from all four colours.
            if (!loadingPreset)
            {
                PresetColors.V = CreateSshSecretDialogViewModel.PresetOf(BackgroundColor, BoldColor, ForegroundColor, UnderlinedColor);
            }
        }
    }
}
