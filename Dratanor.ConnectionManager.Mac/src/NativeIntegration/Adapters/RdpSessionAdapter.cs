/*
 * Connects an RDP session view model to a native RDP client through Objective-C exported
 * selectors. Construction maps the view model's secret with AutoMapper, derives clipboard, timeout
 * and recording settings, and subscribes to the view model's close, screenshot and recreate
 * interactions; Cleanup removes the same subscriptions. Before connecting, the native side calls
 * prepareConnectionWithCompletion, which can open an SSH tunnel on a background task and point the
 * secret's host and port at the tunnel's local endpoint. The tunnel and its endpoint fields are
 * shared state: reconnects reuse them, and DisposeSshProxyTunnel clears them. Other exported
 * callbacks forward connection events to view model commands, and Reconnect and close requests to
 * Interactor run on the main thread.
 */
using Foundation;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using MvvmCross.Base;
using ObjCRuntime;
using AutoMapper;
using CoreFoundation;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Models;
using Microsoft.Extensions.Logging;
using MvvmCross;
using System;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.Helpers;
using Dratanor.ConnectionManager.Mac.Services;
using MvvmCross.Logging;
using System.Net.Sockets;
using System.Threading.Tasks;
using LogLevel = Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding.LogLevel;
using RdpSecret = Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding.RdpSecret;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public class RdpSessionAdapter : NSObject, IRdpSessionAdapter
{
    private readonly IRdpSessionViewModel viewModel;
    /// <summary>
    /// Resolved from the MvvmCross container when the instance is created, before the constructor
    /// body runs; the cast on the next field throws if the registered IAppSettings is not an
    /// AppSettings.
    /// </summary>
    private readonly IMapper mapper = Mvx.IoCProvider?.Resolve<IMapper>();
    private readonly AppSettings appSettings = (AppSettings)Mvx.IoCProvider?.Resolve<IAppSettings>();
    private readonly ILogger<RdpSessionAdapter> logger = MvxLogHost.GetLog<RdpSessionAdapter>();

    /// <summary>
    /// A tunnel counts as ready only when the tunnel object and tunnelLocalHost are both set,
    /// because the endpoint fields are filled only after Create succeeds; DisposeSshProxyTunnel
    /// resets all three together.
    /// </summary>
    private SshProxyTunnel sshProxyTunnel;
    private string tunnelLocalHost;
    private string tunnelLocalPort;

    public RdpSecret RdpSecret { get; private set; }
    public IRDPInteractor Interactor { get; set; }
    
    /// <summary>
    /// Converts through the ordinal, so the binding's LogLevel members must be in the same order as
    /// the settings' log levels.
    /// </summary>
    public LogLevel LogLevel => (LogLevel)AppSettings.FileLogLevel.Ordinal;
    public bool IsInFullScreen { get => viewModel.IsInFullScreen; set => viewModel.IsInFullScreen = value; }
    
    public string Title => viewModel.Text;
    
    public string RdpConfigPath => AppSettings.DataFolder;
    
    public bool SessionRecording { get; private set; }
    
    public nint RdpConnectionTimeoutSeconds { get; private set; }
    
    public bool IsClipboardClientToServerEnabled { get; private set; }
    
    public bool IsClipboardServerToClientEnabled { get; private set; }

    /// <summary>
    /// With a null view model MapData is skipped, so RdpSecret stays null and no interaction
    /// handlers are subscribed.
    /// </summary>
    public RdpSessionAdapter(IRdpSessionViewModel viewModel)
    {
        this.viewModel = viewModel;
        
        if (viewModel is null)
        {
            return;
        }
        
        MapData();
    }

    void MapData()
    {
        RdpSecret = mapper.Map<RdpSecret>(viewModel.RdpSecret);

        // A session-connector launch blanks the target and credential fields and forces an
        // auto-expanding full-screen desktop.
        if (viewModel is SecretServerRdpSessionViewModel { SecretSession.Launcher.IsSessionConnector: true })
        {
            RdpSecret.ComputerName = string.Empty;
            RdpSecret.Port = string.Empty;
            RdpSecret.Domain = string.Empty;
            RdpSecret.UserName = string.Empty;
            RdpSecret.Unencrypted_password = string.Empty;
            RdpSecret.DesktopSize = DesktopSize.FullScreen;
            RdpSecret.AutoExpand = true;
        }

        // For example, with the local clipboard enabled and only DisableClipboardServerToClient
        // set, client-to-server copying is on and server-to-client copying is off.
        var clipboardAllowed = viewModel.RdpSecret.IsLocalClipboardEnabled;
        IsClipboardClientToServerEnabled = clipboardAllowed && !appSettings.DisableClipboardClientToServer;
        IsClipboardServerToClientEnabled = clipboardAllowed && !appSettings.DisableClipboardServerToClient;
        RdpConnectionTimeoutSeconds = appSettings.RDPConnectionTimeout;

        viewModel.CloseSessionInteraction.Requested += CloseSessionInteractionOnRequested;
        viewModel.TakeScreenshotInteraction.Requested += TakeScreenshotInteractionOnRequested;
        
        // Each view model type exposes its recreate interaction under a different property; any
        // other type gets no recreate handler and SessionRecording keeps its default of false.
        switch (viewModel)
        {
            case RdpSessionViewModel rdpVM:
                SessionRecording = false;
                rdpVM.RecreateSessionInteraction.Requested += RecreateSessionInteractionOnRequested;
                break;
            case SecretServerRdpSessionViewModel secretVM:
                SessionRecording = secretVM.IsVideoRecording;
                secretVM.RecreateSecretSessionInteraction.Requested += RecreateSessionInteractionOnRequested;
                break;
        }

    }

    /// <summary>
    /// Mapping the new secret overwrites host and port, so a ready tunnel's local endpoint is
    /// written back before asking the native client to reconnect.
    /// </summary>
    void RecreateSessionInteractionOnRequested(object sender, MvxValueEventArgs<Dratanor.ConnectionManager.Common.Models.RdpSecret> e)
    {
        viewModel.SetWaitStateCommand.Execute(true);

        RdpSecret = mapper.Map<RdpSecret>(e.Value);

        if (sshProxyTunnel != null && tunnelLocalHost != null)
        {
            RdpSecret.ComputerName = tunnelLocalHost;
            RdpSecret.Port = tunnelLocalPort;
        }
        InvokeOnMainThread(() => { Interactor?.Reconnect(false); });
    }

    void TakeScreenshotInteractionOnRequested(object sender, MvxValueEventArgs<TakeScreenshotRequest> e)
    {
        // Filled in synchronously; the screenshot stays null when no Interactor is attached.
        e.Value.Screenshot = Interactor?.Screenshot;
    }

    void CloseSessionInteractionOnRequested(object sender, EventArgs e)
    {
        logger.LogDebug("CloseSessionInteractionOnRequested (IsReconnecting={Reconnecting})", viewModel.IsReconnecting);
        viewModel.SetWaitStateCommand.Execute(false);

        // While reconnecting, only the tunnel is dropped and the subscriptions are kept, so later
        // recreate and close requests still reach this adapter; otherwise Cleanup unsubscribes
        // everything.
        var completionAction = viewModel.IsReconnecting
            ? (Action)DisposeSshProxyTunnel
            : Cleanup;
        InvokeOnMainThread(() => { Interactor?.CloseWithCompletion(completionAction); });
    }

    private void DisposeSshProxyTunnel()
    {
        // Safe to call repeatedly, and the finally block clears the fields even if Dispose throws,
        // so the next prepare call builds a new tunnel.
        if (sshProxyTunnel == null)
        {
            return;
        }

        try
        {
            sshProxyTunnel.Dispose();
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error disposing SSH proxy tunnel");
        }
        finally
        {
            sshProxyTunnel = null;
            tunnelLocalHost = null;
            tunnelLocalPort = null;
        }
    }

    /// <summary>
    /// Completion receives null on success or an error message; without an SSH proxy, or with a
    /// ready tunnel, it is called at once on the calling thread.
    /// </summary>
    [Export("prepareConnectionWithCompletion:")]
    public void PrepareConnectionWithCompletion(Action<NSString> completion)
    {
        if (!viewModel.RdpSecret.UseSshProxy)
        {
            completion(null);
            return;
        }

        // Reconnect within the same tab: reuse the existing tunnel
        if (sshProxyTunnel != null && tunnelLocalHost != null)
        {
            RdpSecret.ComputerName = tunnelLocalHost;
            RdpSecret.Port = tunnelLocalPort;
            completion(null);
            return;
        }

        var targetHost = viewModel.RdpSecret.ComputerName;
        // An empty, unparsable or zero port falls back to the RDP default; for example "" or "abc"
        // gives 3389.
        if (!int.TryParse(viewModel.RdpSecret.Port, out var targetPort) || targetPort == 0)
        {
            targetPort = 3389;
        }

        logger.LogInformation(
            "RDP uses SSH Proxy: ssh {SshHost}:{SshPort} as \"{SshUser}\" -> {TargetHost}:{TargetPort}",
            viewModel.RdpSecret.SshProxyHost,
            viewModel.RdpSecret.SshProxyPort,
            viewModel.RdpSecret.SshProxyUserName,
            targetHost,
            targetPort);

        // Stored before Create finishes so a dispose or a second prepare call can see it; the
        // ReferenceEquals check below makes a failed task dispose only its own tunnel, not a
        // replacement stored by a later call.
        var tunnel = new SshProxyTunnel(viewModel.RdpSecret, targetHost, targetPort);
        sshProxyTunnel = tunnel;

        Task.Run(async () =>
        {
            string error = null;
            try
            {
                await tunnel.Create().ConfigureAwait(false);
                if (tunnel.ErrorMessage != null)
                {
                    error = tunnel.ErrorMessage;
                }
                else
                {
                    // These writes run on a thread-pool thread, after Create has completed.
                    tunnelLocalHost = tunnel.TunnelLocalHost;
                    tunnelLocalPort = tunnel.TunnelLocalPort;
                    RdpSecret.ComputerName = tunnelLocalHost;
                    RdpSecret.Port = tunnelLocalPort;
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "SSH proxy tunnel creation failed");
                error = ex.Message;
            }

            if (error != null && ReferenceEquals(sshProxyTunnel, tunnel))
            {
                DisposeSshProxyTunnel();
            }

            // Completion always runs on the main thread, on success or failure.
            InvokeOnMainThread(() => { completion(error == null ? null : new NSString(error)); });
        });
    }
    
    [Export("connectionFailedWithError:")]
    public void ConnectionFailedWithError(string error)
    {
        viewModel.SetWaitStateCommand.Execute(false);
        // A null or empty error is reported as a lost connection; any text is reported as a
        // connection error.
        if (error?.Length > 0)
        {
            viewModel.ConnectionErrorCommand.Execute(error);
        }
        else
        {
            viewModel.ConnectionLostCommand.Execute();
        }
    }

    [Export("log:level:")]
    public void Log(string message, LogLevel logLevel)
    {
        // The cast relies on the binding's LogLevel values matching Microsoft's; passing the
        // message as an argument to the template keeps braces in it from being read as
        // placeholders.
        logger.LogRaw(
            (Microsoft.Extensions.Logging.LogLevel)logLevel,
            "{Message}",
            message);
    }

    [Export("connectionStarted")]
    public void ConnectionStarted()
    {
        // Wait state is cleared before reporting success, and the application menu is then
        // refreshed.
        viewModel.SetWaitStateCommand.Execute(false);
        viewModel.ConnectionSuccededCommand.Execute();
        AppDelegate.App.UpdateMenu();
    }
    
    [Export("shouldReconnect")]
    public void ShouldReconnect()
    {
        viewModel.ReconnectCommand.Execute();
    }

    [Export("closeSession")]
    public void CloseSession()
    {
        viewModel.CloseCommand.Execute();
    }
    
    /// <summary>
    /// Undoes every subscription made in MapData, then releases the tunnel and the native
    /// interactor.
    /// </summary>
    void Cleanup()
    {
        viewModel.CloseSessionInteraction.Requested -= CloseSessionInteractionOnRequested;
        viewModel.TakeScreenshotInteraction.Requested -= TakeScreenshotInteractionOnRequested;
        
        switch (viewModel)
        {
            case RdpSessionViewModel rdpVM:
                rdpVM.RecreateSessionInteraction.Requested -= RecreateSessionInteractionOnRequested;
                break;
            case SecretServerRdpSessionViewModel secretVM:
                secretVM.RecreateSecretSessionInteraction.Requested -= RecreateSessionInteractionOnRequested;
                break;
        }

        DisposeSshProxyTunnel();
        Interactor = null;
    }
}
