using System;
using System.Threading.Tasks;
using Rebex.Net;

namespace Dratanor.ConnectionManager.Core.Proxy
{
    /// <summary>
    /// Hands an SSH client to the SSH login manager: connecting (with the host key check),
    /// signing in (with keyboard-interactive questions answered by the given handler) and the
    /// signed-in client itself.
    /// </summary>
    public class RebexSshProxy
    {
        public RebexSshProxy(Ssh client)
        {
            Client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public Ssh Client { get; }

        public bool IsConnected => Client.IsConnected;

        public Task ConnectAsync(string host, int port, EventHandler<SshFingerprintEventArgs> fingerprintCheck)
        {
            if (fingerprintCheck != null)
            {
                Client.FingerprintCheck += fingerprintCheck;
            }
            return Client.ConnectAsync(host, port);
        }

        public async Task<Ssh> LoginAsync(string userName, string password, EventHandler<SshAuthenticationRequestEventArgs> authenticationRequest)
        {
            if (authenticationRequest != null)
            {
                Client.AuthenticationRequest += authenticationRequest;
            }
            try
            {
                await Client.LoginAsync(userName, password);
            }
            finally
            {
                if (authenticationRequest != null)
                {
                    Client.AuthenticationRequest -= authenticationRequest;
                }
            }
            return Client;
        }
    }
}
