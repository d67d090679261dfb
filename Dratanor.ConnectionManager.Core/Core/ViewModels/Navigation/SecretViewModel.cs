/*
 * Holds one connection entry of a repository: its kind, its connection model and when it was last
 * accessed. The id is passed to the base entity, and every setter goes through the base
 * SetProperty.
 */
using System;
using Dratanor.ConnectionManager.Common.Constants;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    /// <summary>
    /// A connection (secret) of a repository.
    /// </summary>
    public class SecretViewModel : RepositoryEntityViewModel
    {
        private SecretType type;
        private object secret;
        /// <summary>
        /// Nullable, so an entry can carry no access time at all.
        /// </summary>
        private DateTime? lastAccessed;

        public SecretViewModel(string id) : base(id)
        {
        }

        public SecretType Type
        {
            get => type;
            set => SetProperty(ref type, value);
        }

        /// <summary>
        /// Connection model of the entry (RdpSecret, SshSecret ...).
        /// </summary>
        public object Secret
        {
            get => secret;
            set => SetProperty(ref secret, value);
        }

        public DateTime? LastAccessed
        {
            get => lastAccessed;
            set => SetProperty(ref lastAccessed, value);
        }
    }
}
