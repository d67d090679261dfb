using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.SecretServer.Models;

namespace Dratanor.ConnectionManager.SecretServer.Services
{
    /// <summary>
    /// A call to a Secret Server that failed: refused sign-in, expired session, or an unreachable server.
    /// </summary>
    public class SecretServerException : Exception
    {
        public SecretServerException(string message, bool isSessionExpired = false, Exception innerException = null, string code = null) : base(message, innerException)
        {
            IsSessionExpired = isSessionExpired;
            Code = code;
        }

        /// <summary>
        /// Why the server refused to give a secret (see SecretServerAccessState.Error), null for other failures.
        /// </summary>
        public string Code { get; }

        /// <summary>
        /// The token is no longer valid, or the server could not be reached: signing in again may help.
        /// </summary>
        public bool IsSessionExpired { get; }
    }

    /// <summary>
    /// The calls the application makes to a Secret Server (url is its address, token what SignIn gave).
    /// </summary>
    public interface ISecretServerClient
    {
        /// <summary>
        /// Signs in (user name and password, with a domain and a PIN as second factor where the server asks); answers the token.
        /// </summary>
        Task<string> SignIn(string url, string userName, string password, string domain, string pinCode);

        Task<IReadOnlyList<SecretServerTemplate>> GetTemplates(string url, string token);

        /// <summary>
        /// Every folder the user may see (the tree is made from ParentFolderId).
        /// </summary>
        Task<IReadOnlyList<SecretServerFolder>> GetFolders(string url, string token);

        /// <summary>
        /// A page of the secrets of a folder (null: of all folders) whose name contains search (null: all).
        /// </summary>
        Task<SecretServerPage<SecretServerSecret>> GetSecrets(string url, string token, int? folderId, string search, int skip, int take);

        Task<IReadOnlyList<SecretServerSecret>> GetSharedSecrets(string url, string token);

        /// <summary>
        /// One secret with all its fields (password values included), with the step-up MFA token where its rule asks one.
        /// </summary>
        Task<SecretServerSecret> GetSecret(string url, string token, int secretId, string platformToken = null);

        /// <summary>
        /// A call on a secret's access (null: read its state; comment, checkout, checkin, extend, doublelock,
        /// request, cancelrequest with their body); answers the secret with its access state.
        /// </summary>
        Task<SecretServerSecret> SecretAccess(string url, string token, int secretId, string call, object body = null);

        /// <summary>
        /// Creates a secret; answers it as the server keeps it (with its id).
        /// </summary>
        Task<SecretServerSecret> CreateSecret(string url, string token, SecretServerSecret secret);

        /// <summary>
        /// Uploads a video segment of a recorded session (sessionId) of a secret: the segments in order,
        /// with the time since the recording began; isLast ends the session's recording.
        /// </summary>
        Task UploadVideoSegment(string url, string token, int secretId, string sessionId, int order, long elapsedMs, bool isLast, VideoSegment segment);
    }

    /// <summary>
    /// The configured Secret Servers (kept in the settings) and the sessions signed in to them.
    /// </summary>
    public interface ISecretServerManager
    {
        event EventHandler ServersChanged;

        IReadOnlyList<SecretServerSettings> Servers { get; }

        /// <summary>
        /// Adds or updates a server and saves the settings.
        /// </summary>
        void Save(SecretServerSettings server);

        void Remove(string serverId);

        bool IsSignedIn(string serverId);

        /// <summary>
        /// Signs in to a configured server (the stored password when none is given); throws SecretServerException when refused.
        /// </summary>
        Task SignIn(string serverId, string password = null, string pinCode = null);

        /// <summary>
        /// Makes a call with the server's session; when the session has expired the reconnecting dialog
        /// offers to sign in again and the call is made again (a cancel throws the failure).
        /// </summary>
        Task<T> Call<T>(string serverId, Func<ISecretServerClient, string, string, Task<T>> call);
    }
}
