/*
 * Acts as the macOS application delegate. On launch it quits if another copy of the same bundle is
 * already running, and it wires up menu delegates, global exception handlers and an Apple Event
 * handler for URL-scheme launches. UpdateActiveCopyPasteController keeps a stack of focused
 * controllers ordered by their Level and copies the commands of the active one into private
 * fields. UpdateMenu and MenuWillOpen enable or hide items from those fields, and the exported
 * action methods run the same fields when an item is chosen. Protocol URL parameters that arrive
 * before the IoC container can serve the launcher manager are parked in
 * AppSetup.PendingProtocolParameters and replayed later.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Web;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Core.DependencyInjection;
using Dratanor.ConnectionManager.Core.Localization.Converters;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Mac.Core;
using MvvmCross.Platforms.Mac.Views;
using Newtonsoft.Json;
using NLog;
using ObjCRuntime;
using Constants = Dratanor.ConnectionManager.Common.Constants;

namespace Dratanor.ConnectionManager.Mac;
using Logger = NLog.Logger;
/// <summary>
/// Application Delegate class for CM
/// </summary>
[Register("AppDelegate")]
public class AppDelegate : MvxApplicationDelegate<AppSetup, App>, INSMenuDelegate
{
    #region Commands

    /// <summary>
    /// Menu command fields, filled from the active controller by the two-argument
    /// UpdateActiveCopyPasteController. They are read both when enabling items and when the
    /// matching action runs, and any of them is null when no controller supplies it.
    /// </summary>
    private IMvxCommand CreateFolderCommand;
    private IMvxCommand CreateRDPCommand;
    private IMvxCommand CreateSSHCommand;
    private IMvxCommand CreateSecretCommand;
    private IMvxCommand ConnectCommand;
    private IMvxCommand EditCommand;
    private IMvxCommand DeleteCommand;
    private IMvxCommand ImportFromJsonCommand;
    private IMvxCommand ImportFromCsvCommand;
    private IMvxCommand ImportFromRdpCommand;
    private IMvxCommand ImportFromRdcManCommand;
    private IMvxCommand ImportFromDevolutionsCommand;
    private IMvxCommand DuplicateCommand;
    private IMvxCommand ExportCommand;
    private IMvxCommand CreateSshGroupCommand;
    private IMvxCommand CutCommand;
    private IMvxCommand CopyCommand;
    private IMvxCommand PasteCommand;
    private IMvxCommand SelectAllCommand;

    #endregion

    public static        SidebarViewController SidebarController;
    public static        DetailViewController  DetailController;
    /// <summary>
    /// Last AppSettings.LockedMode value applied to the File menu, so item visibility is recomputed
    /// only when that setting changes.
    /// </summary>
    public static        bool                  lockedMode;
    /// <summary>
    /// Passed as the answer to the deferred termination request, so its value once the main window
    /// has closed decides whether quitting goes ahead.
    /// </summary>
    public static        bool                  applicationIsExiting;
    /// <summary>
    /// Gates most command-driven items in Update and UpdateAppMenuActions; it is changed through
    /// UpdateActiveState.
    /// </summary>
    public static        bool                  Active = true;
    public static        MainViewController    MainController;
    public static        bool                  IsCopying;
    public static        List<string>          CurrentElements;

    /// <summary>
    /// Resolved lazily in UpdateAppMenuActions and used by Migrate, which therefore needs at least
    /// one earlier app-menu update.
    /// </summary>
    private IAppMenuSharedCommandManager commands;

    /// <summary>
    /// Stack of focused controllers. Pushing a controller of Level L first trims the stack to L
    /// entries, so a controller usually sits at the index equal to its Level.
    /// </summary>
    private List<ICopyPasteController>         controllers      = new(4);
    private static readonly Logger              logger           = LogManager.GetLogger("Dratanor.ConnectionManager.Mac.AppDelegate");

    public static AppDelegate App;
    /// <summary>
    /// 1 when the active controller blocks shortcuts, otherwise 2; it is copied into the
    /// IndentationLevel of several app and edit menu items.
    /// </summary>
    public        int         Shortcuts;

    /// <summary>
    /// Search field of the active controller. Find gives it focus, and edit item 10 is enabled only
    /// while it is set.
    /// </summary>
    private NSTextField filter;

    /// <summary>
    /// libSystem call used by GetSystemProperty; oldLen points to an in/out buffer holding the size
    /// of the output.
    /// </summary>
    [DllImport("/usr/lib/libSystem.dylib")]
    internal static extern int sysctlbyname([MarshalAs(UnmanagedType.LPStr)] string property, nint output, nint oldLen, nint newp, uint newlen);

    public static string[] CommandLine { get; set; }

    protected override object GetAppStartHint(object hint = null)
    {
        // A protocol URL that arrived before startup replaces the hint with the single "-locked"
        // argument, whatever CommandLine held. An empty parameter dictionary counts too, because
        // only null is tested here.
        if (AppSetup.PendingProtocolParameters != null)
            CommandLine = ["-locked"];
        return CommandLine;
    }

    /// <summary>
    /// Example: short version "2.1", bundle version "45" and BuildTag "beta" give "2.1-45-beta";
    /// without a tag the result is "2.1-45".
    /// </summary>
    public static string AppVersion
    {
        get
        {
            NSBundle main = NSBundle.MainBundle;
            NSString verShort = (NSString)main.ObjectForInfoDictionary("CFBundleShortVersionString");
            NSString verBundle = (NSString)main.ObjectForInfoDictionary("CFBundleVersion");
            // A missing or non-string BuildTag becomes the empty string, which drops the third
            // part.
            string custom = main.ObjectForInfoDictionary("BuildTag") as NSString ?? "";
            if (custom.Length > 0)
                return $"{verShort}-{verBundle}-{custom}";
            return $"{verShort}-{verBundle}";
        }
    }

    /// <summary>
    /// Read-only Objective-C properties under these keys, each returning a fixed title string.
    /// </summary>
    [Export("aboutApp")]  private string aboutApp => "About Dratanor Connection Manager";
    [Export("hideApp")]   private string hideApp  => "Hide Dratanor Connection Manager";
    [Export("quitApp")]   private string quitApp  => "Quit Dratanor Connection Manager";
    [Export("importApp")]   private string importApp  => "Dratanor Connection Manager (.json)";


    public static NSApplication application => NSApplication.SharedApplication;

    [Export("applicationWillFinishLaunching:"), DynamicDependency("FinishingLaunching")]
    public void FinishingLaunching (NSNotification _)
    {
        // The count includes this process, so more than one means another instance is already
        // running. The delegate is detached first so that termination skips
        // ApplicationShouldTerminate, which would wait for MainController to close its window.
        if (NSRunningApplication.GetRunningApplications (NSBundle.MainBundle.BundleIdentifier).Length > 1) {
            application.Delegate = null;
            application.Terminate (this);
        }
        // Only when the application answers startDictation: is item 11 of the tag-3 submenu (the
        // one UpdateMenu passes to UpdateEditMenuActions) pointed at it.
        var startDictationAction = new Selector ("startDictation:");
        if (application.RespondsToSelector(startDictationAction)) {
            var item = application.MainMenu.ItemWithTag(3)!.Submenu.ItemAt (11)!;
            item.Target = application;
            item.Action = startDictationAction;
        }
        // With several screens this object becomes the delegate of every top-level submenu, so
        // MenuWillOpen refreshes each menu just before it opens. With one screen, only UpdateMenu
        // keeps the menus current.
        if (NSScreen.Screens.Length > 1)
            foreach (var item in application.MainMenu.Items)
                item.Submenu.Delegate = this;

        App = this;
        // With an empty stack this call only applies the locked-mode visibility and runs
        // UpdateMenu; it needs App and the main menu to exist.
        UpdateActiveCopyPasteController(null);

        // All three handlers report through the IErrorProcessingManager singleton and fall back to
        // a critical log entry if that fails.
        ObjCRuntime.Runtime.MarshalObjectiveCException += OnObjcException;
        AppDomain.CurrentDomain.UnhandledException += OnCSException;
        TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;

        AppSettings.SettingsChanged(null);
        ConnectionManagerUIBinding.Setup.SetupUI();

        PreferencesManager.Shared.SetBool(false, "NSFullScreenMenuItemEverywhere");

        // Register Apple Event handler for protocol URLs (URL scheme handling)
        NSAppleEventManager.SharedAppleEventManager.SetEventHandler(
            target: this,
            handler: new Selector("handleGetURLEvent:withReplyEvent:"),
            eventClass: AEEventClass.Internet,
            eventID: AEEventID.GetUrl
        );
    }

    [Export("handleGetURLEvent:withReplyEvent:"), DynamicDependency("HandleGetURLEvent")]
    public void HandleGetURLEvent(NSAppleEventDescriptor evt, NSAppleEventDescriptor replyEvt)
    {
        try
        {
            // The direct object carries the URL string; a missing or empty one is ignored without
            // logging.
            var keyDirectObj = evt.ParamDescriptorForKeyword(AppleEventKeywords.DirectObject);

            if (keyDirectObj == null)
            {
                return;
            }

            var urlStr = keyDirectObj.StringValue;

            if (string.IsNullOrEmpty(urlStr))
            {
                return;
            }
            
            // A malformed string makes Uri throw. The outer catch logs it, and nothing is stored.
            var uri = new Uri(urlStr);

            // Only the query string is used. For "?id=5&mode=ssh" the dictionary becomes id→"5"
            // and mode→"ssh". A repeated key such as "a=1&a=2" yields the single value "1,2", and
            // a bare item with no '=' has a null key and is skipped.
            var query = HttpUtility.ParseQueryString(uri.Query);

            var parameters = new Dictionary<string, string>();

            foreach (var key in query.AllKeys)
            {
                if (key != null)
                {
                    parameters[key] = query[key];
                }
            }

            // Bring app to foreground
            NSApplication.SharedApplication.Activate();

            // Try to process immediately if app is ready, otherwise defer
            try
            {
                // Resolve throws while the type is not yet registered. That case, a null provider
                // and an empty dictionary all end with the parameters stored for DidBecomeActive.
                var launcherManager = Mvx.IoCProvider?.Resolve<IExternalLauncherManager>();
                if (launcherManager != null && parameters.Count > 0)
                {
                    launcherManager.ProcessProtocolUrl(parameters);
                }
                else
                {
                    AppSetup.PendingProtocolParameters = parameters;
                }
            }
            catch (Exception ex)
            {
                // App not ready yet, store for later
                logger.Debug(ex, "Protocol Handler: Could not process URL immediately (app may still be initializing)");
                AppSetup.PendingProtocolParameters = parameters;
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Protocol Handler: Error handling URL event");
        }
    }

    public void ApplicationStarted(bool log, bool switched)
    {
        if (log)
        {
            logger.Warn("");
            logger.Warn(switched ? "Application switched to this folder." : "Application started.");
            logger.Warn("App Version - " + AppVersion + ".");
            logger.Warn("OS Version - " + NSProcessInfo.ProcessInfo.OperatingSystemVersionString + ".");
            logger.Warn("Processor - " + GetSystemProperty("machdep.cpu.brand_string") + ".");
            // Shifting by 30 converts bytes to whole GiB and truncates: 17179869184 bytes gives
            // 16, and 8.5 GiB gives 8.
            logger.Warn("Physical Memory - " + (NSProcessInfo.ProcessInfo.PhysicalMemory >> 30) + " GiB.");
            logger.Warn("");
        }
    }

    [DynamicDependency(nameof(WillResignActive))]
    public override void WillResignActive (NSNotification _)
    {
        DetailController?.Deactivate();
    }

    [DynamicDependency(nameof(DidBecomeActive))]
    public override void DidBecomeActive(NSNotification notification)
    {
        // Check for pending protocol parameters that were deferred
        if (AppSetup.PendingProtocolParameters != null && AppSetup.PendingProtocolParameters.Count > 0)
        {
            var pending = AppSetup.PendingProtocolParameters;
            // The field is cleared before processing, so each set is tried at most once. If the
            // launcher manager cannot be resolved or throws, the parameters are dropped, not
            // stored again.
            AppSetup.PendingProtocolParameters = null;

            try
            {
                var launcherManager = Mvx.IoCProvider?.Resolve<IExternalLauncherManager>();
                if (launcherManager != null)
                {
                    launcherManager.ProcessProtocolUrl(pending);
                }
            }
            catch (Exception ex)
            {
                logger.Debug(ex, "Protocol Handler: Could not process pending parameters in DidBecomeActive");
            }
        }
    }

    public static string GetSystemProperty(string property)
    {
        // Eight-byte buffer for the size value. sysctlbyname reads it as the output capacity and
        // writes back the length it needs or used.
        nint length = Marshal.AllocHGlobal(sizeof(long));
        nint value = IntPtr.Zero;
        try
        {
            // The first call passes a null output so that only the required length is written.
            sysctlbyname(property, IntPtr.Zero, length, IntPtr.Zero, 0);
            // The second call fills a buffer of exactly that length, which is then read as a
            // NUL-terminated ANSI string. An example is the processor name for
            // "machdep.cpu.brand_string".
            value = Marshal.AllocHGlobal((nint)Marshal.ReadInt64(length));
            sysctlbyname(property, value, length, IntPtr.Zero, 0);
            return Marshal.PtrToStringAnsi(value);
        }
        finally
        {
            // Both frees run even if a call throws. value is still zero if the failure came before
            // its allocation, and FreeHGlobal ignores a zero pointer.
            Marshal.FreeHGlobal(value);
            Marshal.FreeHGlobal(length);
        }
    }

    [Export("applicationShouldTerminate:"), DynamicDependency(nameof(ApplicationShouldTerminate))]
    public override NSApplicationTerminateReply ApplicationShouldTerminate(NSApplication app)
    {
        // Termination is answered Later and decided once the main window finishes closing.
        // ContinueWith runs even if that task faults or is cancelled, and the reply is sent on the
        // main thread with applicationIsExiting, so a false value cancels the quit.
        MainController.CloseWindowAsync(isMainWindow: true).ContinueWith(_ => InvokeOnMainThread(() => app.ReplyToApplicationShouldTerminate(applicationIsExiting)));
        return NSApplicationTerminateReply.Later;
    }

    [DynamicDependency(nameof(ApplicationShouldTerminateAfterLastWindowClosed))]
    public override bool ApplicationShouldTerminateAfterLastWindowClosed (NSApplication sender) => true;

    [Export("writeLog:debugInfo:"), DynamicDependency("WriteLog")]
    public void WriteLog(NSString message, NSString debugInfo)
    {
        // Objective-C entry point; null NSStrings stay null and are skipped by the overload below.
        WriteLog(message?.ToString(), debugInfo?.ToString());
    }

    /// <summary>
    /// debugInfo is logged at Debug level and message at Warn level; each is written only when it
    /// is non-null.
    /// </summary>
    public void WriteLog(string message, string debugInfo = null)
    {
        if (debugInfo != null)
            logger.Debug(debugInfo.ToString());
        if (message != null)
            logger.Warn(message.ToString());
    }

    #region Error Handling

    private static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs unobservedTaskExceptionEventArgs)
    {
        Exception e = unobservedTaskExceptionEventArgs.Exception;

        try
        {
            // Exceptions recognised as harmless stop here without reaching the error manager.
            if (TryHandleExceptionSilently(e))
                return;

            // GetSingleton is called on a provider that may still be null. The resulting exception
            // is caught below, and the null-conditional fallback then logs nothing.
            var errorManager = Mvx.IoCProvider.GetSingleton<IErrorProcessingManager>();
            errorManager.ProcessUnhandledException(e);
        }
        catch (Exception ex)
        {
            Mvx.IoCProvider?.GetSingleton<ILoggerFactory>()?.CreateLogger<AppDelegate>().LogCritical(ex, "Fatal error occured");
        }
    }

    /// <summary>
    /// Only the inner exception is inspected, which for a task exception is the wrapped original.
    /// The result is true only when the Rebex wrapper reports the exception as handled, or when a
    /// SocketException carries exactly the message "Operation canceled".
    /// </summary>
    private static bool TryHandleExceptionSilently(Exception e)
    {
        bool result = false;

        if (e.InnerException?.Source?.StartsWith("Rebex.") == true)
        {
            result = RebexWrapper.ProcessUnhandledRebexException(e);
        }
        else if (e.InnerException is System.Net.Sockets.SocketException && e.InnerException.Message == "Operation canceled")
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Objective-C exceptions raised during marshalling are logged with their debug description and
    /// then reported as fatal with a fixed message, whatever their content.
    /// </summary>
    private static void OnObjcException(object sender, ObjCRuntime.MarshalObjectiveCExceptionEventArgs unhandledExceptionEventArgs)
    {
        NSException ex = unhandledExceptionEventArgs.Exception;

        LogManager.GetCurrentClassLogger().Error(ex.DebugDescription);

        try
        {
            var errorManager = Mvx.IoCProvider.GetSingleton<IErrorProcessingManager>();
            errorManager.ProcessFatalError("Unknown Exception occurred\nApplication will be closed");
        }
        catch (Exception e)
        {
            Mvx.IoCProvider?.GetSingleton<ILoggerFactory>()?.CreateLogger<AppDelegate>().LogCritical(e, "Fatal error occured");
        }
    }

    private static void OnCSException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
    {
        // The as-cast yields null when the thrown object is not an Exception, and that null is
        // passed on unchanged.
        Exception e = unhandledExceptionEventArgs.ExceptionObject as Exception;

        try
        {
            var errorManager = Mvx.IoCProvider.GetSingleton<IErrorProcessingManager>();
            errorManager.ProcessUnhandledException(e);
        }
        catch (Exception ex)
        {
            Mvx.IoCProvider?.GetSingleton<ILoggerFactory>()?.CreateLogger<AppDelegate>().LogCritical(ex, "Fatal error occured");
        }
    }

    #endregion

    public void UpdateActiveCopyPasteController (ICopyPasteController copyPasteController)
    {
        // Covers all items of the tag-2 submenu except the last. In locked mode only item 0 is
        // shown and items 1 onward are hidden; outside locked mode it is the reverse. The last
        // item keeps its state.
        if (lockedMode != AppSettings.LockedMode) {
            lockedMode  = AppSettings.LockedMode;
            var items = application.MainMenu.ItemWithTag(2).Submenu.Items;
            for (int i = 0; i < items.Length - 1; i++)
                items[i].Hidden = lockedMode != (i == 0);
        }

        // Null means the top controller is leaving. It is popped and the one beneath becomes
        // active again, but the bottom entry is never popped.
        if (copyPasteController == null && controllers.Count > 1) {
            controllers.RemoveAt (controllers.Count - 1);
            copyPasteController = controllers[controllers.Count - 1];
        } else if (copyPasteController != null) {
            // Example: with [Sidebar, A(1), B(2)] and a new controller C of Level 1, entries are
            // removed down to [Sidebar] and the stack becomes [Sidebar, C].
            while (controllers.Count > copyPasteController.Level)
                controllers.RemoveAt (controllers.Count - 1);

            // An empty stack that receives a controller of Level above zero gets SidebarController
            // at the bottom first. A Level-2 controller X then gives [Sidebar, X].
            if (controllers.Count == 0 && copyPasteController.Level > 0 && SidebarController != null)
                controllers.Add (SidebarController);

            controllers.Add (copyPasteController);
        }

        // With null and at most one entry, the command fields keep their previous values and only
        // the menus are refreshed.
        if (copyPasteController is not null)
        {
            UpdateActiveCopyPasteController (copyPasteController, true);
        }

        UpdateMenu();
    }

    void UpdateActiveCopyPasteController (ICopyPasteController copyPasteController, bool direct)
    {
        // Controllers that lack IViewControllerWithCommands still provide cut, copy, paste,
        // select-all and the filter. Their other command fields become null when the call is
        // direct.
        IViewControllerWithCommands viewControllerWithCommands = copyPasteController as IViewControllerWithCommands;

        // When direct is true every field is replaced. When false, as for the controller beneath a
        // transparent one, a field is replaced only if it is null or cannot execute, so executable
        // commands from above win and the lower level fills the gaps. Example: a transparent
        // Level-2 controller whose CutCommand cannot execute takes Level 1's executable
        // CutCommand.
        if (direct || ImportFromDevolutionsCommand?.CanExecute() != true)
            ImportFromDevolutionsCommand = viewControllerWithCommands?.ImportFromDevolutionsCommand;
        if (direct || ImportFromRdcManCommand?.CanExecute() != true)
            ImportFromRdcManCommand = viewControllerWithCommands?.ImportFromRdcManCommand;

        if (direct || ImportFromJsonCommand?.CanExecute() != true)
            ImportFromJsonCommand = viewControllerWithCommands?.ImportFromJsonCommand;

        if (direct || CreateSshGroupCommand?.CanExecute() != true)
            CreateSshGroupCommand = viewControllerWithCommands?.CreateSshGroupCommand;

        if (direct || ImportFromCsvCommand?.CanExecute() != true)
            ImportFromCsvCommand = viewControllerWithCommands?.ImportFromCsvCommand;

        if (direct || ImportFromRdpCommand?.CanExecute() != true)
            ImportFromRdpCommand = viewControllerWithCommands?.ImportFromRdpCommand;

        if (direct || CreateFolderCommand?.CanExecute() != true)
            CreateFolderCommand = viewControllerWithCommands?.CreateFolderCommand;

        if (direct || CreateSecretCommand?.CanExecute() != true)
            CreateSecretCommand = viewControllerWithCommands?.CreateSecretCommand;

        if (direct || CreateRDPCommand?.CanExecute() != true)
            CreateRDPCommand = viewControllerWithCommands?.CreateRdpSecretCommand;

        if (direct || CreateSSHCommand?.CanExecute() != true)
            CreateSSHCommand = viewControllerWithCommands?.CreateSshSecretCommand;

        if (direct || ExportCommand?.CanExecute() != true)
            ExportCommand = viewControllerWithCommands?.ExportSelectedItemCommand;

        if (direct || DuplicateCommand?.CanExecute() != true)
            DuplicateCommand = viewControllerWithCommands?.DuplicateCommand;

        if (direct || PasteCommand?.CanExecute() != true)
            PasteCommand = copyPasteController.PasteCommand;
        if (direct || SelectAllCommand?.CanExecute() != true)
            SelectAllCommand = copyPasteController.SelectAllCommand;

        if (direct || ConnectCommand?.CanExecute() != true)
            ConnectCommand = viewControllerWithCommands?.ConnectCommand;

        if (direct || CopyCommand?.CanExecute() != true)
            CopyCommand = copyPasteController.CopyCommand;

        if (direct || DeleteCommand?.CanExecute() != true)
            DeleteCommand = viewControllerWithCommands?.DeleteCommand;

        if (direct || CutCommand?.CanExecute() != true)
            CutCommand = copyPasteController.CutCommand;

        if (direct || EditCommand?.CanExecute() != true)
            EditCommand = viewControllerWithCommands?.EditCommand;

        if (direct || filter is null)
            filter = copyPasteController.Filter;

        // The recursion continues down the stack while each visited controller is transparent and
        // above Level 0. It reads controllers[Level - 1], so it depends on the stack indices
        // matching Level.
        if (copyPasteController.IsTranparent && copyPasteController.Level > 0)
            UpdateActiveCopyPasteController (controllers[copyPasteController.Level - 1], false);

        // Assigned after the recursion, so the lowest controller visited decides the final value.
        Shortcuts = copyPasteController.ShortcutsBlocked ? 1 : 2;
    }

    public void UpdateActiveState (bool active)
    {
        // Setting this to false disables every item that goes through Update on the next refresh.
        Active = active;
        UpdateMenu();
    }

    public void UpdateMenu()
    {
        // Top-level items are found by tags 1 to 6, and each refresh below relies on those tags
        // existing in the main menu.
        NSMenu menu = application.MainMenu;

        UpdateAppMenuActions(menu.ItemWithTag(1).Submenu);
        UpdateFileMenuActions(menu.ItemWithTag(2).Submenu);
        UpdateEditMenuActions(menu.ItemWithTag(3).Submenu);

        if (DetailController is not null)
        {
            DetailController.UpdateViewMenuActions(menu.ItemWithTag(4).Submenu);
            DetailController.UpdateWindowMenuActions(menu.ItemWithTag(5).Submenu);
        }
        else
        {
            // With no detail view, view items 0 to 2 and window items tagged 1 to 4 are disabled.
            NSMenu view = menu.ItemWithTag(4).Submenu;
            NSMenuItem fullScreenItem = view.ItemAt (0);
            view.ItemAt (1).Enabled = view.ItemAt (2).Enabled = fullScreenItem.Enabled = false;
            NSMenu window = menu.ItemWithTag (5).Submenu;
            NSMenuItem oneWindowItem = window.ItemWithTag (1);
            window.ItemWithTag (2).Enabled = window.ItemWithTag(3).Enabled = window.ItemWithTag(4).Enabled = oneWindowItem.Enabled = false;
        }

        // Item 0 of the tag-6 submenu stays enabled only while no view is in full-screen mode.
        menu.ItemWithTag(6).Submenu!.ItemAt(0)!.Enabled = IWindow.ViewTagInFullScreenMode is null;
    }

    private void Update (NSMenu menu, int index, IMvxCommand command)
    {
        // An item is enabled only when the app is active, the command exists and it can execute.
        menu.ItemAt(index)!.Enabled = Active && command is not null && command.CanExecute();
    }

    private void Update(NSMenu menu, int index, IMvxCommand command, bool rule, bool except)
    {
        // rule is an extra condition on the command test. except enables the item regardless, even
        // with a null command.
        menu.ItemAt(index)!.Enabled = (Active && rule && command is not null && command.CanExecute()) || except;
    }

    private void UpdateAppMenuActions(NSMenu menu)
    {
        bool fullScreen = IWindow.ViewTagInFullScreenMode is not null;
        // An empty controller stack is treated like an open dialog.
        bool dialogShown = AppPresenter.DialogShown || controllers.Count == 0;

        NSMenuItem firstItem = menu.ItemAt (0);
        NSMenuItem secondItem = menu.ItemAt (1);

        // Items 0 and 1 ignore Active and depend only on dialogs and full screen.
        secondItem.Enabled = firstItem.Enabled = !dialogShown && !fullScreen;

        NSMenuItem lockedMenuItem = menu.ItemAt(3);
        NSMenuItem unlockedMenuItem = menu.ItemAt(4);
        lockedMenuItem.Enabled = unlockedMenuItem.Enabled = menu.ItemAt(5).Enabled = menu.ItemAt(6).Enabled = Active && !dialogShown && !fullScreen;

        commands ??= Mvx.IoCProvider?.Resolve<IAppMenuSharedCommandManager>();
        // Resolved again on every call, separately from the cached commands field. Items 3 and 4
        // additionally require the shared enable or disable command to be executable.
        IAppMenuSharedCommandManager sharedCommands = Mvx.IoCProvider?.Resolve<IAppMenuSharedCommandManager>();
        lockedMenuItem.Enabled = lockedMenuItem.Enabled & sharedCommands?.EnableEncryptedModeCommand?.CanExecute() is true;
        unlockedMenuItem.Enabled = unlockedMenuItem.Enabled & sharedCommands?.DisableEncryptedModeCommand?.CanExecute() is true;

        // Item 5 is hidden when locked mode is not enabled, or when locked mode is on with a
        // storage mode other than DigitalVault. Item 6 is hidden only in the second case.
        menu.ItemAt (5).Hidden = !AppSettings.LockedModeEnabled || (AppSettings.LockedMode && AppSettings.storageMode != Constants.DataFormatType.DigitalVault);
        menu.ItemAt (6).Hidden = AppSettings.LockedMode && AppSettings.storageMode != Constants.DataFormatType.DigitalVault;

        menu.ItemAt(11).Enabled = menu.ItemAt (15).Enabled = !dialogShown;
        menu.ItemAt (12).IndentationLevel = menu.ItemAt (15).IndentationLevel = menu.ItemAt(11).IndentationLevel = Shortcuts;
    }

    private void UpdateFileMenuActions(NSMenu menu)
    {
        // Items 0 and 6 are not touched here and keep whatever state they already have.
        Update(menu, 1, CreateFolderCommand);
        Update(menu, 2, CreateRDPCommand);
        Update(menu, 3, CreateSshGroupCommand);
        Update(menu, 4, CreateSecretCommand);
        Update(menu, 5, ConnectCommand);
        Update(menu, 7, ExportCommand);
        Update(menu, 8, ImportFromJsonCommand);
        Update(menu, 9, DuplicateCommand);
    }

    public void UpdateEditMenuActions(NSMenu menu)
    {
        // Unlike the app menu, an empty controller stack is not counted as a dialog here.
        bool dialogShown = AppPresenter.DialogShown;
        bool fullScreen = IWindow.ViewTagInFullScreenMode is not null;

        NSMenuItem cutAction = menu.ItemAt(3);
        NSMenuItem copyAction = menu.ItemAt(4);
        NSMenuItem pasteAction = menu.ItemAt(5);
        NSMenuItem deleteAction = menu.ItemAt(6);

        // While a dialog is shown these items lose their target, so AppKit sends the actions along
        // the responder chain to the dialog. The except argument below keeps them enabled.
        cutAction.Target = copyAction.Target = pasteAction.Target = deleteAction.Target = dialogShown ? null : this;
        copyAction.IndentationLevel = pasteAction.IndentationLevel = menu.ItemAt(12).IndentationLevel = cutAction.IndentationLevel = Shortcuts;

        Update(menu, 3, CutCommand, true, dialogShown);
        Update(menu, 4, CopyCommand, true, dialogShown);
        Update(menu, 5, PasteCommand, true, dialogShown);
        Update(menu, 6, DeleteCommand, !fullScreen, dialogShown);
        // Select All is also enabled while the app is active and the key window's first responder
        // is an IListView.
        Update(menu, 7, SelectAllCommand, true, Active && (application.KeyWindow?.FirstResponder is IListView || dialogShown));
        Update(menu, 9, EditCommand, !fullScreen, false);

        menu.ItemAt(10).Enabled = Active && !fullScreen && filter is not null;

        menu.ItemAt(11).Enabled = !dialogShown && !fullScreen;
        menu.ItemAt(12).Enabled = !fullScreen;
    }

    [Export("menuWillOpen:"), DynamicDependency(nameof(MenuWillOpen))]
    public void MenuWillOpen(NSMenu menu)
    {
        // Titles are compared literally; a menu matching none of these keeps its current state.
        // This runs only for submenus given this delegate at launch.
        switch (menu.Title)
        {
            case "File":
                UpdateFileMenuActions(menu);
                break;
            case "Edit":
                UpdateEditMenuActions (menu);
                break;
            case "View":
                DetailController?.UpdateViewMenuActions (menu);
                break;
            case "Window":
                DetailController?.UpdateWindowMenuActions (menu);
                break;
            case "Help":
                DetailController?.UpdateHelpMenuActions (menu);
                break;
            case "App Menu":
                UpdateAppMenuActions (menu);
                break;
        }
    }

    [DynamicDependency(nameof(MenuWillHighlightItem))]
    public void MenuWillHighlightItem (NSMenu menu, NSMenuItem item) { }

    [Action("about:"), DynamicDependency(nameof(About))]
    public void About(NSObject sender)
    {
        // The returned task is not awaited.
        MainController.ViewModel.AboutScreenCommand.ExecuteAsync();
    }

    [Action("checkUpdates:"), DynamicDependency(nameof(CheckUpdates))]
    public void CheckUpdates(NSObject a)
    {
        MainController.CheckUpdates();
    }

    [Action("migrate:"), DynamicDependency(nameof(Migrate))]
    public void Migrate(NSMenuItem sender)
    {
        // Tags 0 to 3 choose the command to run; any other tag does nothing. A null commands field
        // throws here.
        var action = sender.Tag switch
        {
            0 => commands.EnableEncryptedModeCommand.Execute,
            1 => commands.DisableEncryptedModeCommand.Execute,
            2 => commands.SelectApplicationModeCommand.Execute,
            3 => commands.SelectUserDataLocationCommand.Execute,
            _ => null as Action
        };
        action?.Invoke();
    }

    [Action("signIn:"), DynamicDependency(nameof(SignIn))]
    public void SignIn(NSObject a)
    {
        // Runs the sidebar's unlock command directly, without a menu-state check.
        SidebarController.UnlockLocalRepositoryCommand.Execute();
    }

    [Action("connect:"), DynamicDependency(nameof(Connect))]
    public void Connect(NSObject a)
    {
        // Menu enablement keeps a null ConnectCommand from being chosen; this method itself does
        // not check for null.
        ConnectCommand.Execute();
    }

    [Action("new:"), DynamicDependency(nameof(Create))]
    public void Create(NSMenuItem sender)
    {
        // Tag 2 runs CreateSSHCommand and tag 3 runs CreateSshGroupCommand; unknown tags are
        // ignored.
        switch (sender.Tag) {
            case 0:
                CreateFolderCommand.Execute();
                break;
            case 1:
                CreateRDPCommand.Execute();
                break;
            case 2:
                CreateSSHCommand.Execute();
                break;
            case 3:
                CreateSshGroupCommand.Execute();
                break;
            case 4:
                CreateSecretCommand.Execute();
                break;
        }
    }

    [Action("edit:"), DynamicDependency(nameof(Edit))]
    public void Edit(NSObject a)
    {
        EditCommand.Execute();
    }

    [Action("duplicate:"), DynamicDependency(nameof(Duplicate))]
    public void Duplicate(NSObject a)
    {
        DuplicateCommand.Execute();
    }

    [Action("export:"), DynamicDependency(nameof(Export))]
    public void Export(NSObject a)
    {
        ExportCommand.Execute();
    }

    [Action("import:"), DynamicDependency(nameof(Import))]
    public void Import(NSMenuItem sender)
    {
        // Tags 0 to 4 select the import source; unknown tags are ignored.
        switch (sender.Tag) {
            case 0:
                ImportFromJsonCommand.Execute();
                break;
            case 1:
                ImportFromCsvCommand.Execute();
                break;
            case 2:
                ImportFromRdpCommand.Execute();
                break;
            case 3:
                ImportFromRdcManCommand.Execute();
                break;
            case 4:
                ImportFromDevolutionsCommand.Execute();
                break;
        }
    }

    [Action("cut:"), DynamicDependency(nameof(Cut))]
    public void Cut(NSObject a)
    {
        // While a dialog is shown the item has no target, so this method is not reached; otherwise
        // the item is enabled only when CutCommand can execute.
        CutCommand.Execute();
    }

    [Action("copy:"), DynamicDependency(nameof(Copy))]
    public void Copy(NSObject a)
    {
        CopyCommand.Execute();
    }

    [Action("paste:"), DynamicDependency(nameof(Paste))]
    public void Paste(NSObject a)
    {
        PasteCommand.Execute();
    }

    [Action("selectAll:"), DynamicDependency(nameof(SelectAll))]
    public void SelectAll(NSObject a)
    {
        SelectAllCommand.Execute();
    }

    [Action("delete:"), DynamicDependency(nameof(Delete))]
    public void Delete(NSObject a)
    {
        DeleteCommand.Execute();
    }

    [Action("find:"), DynamicDependency(nameof(Find))]
    public void Find(NSObject a)
    {
        // Gives keyboard focus to the active controller's search field in the main window.
        AppPresenter.MainWindow.MakeFirstResponder (filter);
    }

    [Action("performTabCommand:"), DynamicDependency(nameof(PerformTabCommand))]
    public void PerformTabCommand(NSMenuItem sender)
    {
        DetailController.PerformTabCommand((int)sender.Tag);
    }

    [Action("changeTabMode:"), DynamicDependency(nameof(ChangeTabMode))]
    public void ChangeTabMode(NSMenuItem sender)
    {
        // Menu tags are one-based and tab modes zero-based, so tag 1 selects mode 0.
        DetailController.ChangeTabMode((int)sender.Tag - 1);
    }

    [Action("showHelp:"), DynamicDependency(nameof(ShowHelp))]
    public void ShowHelp(NSObject a)
    {
        // Opens the fixed online help address with the default handler; the error output is
        // discarded.
        NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl("https://help.example/online-help/connection-manager/start.htm"), NSWorkspaceLaunchOptions.Default, new NSDictionary(), out var _);
    }
}
