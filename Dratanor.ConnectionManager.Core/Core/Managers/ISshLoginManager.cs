using System;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Proxy;
using Rebex.Net;

namespace Dratanor.ConnectionManager.Core.Managers
{
    /// <summary>
    /// Signs an SSH connection in (host key check, password or private key, keyboard-interactive
    /// questions through authenticationRequest) and returns the signed-in client.
    /// </summary>
    public interface ISshLoginManager
    {
        Task<Ssh> SshLogin(SshSecret secret, EventHandler<SshAuthenticationRequestEventArgs> authenticationRequest, RebexSshProxy proxy);
    }
}
