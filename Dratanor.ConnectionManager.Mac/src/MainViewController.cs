/*
 * Hosts the main window as a split view with a resizable sidebar and a content area, saves the
 * sidebar width, and answers close requests coming from the view model. The constructor processes
 * pending protocol parameters in the background. It can also start an update check: CheckUpdate
 * runs off the main thread and fills shared fields (showAlert, updateFetchFailed,
 * updateErrorMessage, url, changelog). ShowAlertAsync then reads those fields on the main thread
 * and decides between an error dialog, an update dialog, a "latest version" dialog or simply
 * showing the main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.Platforms.Mac.Views;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac;

/// <summary>
/// Main window controller
/// </summary>
[Register("MainViewController")]
[MvxWindowPresentation]
[MvxViewFor(typeof(MainViewModel))]
public class MainViewController : ViewController<MainViewModel>, INSSplitViewDelegate
{
    /// <summary>
    /// Bound to the view model's cancel-close interaction; CancelCloseWindow clears the exiting
    /// flag again.
    /// </summary>
    protected ModelToViewInteraction<MainViewController, MainViewModel, CloseWindowRequest> CancelCloseWindowInteraction;
    /// <summary>
    /// Bound to the view model's close interaction; CloseWindow either terminates the app or only
    /// marks it as exiting.
    /// </summary>
    protected ModelToViewInteraction<MainViewController, MainViewModel, CloseWindowRequest> CloseWindowInteraction;
    /// <summary>
    /// True only after CheckUpdate found a strictly newer server version together with a url and a
    /// changelog.
    /// </summary>
    private bool showAlert;
    private bool download;
    /// <summary>
    /// Set by any failed check step or escaping exception, and cleared both at the start of
    /// CheckUpdate and after ShowAlertAsync has shown the error dialog.
    /// </summary>
    private bool updateFetchFailed;
    /// <summary>
    /// Four variants of the wait message with zero to three trailing dots, cycled by UpdateWindow.
    /// </summary>
    private readonly string[] texts;
    /// <summary>
    /// Filled from the url element of the update response and not reset between checks, so a value
    /// from an earlier check survives if a later response lacks it.
    /// </summary>
    private string url;
    private string changelog;
    private string? updateErrorMessage;
    /// <summary>
    /// First arranged subview of the split view; its width is saved after every resize.
    /// </summary>
    private NSView? sidebar;
    /// <summary>
    /// Index into texts, kept in the range 0 to 3 by the modulo in UpdateWindow.
    /// </summary>
    private int dots;

    /// <summary>
    /// Constructor
    /// </summary>
    public MainViewController()
    {
        AppDelegate.MainController = this;
        // Reading View here makes AppKit load the view through LoadView, so the mask is applied to
        // the split view built there.
        View.AutoresizingMask = NSViewResizingMask.MinXMargin | NSViewResizingMask.WidthSizable | NSViewResizingMask.MaxXMargin | NSViewResizingMask.MinYMargin | NSViewResizingMask.HeightSizable | NSViewResizingMask.MaxYMargin;

        CloseWindowInteraction = new ModelToViewInteraction<MainViewController, MainViewModel, CloseWindowRequest>(this, viewModel => viewModel.CloseWindowInteraction, CloseWindow);
        CancelCloseWindowInteraction = new ModelToViewInteraction<MainViewController, MainViewModel, CloseWindowRequest>(this, viewModel => viewModel.CancelCloseWindowInteraction, CancelCloseWindow);

        texts = new[]
        {
            Localize("Wait_Message"),
            $"{Localize("Wait_Message")}.",
            $"{Localize("Wait_Message")}..",
            $"{Localize("Wait_Message")}...",
        };

        // The parameters are taken and cleared before the background work starts, so they are
        // handled only once; the configuration manager is started before the launcher processes
        // the URL, and any failure is only logged.
        if (AppSetup.PendingProtocolParameters != null)
        {
            var parameters = AppSetup.PendingProtocolParameters;
            AppSetup.PendingProtocolParameters = null;
            _ = Task.Run(async () =>
            {
                try
                {
                    await Mvx.IoCProvider.Resolve<Core.Managers.IConfigurationManager>().Start().ConfigureAwait(false);
                    Mvx.IoCProvider.Resolve<Core.Managers.IExternalLauncherManager>().ProcessProtocolUrl(parameters);
                }
                catch (Exception ex)
                {
                    AppDelegate.App?.WriteLog("Protocol Handler: Failed to process pending parameters", ex.ToString());
                }
            });
        }

        // Update handling is skipped entirely in locked mode or when CheckUpdateType is -1.
        if (!AppSettings.LockedMode && AppSettings.CheckUpdateType != -1)
        {
            // Waiting on both tasks means the result appears no sooner than 3 seconds after
            // construction, even if the check finishes earlier.
            var tasks = new[]
            {
                Task.Run(() => CheckUpdate(onLaunch: true)),
                Task.Delay(3000),
            };

            Task.WhenAll(tasks).ContinueWith(x =>
            {
                // An exception that escapes CheckUpdate is turned into the same failure state that
                // CheckUpdate sets itself, so ShowAlertAsync shows an error dialog.
                if (x.Exception is not null)
                {
                    AppDelegate.App.WriteLog($"Update check failed: {x.Exception.GetBaseException().Message}");
                    updateFetchFailed = true;
                    updateErrorMessage = $"An error occurred while checking for updates: {x.Exception.GetBaseException().Message}";
                }
                // ShowAlertAsync shows dialogs and windows, so it is sent to the main thread; its
                // task is not awaited.
                BeginInvokeOnMainThread(() => ShowAlertAsync(onLaunch: true));
            });
        }
    }

    public Task CloseWindowAsync(bool isMainWindow)
    {
        // The view model command answers through CloseWindowInteraction or
        // CancelCloseWindowInteraction.
        return ViewModel.CloseWindowCommand.ExecuteAsync(isMainWindow);
    }

    /// <summary>
    /// Load UI
    /// </summary>
    public override void LoadView()
    {
        // Builds a split view sized to the saved window size. A stored sidebar width of 0, which
        // means no value was saved, falls back to 220.
        var windowW = AppSettings.WindowW;
        var windowH = AppSettings.WindowH;
        var width = AppSettings.defaults.FloatForKey("Sidebar.Width");
        var splitView = new ISplitView(new CGRect(0, 0, windowW, windowH))
        {
            DividerStyle = NSSplitViewDividerStyle.Thin,
            ArrangesAllSubviews = false,
        };
        width = width != 0 ? width : 220;

        splitView.IsVertical = true;
        splitView.Delegate = this;
        // The sidebar is kept in a field so SplitViewDidResizeSubviews can store its width.
        splitView.AddArrangedSubview(sidebar = new NSView(new CGRect(0, 0, width, windowH)));

        var content = new NSView(new CGRect(0, width, windowW - width, windowH));
        splitView.AddArrangedSubview(content);

        View = splitView;

        // The region is inset by 15 points on every side; for example, a 1000x700 window with a
        // 220 sidebar gives a 750x670 region at (15, 15).
        var controllerH = windowH - 30;
        var controllerW = windowW - width - 30;
        var clip = new NSBox(new CGRect(0, 0, windowW - width, windowH))
        {
            FillColor = IUtils.ColorNamed("WindowBackgroundColor"),
            BoxType = NSBoxType.Custom,
            BorderColor = NSColor.Clear,
        };
        content.AddSubview(clip);
        clip.CornerRadius = 0;

        var region = new NSView(new CGRect(15, 15, controllerW, controllerH));
        clip.AutoresizingMask = region.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
        // The region becomes the second subview of content, after clip, which is the position
        // GetContentViewFor relies on.
        content.AddSubview(region);
    }

    public override NSView GetContentViewFor(IViewController controller)
    {
        // ViewIndex 1 gets the inset region inside the content pane. Any other index gets the
        // sidebar. Both depend on the subview order built in LoadView.
        if (controller.ViewIndex == 1)
        {
            return View.Subviews[1].Subviews[1];
        }

        return View.Subviews[0];
    }

    [Export("splitView:constrainMinCoordinate:ofSubviewAt:")]
    public nfloat ConstrainMinCoordinate(NSSplitView _1, nfloat _2, nint _3)
    {
        // A positive SidebarWidth sets the minimum divider position to 40; otherwise the minimum
        // is 220.
        return AppPresenter.SidebarWidth > 0 ? 40 : 220;
    }

    [Export("splitView:constrainMaxCoordinate:ofSubviewAt:")]
    public nfloat ConstrainMaxCoordinate(NSSplitView _1, nfloat proposedMaximumPosition, nint _2)
    {
        var width = View.Frame.Width;
        // A positive SidebarWidth pins the divider at 40. Otherwise the maximum is 30% of the view
        // width capped at 620; for example, a width of 1200 gives 360, and a width of 2500 gives
        // 620.
        return AppPresenter.SidebarWidth > 0 ? 40 : (nfloat)Math.Min(width * 0.3F, 620);
    }

    [Export("splitView:shouldAdjustSizeOfSubview:")]
    public bool ShouldAdjustSizeOfSubview(NSSplitView split, NSView view)
    {
        // While the window resizes, only views after the first one change size, so the sidebar
        // keeps its width, unless SidebarWidth is negative.
        return AppPresenter.SidebarWidth < 0 || Array.IndexOf(view.Superview.Subviews, view) > 0;
    }

    [Export("splitViewDidResizeSubviews:")]
    public void SplitViewDidResizeSubviews(NSNotification notification)
    {
        // Saving after each resize lets the next LoadView restore the width.
        AppSettings.defaults.SetDouble(sidebar.Frame.Width, "Sidebar.Width");
        _ = AppSettings.defaults.Synchronize();
    }

    /// <summary>
    /// Close app main window command
    /// </summary>
    /// <param name="closeWindowRequest"></param>
    public void CloseWindow(CloseWindowRequest closeWindowRequest)
    {
        if (closeWindowRequest.IsMainWindow)
        {
            // Removing the delegate first lets Terminate go ahead without asking the application
            // delegate.
            NSApplication.SharedApplication.Delegate = null;
            NSApplication.SharedApplication.Terminate(this);
        }
        else
        {
            // For other windows only the exiting flag is set; CancelCloseWindow resets it.
            AppDelegate.applicationIsExiting = true;
        }
    }

    public void CancelCloseWindow(CloseWindowRequest _)
    {
        AppDelegate.applicationIsExiting = false;
    }

    public void UpdateWindow()
    {
        // This also prevents the window showing up if the app closed before this timer was executed.
        if (AppPresenter.MainWindow.ContentViewController == null)
        {
            ((NSTextField)AppPresenter.MainWindow.ContentView.Subviews[1]).StringValue = texts[dots = (dots + 1) % 4];
            // Schedules itself again every 320 ms on the main thread until the main window
            // receives a content controller.
            Task.Delay(320).ContinueWith(_ => BeginInvokeOnMainThread(UpdateWindow));
        }
    }

    public void CheckUpdates()
    {
        // Manual check: there is no minimum delay, and a result without an update ends in the
        // "latest version" dialog rather than in showing the window.
        Task.Run(() => CheckUpdate(false)).ContinueWith(x =>
        {
            if (x.Exception is not null)
            {
                AppDelegate.App.WriteLog($"Update check failed: {x.Exception.GetBaseException().Message}");
                updateFetchFailed = true;
                updateErrorMessage = $"An error occurred while checking for updates: {x.Exception.GetBaseException().Message}";
            }

            BeginInvokeOnMainThread(() => ShowAlertAsync(false));
        });
    }

    private void CheckUpdate(bool onLaunch)
    {
        // At launch the check only runs when CheckUpdateType is 1; otherwise the fields keep their
        // values and ShowAlertAsync just shows the window.
        if (onLaunch && AppSettings.CheckUpdateType != 1)
        {
            return;
        }

        updateFetchFailed = false;
        updateErrorMessage = null;
        showAlert = false;
        // The tick count is added as a query string, together with ReloadIgnoringCacheData, so
        // that no cached response is used. The synchronous request with a 10-second timeout blocks
        // the calling thread, which is why callers run this through Task.Run.
        var url = string.Concat(AppSettings.UpdateUrl, "?", DateTime.Now.Ticks.ToString());
        var request = new NSUrlRequest(new NSUrl(url), NSUrlRequestCachePolicy.ReloadIgnoringCacheData, 10);
        AppDelegate.App.WriteLog(null, $"Check new version of app from\n{url}");
        var data = NSUrlConnection.SendSynchronousRequest(request, out var response, out var error);
        if (error is not null)
        {
            AppDelegate.App.WriteLog($"Checking new version finished with error\n{error}");
            updateFetchFailed = true;
            updateErrorMessage = "Unable to check for updates. Network error: " + error.LocalizedDescription;
            return;
        }
        // A response that is not HTTP, or has a status outside 200 to 299, is a failure; a
        // response that is not HTTP is reported as status 0.
        if (response is not NSHttpUrlResponse { StatusCode: >= 200 and <= 299 })
        {
            var statusCode = (response as NSHttpUrlResponse)?.StatusCode ?? 0;
            AppDelegate.App.WriteLog($"Checking new version finished with bad response (HTTP {statusCode}){Environment.NewLine}{response}");
            updateFetchFailed = true;
            updateErrorMessage = $"Unable to check for updates. Server returned HTTP {statusCode}.";
            return;
        }
        AppDelegate.App.WriteLog(null, $"Checking new version finished with response\n{(data != null ? (string)NSString.FromData(data!, NSStringEncoding.UTF8) : "<No Data>")}");

        string? serverVersion = null;
        if (data != null)
        {
            try
            {
                using var ms = new MemoryStream();
                ms.Write(data.ToArray(), 0, (int)data.Length);
                ms.Position = 0;
                var settings = new XmlReaderSettings
                {
                    IgnoreWhitespace = true,
                    IgnoreComments = true,
                    ConformanceLevel = ConformanceLevel.Fragment,
                };
                using var reader = XmlReader.Create(ms, settings);
                // Scans the XML fragment for version, url and changelog elements and takes the
                // text node that follows each start tag. If an element appears more than once, the
                // last one wins.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "version")
                    {
                        reader.Read();
                        serverVersion = reader.Value.Trim();
                    }

                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "url")
                    {
                        reader.Read();
                        this.url = reader.Value.Trim();
                    }

                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "changelog")
                    {
                        reader.Read();
                        changelog = reader.Value.Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                AppDelegate.App.WriteLog($"Failed to parse update response: {ex.GetType().Name} - {ex.Message}");
                updateFetchFailed = true;
                updateErrorMessage = "Unable to check for updates. Server response was invalid.";
                return;
            }
        }

        while (serverVersion is not null && serverVersion.EndsWith(".0"))
        {
            serverVersion = serverVersion.Remove(serverVersion.Length - 2, 2);
        }
        Version? serverVer = serverVersion is not null ? new Version(serverVersion.Contains('.') ? serverVersion : serverVersion + ".0") : null;

        string currentVersion = AppDelegate.AppVersion;
        // A pre-release suffix is dropped; for example, "4.2.0-beta" becomes "4.2.0" and then
        // "4.2".
        if (currentVersion.Contains('-'))
        {
            currentVersion = currentVersion[..currentVersion.IndexOf('-')];
        }
        while (currentVersion.EndsWith(".0"))
        {
            currentVersion = currentVersion.Remove(currentVersion.Length - 2, 2);
        }
        Version curVer = new(currentVersion.Contains('.') ? currentVersion : currentVersion + ".0");

        AppDelegate.App.WriteLog(null, $"Server version: {(serverVersion is not null ? serverVer.ToString() : "Unknown")}");
        AppDelegate.App.WriteLog(null, $"Current version: {curVer}");

        // All three values must be present and the server version must be strictly greater.
        showAlert = serverVersion is not null && this.url is not null && changelog is not null && serverVer > curVer;
        AppDelegate.App.WriteLog(null, showAlert ? "Ask user for application update." : "No updates available.");
    }

    private async Task ShowAlertAsync(bool onLaunch)
    {
        // Branches are checked in order: failure, available update, launch, and then a manual
        // check with nothing new.
        if (updateFetchFailed)
        {
            await ViewModel.navigationService.Navigate<NotifyDialogViewModel, NotificationRequest, NotificationResponse>(new NotificationRequest("argument_needed", updateErrorMessage!, null, null, "ok_button", null, null, Common.Constants.NotifyDialogIcon.Error));
            updateFetchFailed = false;

            // At launch the main window appears only after the error dialog has been dismissed.
            if (onLaunch)
            {
                AppPresenter.ShowWindow(AppPresenter.MainWindow, this);
            }
        }
        else if (showAlert)
        {
            // The changelog becomes the dialog text, with download and skip buttons plus a button
            // that opens the release notes.
            var result = await ViewModel.navigationService.Navigate<NotifyDialogViewModel, NotificationRequest, NotificationResponse>(new NotificationRequest("argument_needed", changelog, confirmButtonCaption: "download_button", abortButtonCaption: "skip_button", linkToOpen: "https://docs.example/online-help/connection-manager/release-notes/index.htm", linkButtonCaption: "release_notes_button"));
            download = result.ConfirmButtonSelected;
            if (download)
            {
                NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl(url), NSWorkspaceLaunchOptions.Default | NSWorkspaceLaunchOptions.Async, new NSDictionary(), out _);
                // After the download page is opened, the main window is closed through the view
                // model, which reaches CloseWindow and terminates the app.
                await CloseWindowAsync(isMainWindow: true);
            }
            else if (onLaunch)
            {
                AppPresenter.ShowWindow(AppPresenter.MainWindow, this);
            }
        }
        else if (onLaunch)
        {
            AppPresenter.ShowWindow(AppPresenter.MainWindow, this);
        }
        else
        {
            // Reached only for a manual check that succeeded without finding a newer version.
            await ViewModel.navigationService.Navigate<NotifyDialogViewModel, NotificationRequest, NotificationResponse>(new NotificationRequest("latest_version_message", confirmButtonCaption: "ok_button"));
        }
    }
}
