using System.Collections.Generic;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models.Secret;
using Dratanor.ConnectionManager.SecureStrings;

namespace Dratanor.ConnectionManager.Common.Models
{
    /// <summary>
    /// Settings of a jump host through which a connection is tunnelled.
    /// </summary>
    public class SshProxySecret
    {
        public bool UseSshProxy { get; set; }

        public string SshProxyHost { get; set; }

        public int SshProxyPort { get; set; } = 22;

        public string SshProxyUserName { get; set; }

        public SecStr SshProxyPassword { get; set; }

        public string SshPublicKeyFingerPrint { get; set; }
    }

    /// <summary>
    /// An RDP connection with every option the RDP client takes.
    /// </summary>
    public class RdpSecret : SshProxySecret
    {
        public string ComputerName { get; set; }

        public string Port { get; set; }

        public string UserName { get; set; }

        public string Domain { get; set; }

        public SecStr Password { get; set; }

        public bool AutoExpand { get; set; }

        public bool IsLocalClipboardEnabled { get; set; }

        public bool IsWebAuthnRedirectionEnabled { get; set; }

        public DesktopSize DesktopSize { get; set; }

        public int? DesktopWidth { get; set; }

        public int? DesktopHeight { get; set; }

        public ColorDepth ColorDepth { get; set; }

        public AudioResources Audio { get; set; }

        public bool IsPrinterRedirectionEnabled { get; set; }

        public bool IsSmartCardRedirectionEnabled { get; set; }

        /// <summary>
        /// Local drives are shared: all of them when LocalDrives is empty, else those listed.
        /// </summary>
        public bool IsLocalDrivesEnabled { get; set; }

        public List<string> LocalDrives { get; set; } = new List<string>();

        public bool RunAsAdmin { get; set; }

        public bool RemapMacShortcutsToWindows { get; set; }

        public bool IsRecordAudio { get; set; }

        public string GatewayHostName { get; set; }

        public string GatewayUserName { get; set; }

        public SecStr GatewayPassword { get; set; }
    }

    /// <summary>
    /// A port forwarding of an SSH connection.
    /// </summary>
    public class SshTunnel
    {
        public string LocalPort { get; set; }

        public string DestinationServer { get; set; }

        public string DestinationPort { get; set; }
    }

    /// <summary>
    /// Colours of the SSH terminal as hex strings ("#RRGGBB").
    /// </summary>
    public class SshTerminalColors
    {
        public static SshTerminalColors DefaultPreset => new SshTerminalColors
        {
            BackgroundColor = "#000000",
            ForegroundColor = "#C0C0C0",
            BoldColor = "#FFFFFF",
            UnderlinedColor = "#C0C0C0"
        };

        public string BackgroundColor { get; set; }

        public string ForegroundColor { get; set; }

        public string BoldColor { get; set; }

        public string UnderlinedColor { get; set; }
    }

    /// <summary>
    /// An SSH connection.
    /// </summary>
    public class SshSecret
    {
        public string ComputerName { get; set; }

        public string Port { get; set; }

        public string UserName { get; set; }

        public SecStr Password { get; set; }

        public string PrivateKeyFile { get; set; }

        public IEnumerable<byte> PrivateKeyBuffer { get; set; }

        public SecStr PrivateKeyPassphrase { get; set; }

        public string CharacterSet { get; set; }

        public string Font { get; set; }

        public int FontSize { get; set; }

        public SshTerminalColors TerminalColors { get; set; }

        public List<SshTunnel> Tunnels { get; set; } = new List<SshTunnel>();
    }

    /// <summary>
    /// A secret launched in a separate application on this computer, optionally through an SSH
    /// tunnel.
    /// </summary>
    public class ExternalApplicationSecret : SshProxySecret
    {
        public string MacProcessName { get; set; }

        public string MacFileToRun { get; set; }

        public string MacProcessArguments { get; set; }

        public string AdditionalProcessesToRecord { get; set; }

        public string TunnelRemoteHost { get; set; }

        public int TunnelRemotePort { get; set; }

        public bool PreserveClientProcess { get; set; }

        public bool RecordMultipleWindows { get; set; }
    }

    /// <summary>
    /// A way of launching a Secret Server secret.
    /// </summary>
    public class SecretLauncher
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The native panel's SecretType number.
        /// </summary>
        public long Type { get; set; }

        public bool ShowRecordingIndicator { get; set; }

        public bool IsSessionConnector { get; set; }
    }

    /// <summary>
    /// A connection type offered when creating or launching entries of a repository.
    /// </summary>
    public class SecretRepositoryEntityConnectionType
    {
        public string Name { get; set; }

        public int Id { get; set; }
    }

    /// <summary>
    /// Defaults for new connections.
    /// </summary>
    public class UserSettings
    {
        public RdpSecret RdpSettings { get; set; }

        public SshSecret SshSettings { get; set; }

        public TabNamingSettings TabNamingSettings { get; set; }
    }
}
