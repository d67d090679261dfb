/*
 * Supplies the macOS implementation of the application settings. Most values are read from the
 * shared PreferencesManager store (defaults), and changes are written back with Synchronize. The
 * static constructor sets the Appium flag and the default and secret folders, then subscribes
 * SettingsChanged to the "SettingsChanged" notification. SettingsChanged fills the static fields
 * that many instance properties echo. When it is called with a null notification, it also resolves
 * the data folder, migrates older keys, rebuilds logging and starts the application. UpdateLogFile
 * builds the NLog file paths from DataFolder, so it must run after DataFolder is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Common;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Encryption;
using Dratanor.ConnectionManager.Common.Models.Secret;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using NLog;
using NLog.Config;
using NLog.Targets;
using PreferencesManager = Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding.PreferencesManager;
using DesktopSize = Dratanor.ConnectionManager.Common.Constants.DesktopSize;
using ColorDepth = Dratanor.ConnectionManager.Common.Constants.ColorDepth;
using AudioResources = Dratanor.ConnectionManager.Common.Constants.AudioResources;
using RdpSecret = Dratanor.ConnectionManager.Common.Models.RdpSecret;

namespace Dratanor.ConnectionManager.Mac
{
    public class AppSettings : AppSettingsBase
    {
        public override string PublicKeyFingerprintStorageFileName => "PublicKeyFingerprintStorage.dat";
        public override string TlsValidationBypassStorageFileName => "TlsValidationBypassStorage.dat";
        public override int ApplicationProcessId => (int)NSProcessInfo.ProcessInfo.ProcessIdentifier;
        public override string ApprovedSsUrlStorageFileName => "ApprovedSsUrlStorage.dat";
        /// <summary>
        /// Inverts CertificateCheck, which SettingsChanged sets to true unless the stored
        /// revocation setting is an NSNumber holding false.
        /// </summary>
        public override bool DisableCheckCertificateRevocationList => !CertificateCheck;
        public override bool IsSavingCredentialsForLocalSecretsAllowed { get; set; }
        public override string LocalStorageFileName => "ConnectionManager.dat";
        /// <summary>
        /// A new empty list is created on every read, so anything a caller adds to it is lost.
        /// </summary>
        public override List<string> AllowedDomains => new List<string> {};
        /// <summary>
        /// This property and the ones below that read static fields return the values
        /// SettingsChanged cached on its last run, not live preference values.
        /// </summary>
        public override int SSUrlVerificationType => UrlVerificationType;
        public override bool UseAltSelectAppModeUi => LockedModeEnabled;
        public override string AppSharedDataFolder => SharedDataFolder;
        public override string AppSettingsFileName => "Settings.dat";
        public override bool FrequentScreenShots => AppSettings.ScreenShots;
        public override bool SSHttpsCheckEnabled => AppSettings.HttpsCheck;
        /// <summary>
        /// Falls back to 10000 when the key is absent or does not hold an NSNumber.
        /// </summary>
        public static int SSHTerminalScrollback => (defaults["SSH.TerminalScrollback"] as NSNumber)?.Int32Value ?? 10000;
        public bool LoginShown { get; set; }
        public override bool IsMacApp => true;
        public override bool MonitorProtocolHandlerFolder => false;
        /// <summary>
        /// Only the exact string "true" yields true; an empty or any other value yields false.
        /// </summary>
        public bool DisableClipboardClientToServer => GetConfigValue(GeneralConfigKey.DisableClipboardClientToServer) == "true";
        public bool DisableClipboardServerToClient => GetConfigValue(GeneralConfigKey.DisableClipboardServerToClient) == "true";

        public override string AppDataFolder
        {
            get => DataFolder;
            set
            {
                // Strips one trailing slash, so "/a/b/" and "/a/b" compare equal and paths built
                // as DataFolder + "/..." don't get a double slash.
                value = value.EndsWith("/", StringComparison.Ordinal) ? value.Substring(0, value.Length - 1) : value;
                // Setting the current folder again does nothing, which avoids rebuilding the logs
                // and calling ApplicationStarted.
                if (DataFolder != value)
                {
                    DataFolder = value;
                    // In Appium mode the new folder is kept only in memory and is not saved to
                    // Env.DataLocation.
                    if (!Appium)
                    {
                        defaults.SetString(DataFolder, "Env.DataLocation");
                        defaults.Synchronize();
                    }
                    // The log targets must be rebuilt for the new folder before ApplicationStarted
                    // runs.
                    UpdateLogFile();
                    AppDelegate.App.ApplicationStarted(true, true);
                }
            }
        }

        public override string AutoReauthenticate
        {
            // An unset value reads as "y".
            get => defaults.StringForKey("Env.AutoReauthenticate") ?? "y";
            set
            {
                defaults.SetString(value, "Env.AutoReauthenticate");
                defaults.Synchronize();
            }
        }

        public override int TokenExpirationDelay => (defaults["Env.TokenExpirationDelay"] as NSNumber)?.Int32Value ?? 300;
        public override int ScreenshotsQueueLimit => (defaults["Env.ScreenshotsQueueLimit"] as NSNumber)?.Int32Value ?? 0;
        /// <summary>
        /// true is passed as the fallback for an absent key.
        /// </summary>
        public override bool AltOrOptionAsMetaKey => defaults.BoolForKey("Env.OptionAsMetaKey", true);

        public override bool TrainingDialogWebLauncherHide
        {
            get => defaults.BoolForKey("Env.TrainingDialogWebLauncherHide", false);
            set
            {
                defaults.SetBool(value, "Env.TrainingDialogWebLauncherHide");
                defaults.Synchronize();
            }
        }

        /// <summary>
        /// Both connection timeouts go through ReadConnectionTimeout, which prefers the seconds key
        /// over the legacy milliseconds key.
        /// </summary>
        public override int SSHConnectionTimeout => ReadConnectionTimeout("Env.SSHConnectionTimeout", "SSH.ConnectionTimeOut");
        public int RDPConnectionTimeout => ReadConnectionTimeout("Env.RDPConnectionTimeout", "RDP.ConnectionTimeOut");
        public override int SessionInactivityTimeout => (int)defaults.IntForKey("Env.SessionInactivityTimeout", 0);

        /// <summary>
        /// Returns seconds: the secondsKey value if it is nonzero, otherwise the legacy
        /// milliseconds value divided by 1000, otherwise 60. For example, with secondsKey unset and
        /// a legacy value of 45000, the result is 45. A legacy value of 500 truncates to 0 and
        /// becomes 60.
        /// </summary>
        private static int ReadConnectionTimeout(string secondsKey, string legacyMillisecondsKey)
        {
            int timeout = (int)defaults.IntForKey(secondsKey, 0);
            if (timeout == 0)
                timeout = (int)defaults.IntForKey(legacyMillisecondsKey, 0) / 1000;
            // Catches negative stored values as well as legacy values under 1000 ms that truncated
            // to 0.
            if (timeout <= 0)
                timeout = 60;
            return timeout;
        }

        public override int TokenExpirationWarningDelay => (int)defaults.IntForKey("Env.TokenExpirationWarningDelay", 100);
        public override bool ShowDisconnectMessage => false;
        public override string AboutLocalVaultUrl => "https://docs.example/cmgr/link/ConnectionManagerDocs?target=local-data-vault%2Findex.md";
        public override string DefaultAppDataFolder => DefaultDataFolder;
        public override string BackupFileName => "Dratanor Connection Manager.backup.json";
        public override string AppName => "Dratanor Connection Manager";
        public override string AppVersion => AppDelegate.AppVersion;
        public override string AdjustableScreenshotIntervalList => defaults.StringForKey("Env.AdjustableScreenshotIntervalList", "");
        public override int ScreenshotIntervalMilliseconds => (int)defaults.IntForKey("Env.ScreenshotIntervalMilliseconds", 15000);
        public override string PreferredAuthentications => defaults.StringForKey("Env.PreferredAuthentications", "gssapi-with-mic,hostbased,keyboard-interactive,publickey,password");
        /// <summary>
        /// These keys live only on this instance and are never written to defaults.
        /// </summary>
        public override PasswordDerivedKey LocalStorageKey { get; set; }
        public override PasswordDerivedKey OfflineCacheKey { get; set; }
        public override bool SettingsAutoBackup => defaults.BoolForKey("Env.SettingsAutoBackup", true);
        public override string SettingsAutoBackupInterval => defaults.StringForKey("Env.SettingsAutoBackupInterval", "UpgradeOnly");

        public override bool DoNotShowWebBrowserError
        {
            get => defaults.BoolForKey("Env.DoNotShowWebBrowserError", false);
            // Unlike the other setters, this one does not call Synchronize.
            set => defaults.SetBool(value, "Env.DoNotShowWebBrowserError");
        }

        /// <summary>
        /// The static fields below are shared by all instances, and SettingsChanged loads most of
        /// them.
        /// </summary>
        public readonly static string SharedDataFolder = "/Users/Shared/Application Support/Dratanor/Connection Manager";
        public static string DataFolder;
        public static string DefaultDataFolder;
        public static string SecretFolder;
        public static string UpdateUrl;
        public static string PasswordSkipByOneLetter;
        public static int UrlVerificationType;
        public static int CheckUpdateType;
        public static int BulkEditType;
        public static int SettingsTabCount;
        public static bool LockedMode;
        public static bool LockedModeEnabled;
        public static bool HttpsCheck;
        public static bool CertificateCheck;
        public static bool EditableUrls;
        public static bool ScreenShots;
        public static bool AdjustRDPProxy;
        public static bool ExplorerHasImportOption;
        public static bool CustomizeSSHGroup;
        public static bool SSHGroupUseHistory;
        public static bool Appium;
        /// <summary>
        /// The window frame values come from the Window.Frame preference or, when it is absent, are
        /// derived from the main screen size in SettingsChanged.
        /// </summary>
        public static double WindowX, WindowY, WindowW, WindowH;
        public static double SidebarWidth;
        public static double PropertiesWidth;
        /// <summary>
        /// The single preference store used by every static and instance member here.
        /// </summary>
        public readonly static PreferencesManager defaults = PreferencesManager.Shared;
        public static ApplicationMode applicationMode;
        public static DataFormatType storageMode;
        private static LoggingConfiguration logConfig;
        public static bool CheckedOutMode;
        private static FileTarget logFile;
        /// <summary>
        /// Lets EnsureLoggingConfigured create the initial configuration only once.
        /// </summary>
        private static bool _loggingConfigured = false;

        static AppSettings()
        {
            // Appium is true when the process was started with a "-lspath" argument. Several paths
            // then skip saving preferences and use fixed window geometry.
            Appium = Array.IndexOf(Foundation.NSProcessInfo.ProcessInfo.Arguments, "-lspath") != -1;
            DefaultDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) + "/Library/Application Support/Dratanor/Connection Manager";
            // Created with intermediate directories when it is missing; any creation error is
            // discarded.
            SecretFolder = System.IO.Path.GetTempPath() + "com.Dratanor.SecretLauncher";
            if (!NSFileManager.DefaultManager.FileExists(SecretFolder))
            {
                NSFileManager.DefaultManager.CreateDirectory(SecretFolder, true, null, out var _);
            }
            EnsureLoggingConfigured();
            NSNotificationCenter.DefaultCenter.AddObserver(Utils.Objc("SettingsChanged"), notification =>
            {
                SettingsChanged(notification);
            });
        }

        /// <summary>
        /// Reloads the cached static fields from defaults. A null notification marks the startup
        /// call, and only that call reads the check-update setting, resolves and migrates the data
        /// folder, rebuilds logging and calls ApplicationStarted. Calls from the notification only
        /// refresh the cached values, the sidebar rows and the window frame.
        /// </summary>
        public static void SettingsChanged(NSNotification notification)
        {
            CheckedOutMode = !CheckedOutMode;
            HttpsCheck = defaults.BoolForKey("Url.HttpsCheck");
            UpdateUrl = defaults.StringForKey("Env.UpdateUrl");
            EditableUrls = Appium || defaults.BoolForKey("Url.Editable");
            // Read as a raw object so that a missing key can be told apart from a stored false
            // when CertificateCheck is computed below.
            object setting = defaults["Url.CertificateRevocationListCheck"];
            BulkEditType = (int)defaults.IntForKey("Explorer.BulkEditType");
            SettingsTabCount = (int)defaults.IntForKey("Settings.TabCount");
            SSHGroupUseHistory = defaults.BoolForKey("SSHGroup.UseHistory");
            CustomizeSSHGroup = defaults.BoolForKey("SSHGroup.Customizable");
            LockedModeEnabled = defaults.BoolForKey("Env.LockedModeEnabled");
            ScreenShots = defaults.BoolForKey("Monitor.FrequentScreenShots");
            PasswordSkipByOneLetter = defaults.StringForKey("Password.SkipByOneLetter");
            UrlVerificationType = (int)defaults.IntForKey("Url.VerificationType");
            // A missing or non-NSNumber value gives true; only a stored false turns the check off.
            CertificateCheck = !(setting is NSNumber number) || number.BoolValue;
            ExplorerHasImportOption = defaults.BoolForKey("Explorer.HasImportOption");
            // A non-null result from SetRows is written back to Sidebar.Rows.
            string str = SidebarViewController.SetRows(defaults.StringForKey("Sidebar.Rows"));
            // Values outside 1..3, including 0 for an unset key, become 1.
            SettingsTabCount = SettingsTabCount < 1 || SettingsTabCount > 3 ? 1 : SettingsTabCount;
            if (str is not null)
            {
                defaults.SetString(str, "Sidebar.Rows");
                defaults.Synchronize();
            }
            // Window.Frame holds x, y, width and height in that order. Without it, the window is
            // placed one eighth in from the screen origin at six eighths of the screen size. For
            // example, a 1600x1000 screen gives 200, 125, 1200, 750. Appium mode ignores the
            // stored frame and uses 0, 0, six eighths of the width and the full height.
            CGSize size = NSScreen.MainScreen.Frame.Size;
            var arrayForKey = defaults.ArrayForKey("Window.Frame");
            WindowX = Appium ? 0 : arrayForKey is not null ?
                (double)(NSNumber)arrayForKey[0] : (double)(size.Width / 8);
            WindowY = Appium ? 0 : arrayForKey is not null ?
                (double)(NSNumber)arrayForKey[1] : (double)(size.Height / 8);
            WindowW = Appium ? (double)(6 * size.Width / 8) : arrayForKey is not null ?
                (double)(NSNumber)arrayForKey[2] : (double)(6 * size.Width / 8);
            WindowH = Appium ? (double)size.Height : arrayForKey is not null ?
                (double)(NSNumber)arrayForKey[3] : (double)(6 * size.Height / 8);
            UpdateUrl = UpdateUrl ?? "https://downloads.example/LatestVersionMacOS.xml";
            if (notification is null)
            {
                setting = defaults["Env.CheckUpdateOnStartup"];
                // An absent key gives 1; a stored value is read as a signed byte.
                CheckUpdateType = setting is not null ? (setting as NSNumber).SByteValue : (sbyte)1;

                DataFolder = defaults.StringForKey("Env.DataLocation");
                // firstTime also turns off startup logging in the ApplicationStarted call below.
                bool firstTime = DataFolder is null;
                if (firstTime)
                {
                    // Migrates from the older DataFileLocation key: it moves UpdateUrlLocation to
                    // Env.UpdateUrl and deletes the other legacy keys.
                    DataFolder = defaults.StringForKey("DataFileLocation");
                    if (DataFolder is not null)
                    {
                        defaults.RemoveObject("DataFileLocation");
                        setting = defaults.StringForKey("UpdateUrlLocation");
                        if (setting is not null)
                        {
                            defaults.SetString(setting as string, "Env.UpdateUrl");
                            defaults.RemoveObject("UpdateUrlLocation");
                        }
                        defaults.RemoveObject("ConnectionTimeOutInSeconds");
                        defaults.RemoveObject("MaxSizeOfLogFileInBytes");
                        defaults.RemoveObject("MaxLogFilesCount");
                        defaults.RemoveObject("ConsoleLogLevel");
                        defaults.RemoveObject("FileLogLevel");
                    }
                    else
                        DataFolder = DefaultDataFolder;
                    // Saving the resolved folder means later launches skip this branch.
                    defaults.SetString(DataFolder, "Env.DataLocation");
                    defaults.Synchronize();
                }
                // Logging is rebuilt only now, because its file paths depend on the DataFolder
                // just resolved.
                UpdateLogFile();
                NSNumber logOnStartup = (NSNumber)defaults["Log.LoggingWhenApplicationStart"];
                // The startup-logging flag defaults to true when the key is missing, but it is
                // always false on a first run.
                AppDelegate.App.ApplicationStarted((logOnStartup?.BoolValue ?? true) && !firstTime, false);
            }
            if (Appium)
            {
                // Appium mode overrides the stored check-update setting with -1 on every call.
                CheckUpdateType = -1;
                IWindow.InitializeAppium();
            }
            AppDelegate.SidebarController?.SetupLogo();
        }

        /// <summary>
        /// Creates only an empty configuration; UpdateLogFile replaces logConfig when it runs.
        /// </summary>
        private static void EnsureLoggingConfigured()
        {
            if (!_loggingConfigured)
            {
                logConfig = new LoggingConfiguration();
                _loggingConfigured = true;
            }
        }

        /// <summary>
        /// Builds a fresh NLog configuration with console, debug and rolling file targets, then
        /// installs it. Configuration is cleared first so the old targets are released before the
        /// new file path takes over.
        /// </summary>
        private static void UpdateLogFile()
        {
            LogManager.Configuration = null;
            logConfig = new LoggingConfiguration();
            ConsoleTarget consoleTarget = new ConsoleTarget("cmConsoleTarget")
            {
                Layout = "${when:when='${scopeproperty:noprefix}'!='':inner=${date:format=yyyy-MM-dd} ${message}:else=${longdate}|${level:uppercase=true}|${logger}|${message}}"
            };
            logConfig.AddTarget(consoleTarget);
            // This debug target receives every level from every logger, with no "Dratanor.*" name
            // filter.
            logConfig.AddRuleForAllLevels(new DebugSystemTarget("DebugConsole") { Layout = consoleTarget.Layout });
            nint maxFileSize = defaults.IntForKey("Log.MaxFileSize");
            // An unset, negative or over-16-MiB size falls back to 1 MiB.
            if (maxFileSize <= 0 || maxFileSize > 16777216)
                maxFileSize = 1048576;
            nint maxFilesCount = defaults.IntForKey("Log.MaxFilesCount");
            // A count outside 1..100 falls back to 10.
            if (maxFilesCount <= 0 || maxFilesCount > 100)
                maxFilesCount = 10;
            // Archives go to ConnectionManager.archive.N.log in DataFolder once the log exceeds
            // maxFileSize. Rolling numbering gives the newest archive the number 0.
            logFile = new FileTarget("cmFileTarget")
            {
                FileName = DataFolder + "/ConnectionManager.log",
                ArchiveFileName = DataFolder + "/ConnectionManager.archive.{#}.log",
                ArchiveNumbering = ArchiveNumberingMode.Rolling,
                MaxArchiveFiles = (int)maxFilesCount,
                ArchiveAboveSize = maxFileSize,
                Layout = consoleTarget.Layout
            };
            logConfig.AddTarget(logFile);
            var filter = "Dratanor.*";
            // The console and file rules only take loggers named "Dratanor.*", from the configured
            // minimum level up to Fatal.
            logConfig.AddRule(LogLevelForKey("Log.ConsoleLevel"), NLog.LogLevel.Fatal, consoleTarget, filter);
            logConfig.AddRule(FileLogLevel, NLog.LogLevel.Fatal, logFile, filter);
            LogManager.Configuration = logConfig;
        }

        public static NLog.LogLevel FileLogLevel => LogLevelForKey("Log.FileLevel");

        /// <summary>
        /// Parses the stored level name. A null or unknown name makes FromString throw, so the
        /// result stays Info and "Info" is written back for next time.
        /// </summary>
        private static NLog.LogLevel LogLevelForKey(string key)
        {
            string levelString = defaults.StringForKey(key);
            var logLevel = NLog.LogLevel.Info;
            try
            {
                logLevel = NLog.LogLevel.FromString(levelString);
            }
            catch
            {
                levelString = null;
            }
            if (levelString is null)
            {
                defaults.SetString("Info", key);
                defaults.Synchronize();
            }
            return logLevel;
        }

        /// <summary>
        /// Closes the first active alert and calls itself again until none remain. After a 100 ms
        /// delay it then applies the current LockedMode to the sidebar.
        /// </summary>
        async void Up(IMvxNavigationService navigationService)
        {
            if (AppPresenter.ActiveAlerts.Count > 0)
            {
                await navigationService.Close(AppPresenter.ActiveAlerts[0].ViewModel);
                Up(navigationService);
            }
            else
            {
                await Task.Delay(100);
                AppDelegate.SidebarController?.SetLock(LockedMode);
            }
        }

        public override ApplicationMode ApplicationMode
        {
            get => applicationMode;
            // Only LockedRoleApp turns locked mode on; every other mode turns it off.
            set
            {
                applicationMode = value;
                SetAppInLockedMode(value == ApplicationMode.LockedRoleApp);
            }
        }

        /// <summary>
        /// Does nothing when the mode is unchanged. Off the main thread, it re-dispatches itself to
        /// the main thread and returns, and the check is repeated there. In locked mode the
        /// copy-paste controller is set to null; otherwise it is the sidebar controller. When
        /// alerts are open, it navigates to ActiveSessionsViewModel before Up closes them.
        /// </summary>
        private void SetAppInLockedMode(bool lockMode)
        {
            if (LockedMode != lockMode)
            {
                if (!NSThread.Current.IsMainThread)
                {
                    Task.Run(() => NSRunLoop.Main.InvokeOnMainThread(() =>
                    {
                        SetAppInLockedMode(lockMode);
                    }));
                    return;
                }
                LockedMode = lockMode;
                AppDelegate.App.UpdateActiveCopyPasteController(lockMode ? null : AppDelegate.SidebarController);
                IMvxNavigationService navigationService = null;
                if (AppPresenter.ActiveAlerts.Count > 0)
                {
                    navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
                    navigationService.Navigate<ActiveSessionsViewModel>();
                }
                Up(navigationService);
            }
        }

        /// <summary>
        /// Reads applicationMode directly, so it changes at once, even while LockedMode waits for
        /// the main-thread dispatch.
        /// </summary>
        public override bool IsAppInLockedMode => applicationMode == ApplicationMode.LockedRoleApp;

        public override DataFormatType StorageMode { get => storageMode; set => storageMode = value; }

        /// <summary>
        /// A new object is built on each read, so callers can change it without altering the
        /// defaults.
        /// </summary>
        public override UserSettings DefaultUserSettings => new UserSettings
        {
            RdpSettings = new RdpSecret { AutoExpand = true, IsLocalClipboardEnabled = true, IsWebAuthnRedirectionEnabled = false, DesktopSize = DesktopSize.FitToWindow, ColorDepth = ColorDepth.BestForConnection, Audio = AudioResources.BringToThisComputer, Port = "3389" },
            SshSettings = new SshSecret { TerminalColors = SshTerminalColors.DefaultPreset, CharacterSet = "Unicode (UTF - 8)", Font = "Courier New", FontSize = 14, Port = "22" },
            TabNamingSettings = new TabNamingSettings { DisplayServerNameBeforeSecretName = true, ReplaceLocalSecretNameWithMapped = false }
        };

        public override IList<string> ExternalLauncherFolders { get; } = new List<string>();

        public override Task ActivateApplication()
        {
            // Brings all of the app's windows forward; the returned task is already complete.
            NSRunningApplication.CurrentApplication.Activate(NSApplicationActivationOptions.ActivateAllWindows | NSApplicationActivationOptions.ActivateIgnoringOtherWindows);
            return Task.FromResult(true);
        }

        protected override string GetConfigValueInternal(GeneralConfigKey key, bool perUserOnly = false)
        {
            // Keys are stored under the lowercase enum name; for example,
            // DisableClipboardClientToServer becomes "disableclipboardclienttoserver". perUserOnly
            // is ignored.
            var keyString = key.ToString().ToLowerInvariant();

            // A missing key reads as an empty string, never null.
            string val = defaults.StringForKey(keyString) ?? String.Empty;

            return val;
        }

        /// <summary>
        /// Writes without calling Synchronize and always returns true.
        /// </summary>
        public override bool SetConfigPerUserValue(GeneralConfigKey key, string value)
        {
            var keyString = key.ToString().ToLowerInvariant();

            defaults.SetString(value, keyString);

            return true;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public override string GetAdminConfigValue(GeneralConfigKey key)
        {
            return null;
        }

    }
}
