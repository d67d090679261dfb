using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Localization;
using Dratanor.ConnectionManager.Core.Proxy;
using Newtonsoft.Json;
using Rebex.Net;
using Rebex.Security.Certificates;

namespace Dratanor.ConnectionManager.Core.Managers
{
    /// <summary>
    /// Signs SSH connections in. The host key of a host is trusted the first time and kept (MD5
    /// fingerprints by host and port, in the data folder); a host that presents another key later
    /// is refused. A private key file or key buffer signs in with the key, else the password does;
    /// keyboard-interactive questions go to authenticationRequest.
    /// </summary>
    public class SshLoginManager : ISshLoginManager
    {
        private static readonly object FingerprintsLock = new object();

        private readonly IAppSettings appSettings;
        private readonly ILocalization localization;

        public SshLoginManager(IAppSettings appSettings, ILocalization localization)
        {
            this.appSettings = appSettings;
            this.localization = localization;
        }

        public async Task<Ssh> SshLogin(SshSecret secret, EventHandler<SshAuthenticationRequestEventArgs> authenticationRequest, RebexSshProxy proxy)
        {
            var port = int.TryParse(secret.Port, out var number) && number > 0 ? number : 22;
            var host = $"{secret.ComputerName}:{port}";
            string expected = null, received = null;
            try
            {
                await proxy.ConnectAsync(secret.ComputerName, port, (sender, e) =>
                {
                    received = e.Fingerprint.ToString(SignatureHashAlgorithm.MD5);
                    e.Accept = Trust(host, received, out expected);
                }).ConfigureAwait(false);
            }
            catch (SshException) when (expected != null && expected != received)
            {
                throw new SshException(string.Format(localization.GetErrorMessageText("Fingerprint_Changed_Error"), host, expected, received));
            }
            if (!string.IsNullOrWhiteSpace(secret.PrivateKeyFile) || secret.PrivateKeyBuffer?.Any() == true)
            {
                var passphrase = secret.PrivateKeyPassphrase?.GetPlainText();
                var key = string.IsNullOrWhiteSpace(secret.PrivateKeyFile) ? new SshPrivateKey(secret.PrivateKeyBuffer.ToArray(), passphrase) : new SshPrivateKey(secret.PrivateKeyFile, passphrase);
                proxy.Client.AuthenticationRequest += authenticationRequest;
                try
                {
                    await Task.Run(() => proxy.Client.Login(secret.UserName, key)).ConfigureAwait(false);
                }
                finally
                {
                    proxy.Client.AuthenticationRequest -= authenticationRequest;
                }
                return proxy.Client;
            }
            return await proxy.LoginAsync(secret.UserName, secret.Password?.GetPlainText(), authenticationRequest).ConfigureAwait(false);
        }

        /// <summary>
        /// Whether the fingerprint is the one kept for the host (a host seen first is kept).
        /// </summary>
        private bool Trust(string host, string fingerprint, out string expected)
        {
            var path = Path.Combine(appSettings.AppDataFolder, appSettings.PublicKeyFingerprintStorageFileName);
            lock (FingerprintsLock)
            {
                var known = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>() : new Dictionary<string, string>();
                if (known.TryGetValue(host, out expected))
                {
                    return string.Equals(expected, fingerprint, StringComparison.OrdinalIgnoreCase);
                }
                known[host] = expected = fingerprint;
                File.WriteAllText(path, JsonConvert.SerializeObject(known, Formatting.Indented));
                return true;
            }
        }
    }
}
