/*
 * An immutable entry for the recent connections list: the secret's id, name, connection type and
 * source, and the time it was connected are all set once in the constructor and exposed through
 * get-only properties.
 */
using System;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    /// <summary>
    /// One entry of the recent connections list.
    /// </summary>
    public class RecentSecretViewModel : MvxNotifyPropertyChanged
    {
        public RecentSecretViewModel(string secretId, string name, string connectionType, string connectionSource, DateTime connectedOn)
        {
            SecretId = secretId;
            Name = name;
            ConnectionType = connectionType;
            ConnectionSource = connectionSource;
            ConnectedOn = connectedOn;
        }

        public string SecretId { get; }

        public string Name { get; }

        public string ConnectionType { get; }

        public string ConnectionSource { get; }

        public DateTime ConnectedOn { get; }
    }
}
