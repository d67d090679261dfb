/*
 * Opens an SSH connection to a proxy host and forwards a free loopback port through it to a remote
 * host and port. Create connects, checks the server key fingerprint, logs in and starts the
 * tunnel. Failures are not thrown but stored in ErrorMessage, which callers read afterwards.
 * Dispose closes the tunnel and the connection.
 */
using System.Net;
using System.Net.Sockets;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Localization;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Logging;
using Rebex.Net;
using Rebex.Security.Certificates;
using SshTunnel = Rebex.Net.SshTunnel;

namespace Dratanor.ConnectionManager.Mac.Services;

internal sealed class SshProxyTunnel : IDisposable
{
    private Ssh? ssh;
    private readonly SshProxySecret secret;
    private readonly string tunnelRemoteHost;
    private readonly ILogger<SshProxyTunnel> log = MvxLogHost.GetLog<SshProxyTunnel>();
    private readonly int tunnelRemotePort;
    private int tunnelLocalPort;
    private SshTunnel proxyTunnel;
    private readonly ILocalization localization = Mvx.IoCProvider.GetSingleton<ILocalization>();

    public SshProxyTunnel(SshProxySecret secret, string tunnelRemoteHost, int tunnelRemotePort)
    {
        this.tunnelRemoteHost = tunnelRemoteHost;
        this.tunnelRemotePort = tunnelRemotePort;
        this.secret = secret;
    }

    public string TunnelLocalPort => tunnelLocalPort.ToString();

    public string TunnelLocalHost => "127.0.0.1";

    public string? ErrorMessage { get; set; }

    public async Task Create()
    {
        try
        {
            ssh = new Ssh();
            // Attached before ConnectAsync, so the key check runs while the connection is being
            // made.
            ssh.FingerprintCheck += OnFingerprintCheck;
            await ssh.ConnectAsync(secret.SshProxyHost!, secret.SshProxyPort);

            if (ErrorMessage is not null)
            {
                // cancel opening the tunnel because fingerprint are not matching
                return;
            }

            // A null password is sent as an empty string.
            await ssh.LoginAsync(
                secret.SshProxyUserName!,
                secret.SshProxyPassword?.GetPlainText() ?? String.Empty);
            // The port is chosen just before the tunnel starts; until then TunnelLocalPort reads
            // "0".
            tunnelLocalPort = GetAvailablePort();
            proxyTunnel = await ssh.StartOutgoingTunnelAsync(TunnelLocalHost, tunnelLocalPort, tunnelRemoteHost, tunnelRemotePort);
        }
        catch (Exception e)
        {
            ErrorMessage = e.Message;
        }
    }

    private void OnFingerprintCheck(object? sender, SshFingerprintEventArgs e)
    {
        try
        {
            string fingerPrint = e.Fingerprint.ToString(SignatureHashAlgorithm.MD5);
            // Case is ignored in the comparison. On a mismatch the key is still accepted and only
            // ErrorMessage is set, so Create stops after connecting and never logs in.
            if (fingerPrint.ToUpper() != secret.SshPublicKeyFingerPrint!.ToUpper())
            {
                var message = localization.GetErrorMessageText("Fingerprint_Mismatch_Error");
                ErrorMessage = string.Format(message, secret.SshProxyHost, secret.SshPublicKeyFingerPrint, fingerPrint);
            }

            e.Accept = true;
        }
        catch (Exception ex)
        {
            log.LogDebug(ex, "Error while validating the proxy key");
            // Any error while checking, such as a null expected fingerprint, rejects the key and
            // is logged at debug level.
            e.Accept = false;
        }
    }

    private int GetAvailablePort()
    {
        // Binding port 0 lets the system assign a free loopback port. The listener is stopped at
        // once so the tunnel can bind that port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int portNumber = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return portNumber;
    }

    public void Dispose()
    {
        // Nothing is released if Create never ran; errors during cleanup are logged rather than
        // thrown.
        if (ssh is not null)
        {
            try
            {
                proxyTunnel?.Close();
                if (ssh.IsConnected)
                {
                    ssh.Disconnect();
                }

                ssh.Dispose();
            }
            catch (Exception e)
            {
                log.LogError(e, "Error while disposing the proxy tunnel");
            }
        }
    }
}
