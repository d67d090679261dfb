// Stands in for Rebex.Net's SSH client (Rebex.Net.Ssh and its events, tunnels and exceptions):
// the names the app uses, doing the work with SSH.NET (Renci.SshNet).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rebex.Security.Certificates;
using Rebex.TerminalEmulation;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Rebex
{
    /// <summary>
    /// Base of the errors a network session reports.
    /// </summary>
    public class NetworkSessionException : Exception
    {
        public NetworkSessionException(string message, Exception innerException = null) : base(message, innerException)
        {
            Source = "Rebex.Networking";
        }
    }
}

namespace Rebex.Net
{
    public class SshException : NetworkSessionException
    {
        public SshException(string message, Exception innerException = null) : base(message, innerException)
        {
            Source = "Rebex.SshShell";
        }
    }

    /// <summary>
    /// The host key fingerprint the server presented.
    /// </summary>
    public class SshFingerprint
    {
        private readonly byte[] md5;
        private readonly string sha256;

        internal SshFingerprint(byte[] md5, string sha256)
        {
            this.md5 = md5;
            this.sha256 = sha256;
        }

        /// <summary>
        /// MD5 as colon-separated lower-case hex pairs; SHA-256 as base64.
        /// </summary>
        public string ToString(SignatureHashAlgorithm algorithm)
        {
            return algorithm == SignatureHashAlgorithm.MD5
                ? string.Join(":", md5.Select(b => b.ToString("x2")))
                : sha256;
        }

        public override string ToString() => ToString(SignatureHashAlgorithm.SHA256);
    }

    public class SshFingerprintEventArgs : EventArgs
    {
        internal SshFingerprintEventArgs(SshFingerprint fingerprint)
        {
            Fingerprint = fingerprint;
        }

        public SshFingerprint Fingerprint { get; }

        /// <summary>
        /// Whether the host key is trusted; the connection fails when it is left false.
        /// </summary>
        public bool Accept { get; set; }
    }

    public class SshAuthenticationRequestItem
    {
        internal SshAuthenticationRequestItem(string prompt, bool isSecret)
        {
            Prompt = prompt;
            IsSecret = isSecret;
        }

        public string Prompt { get; }

        public bool IsSecret { get; }

        public string Response { get; set; }
    }

    /// <summary>
    /// A keyboard-interactive question set from the server; handlers fill each item's Response.
    /// </summary>
    public class SshAuthenticationRequestEventArgs : EventArgs
    {
        internal SshAuthenticationRequestEventArgs(string instruction, IList<SshAuthenticationRequestItem> items)
        {
            Instructions = instruction;
            Items = items;
        }

        public string Instructions { get; }

        public IList<SshAuthenticationRequestItem> Items { get; }
    }

    /// <summary>
    /// Something that opens interactive shell channels of a given size.
    /// </summary>
    public interface IShellChannelFactory
    {
        ShellChannel CreateShellChannel(TerminalOptions options, int columns, int rows);
    }

    /// <summary>
    /// An interactive shell on the server.
    /// </summary>
    public class ShellChannel : IDisposable
    {
        internal ShellChannel(ShellStream stream)
        {
            Stream = stream;
            stream.Closed += (s, e) => IsClosed = true;
            stream.ErrorOccurred += (s, e) => IsClosed = true;
        }

        internal ShellStream Stream { get; }

        public bool IsClosed { get; private set; }

        public bool DataAvailable => Stream.DataAvailable;

        public int Receive(byte[] buffer, int offset, int count) => Stream.Read(buffer, offset, count);

        public void Send(byte[] buffer, int offset, int count)
        {
            Stream.Write(buffer, offset, count);
            Stream.Flush();
        }

        public void SetTerminalSize(int columns, int rows)
        {
            Stream.ChangeWindowSize((uint)columns, (uint)rows, 0, 0);
        }

        public void Close()
        {
            IsClosed = true;
            Stream.Dispose();
        }

        public void Dispose() => Close();
    }

    /// <summary>
    /// A local port forwarded through the SSH session to a remote host and port.
    /// </summary>
    public class SshTunnel
    {
        private readonly SshClient client;
        private readonly ForwardedPortLocal port;

        internal SshTunnel(SshClient client, ForwardedPortLocal port)
        {
            this.client = client;
            this.port = port;
        }

        public void Close()
        {
            if (port.IsStarted)
            {
                port.Stop();
            }
            if (client.IsConnected)
            {
                client.RemoveForwardedPort(port);
            }
            port.Dispose();
        }
    }

    /// <summary>
    /// SSH client: Connect checks the server (host key), Login signs in with a password (or with
    /// keyboard-interactive answers from AuthenticationRequest).
    /// </summary>
    /// <summary>
    /// A private key for signing in, from a key file or its bytes, with its passphrase.
    /// </summary>
    public class SshPrivateKey
    {
        public SshPrivateKey(string path, string password)
        {
            Key = new PrivateKeyFile(path, string.IsNullOrEmpty(password) ? null : password);
        }

        public SshPrivateKey(byte[] data, string password)
        {
            Key = new PrivateKeyFile(new System.IO.MemoryStream(data), string.IsNullOrEmpty(password) ? null : password);
        }

        internal PrivateKeyFile Key { get; }
    }

    public class Ssh : IShellChannelFactory, IDisposable
    {
        private string host;
        private int port;
        private byte[] acceptedHostKey;
        private SshClient client;

        /// <summary>
        /// Raised with the server's host key on connect; the key must be accepted.
        /// </summary>
        public event EventHandler<SshFingerprintEventArgs> FingerprintCheck;

        /// <summary>
        /// Raised for keyboard-interactive sign-in questions.
        /// </summary>
        public event EventHandler<SshAuthenticationRequestEventArgs> AuthenticationRequest;

        /// <summary>
        /// Timeout of connecting and of each operation, in milliseconds.
        /// </summary>
        public int Timeout { get; set; } = 60000;

        public bool IsConnected => client?.IsConnected == true || (client == null && acceptedHostKey != null);

        public bool IsAuthenticated => client?.IsConnected == true;

        public string ServerHost => host;

        public int ServerPort => port;

        /// <summary>
        /// Connects and checks the host key (the server is asked for no sign-in yet).
        /// </summary>
        public void Connect(string serverName, int serverPort = 22)
        {
            host = serverName;
            port = serverPort;
            acceptedHostKey = null;
            // SSH.NET takes no empty user name; the probe asks only "none" for a name that signs in nowhere.
            var info = new ConnectionInfo(host, port, "probe", new NoneAuthenticationMethod("probe"));
            info.Timeout = TimeSpan.FromMilliseconds(Timeout);
            using var probe = new SshClient(info);
            probe.HostKeyReceived += OnHostKeyReceived;
            try
            {
                probe.Connect();
                probe.Disconnect();
            }
            catch (SshAuthenticationException)
            {
                // The "none" method is refused once the server is reached and its key accepted.
            }
            catch (SshConnectionException ex) when (acceptedHostKey == null)
            {
                throw new SshException("Host key was not accepted or the connection failed: " + ex.Message, ex);
            }
            catch (SshOperationTimeoutException ex)
            {
                throw new TimeoutException(ex.Message, ex);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                throw new SshException(ex.Message, ex);
            }
            if (acceptedHostKey == null)
            {
                throw new SshException("Host key was not accepted.");
            }
        }

        public Task ConnectAsync(string serverName, int serverPort = 22)
        {
            return Task.Run(() => Connect(serverName, serverPort));
        }

        /// <summary>
        /// Signs in; the server must present the host key accepted on Connect.
        /// </summary>
        public void Login(string userName, string password)
        {
            var keyboard = new KeyboardInteractiveAuthenticationMethod(userName);
            keyboard.AuthenticationPrompt += OnAuthenticationPrompt;
            var methods = new List<AuthenticationMethod>();
            if (!string.IsNullOrEmpty(password))
            {
                methods.Add(new PasswordAuthenticationMethod(userName, password));
            }
            methods.Add(keyboard);
            Login(userName, methods.ToArray());
        }

        /// <summary>
        /// Signs in with a private key (and the server's keyboard-interactive questions, if it asks).
        /// </summary>
        public void Login(string userName, SshPrivateKey privateKey)
        {
            var keyboard = new KeyboardInteractiveAuthenticationMethod(userName);
            keyboard.AuthenticationPrompt += OnAuthenticationPrompt;
            Login(userName, new PrivateKeyAuthenticationMethod(userName, privateKey.Key), keyboard);
        }

        private void Login(string userName, params AuthenticationMethod[] methods)
        {
            if (acceptedHostKey == null)
            {
                throw new SshException("Not connected.");
            }
            var info = new ConnectionInfo(host, port, userName, methods);
            info.Timeout = TimeSpan.FromMilliseconds(Timeout);
            var newClient = new SshClient(info);
            newClient.HostKeyReceived += (s, e) => e.CanTrust = e.HostKey.AsSpan().SequenceEqual(acceptedHostKey);
            try
            {
                newClient.Connect();
            }
            catch (SshOperationTimeoutException ex)
            {
                newClient.Dispose();
                throw new TimeoutException(ex.Message, ex);
            }
            catch (SshException)
            {
                newClient.Dispose();
                throw;
            }
            catch (Exception ex)
            {
                newClient.Dispose();
                throw new SshException(ex.Message, ex);
            }
            client = newClient;
        }

        public Task LoginAsync(string userName, string password)
        {
            return Task.Run(() => Login(userName, password));
        }

        /// <summary>
        /// Forwards localHost:localPort through the session to remoteHost:remotePort.
        /// </summary>
        public SshTunnel StartOutgoingTunnel(string localHost, int localPort, string remoteHost, int remotePort)
        {
            var signedIn = RequireClient();
            var forwarded = new ForwardedPortLocal(localHost, (uint)localPort, remoteHost, (uint)remotePort);
            signedIn.AddForwardedPort(forwarded);
            forwarded.Start();
            return new SshTunnel(signedIn, forwarded);
        }

        public Task<SshTunnel> StartOutgoingTunnelAsync(string localHost, int localPort, string remoteHost, int remotePort)
        {
            return Task.Run(() => StartOutgoingTunnel(localHost, localPort, remoteHost, remotePort));
        }

        ShellChannel IShellChannelFactory.CreateShellChannel(TerminalOptions options, int columns, int rows)
        {
            var stream = RequireClient().CreateShellStream(options.TerminalName, (uint)columns, (uint)rows, 0, 0, 65536);
            return new ShellChannel(stream);
        }

        public void Disconnect()
        {
            client?.Disconnect();
            acceptedHostKey = null;
        }

        public void Dispose()
        {
            client?.Dispose();
            client = null;
            acceptedHostKey = null;
        }

        private SshClient RequireClient()
        {
            if (client == null || !client.IsConnected)
            {
                throw new SshException("Not signed in.");
            }
            return client;
        }

        private void OnHostKeyReceived(object sender, HostKeyEventArgs e)
        {
            var args = new SshFingerprintEventArgs(new SshFingerprint(e.FingerPrint, e.FingerPrintSHA256));
            var handler = FingerprintCheck;
            if (handler == null)
            {
                args.Accept = true;
            }
            else
            {
                handler(this, args);
            }
            e.CanTrust = args.Accept;
            if (args.Accept)
            {
                acceptedHostKey = e.HostKey;
            }
        }

        private void OnAuthenticationPrompt(object sender, AuthenticationPromptEventArgs e)
        {
            var items = e.Prompts.Select(p => new SshAuthenticationRequestItem(p.Request, !p.IsEchoed)).ToList();
            AuthenticationRequest?.Invoke(this, new SshAuthenticationRequestEventArgs(e.Instruction, items));
            var prompts = e.Prompts.ToList();
            for (int i = 0; i < prompts.Count; i++)
            {
                prompts[i].Response = items[i].Response ?? string.Empty;
            }
        }
    }
}
