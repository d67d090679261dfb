/*
 * Maps local repository folders and secrets into the column-keyed value dictionaries of their
 * navigation view models, using the string keys declared here as grid column names. Each Fill
 * clears the dictionary first, so a key that call does not set is absent rather than stale.
 * Folders never receive Type, Host, UserName or LastAccessed.
 */
using System;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.LocalStorage;

namespace Dratanor.ConnectionManager.Core.Constants
{
    /// <summary>
    /// Grid column keys (ColumnDefinition.UnequalName) of repository entities, and the values an
    /// entity of the local repository gives for them.
    /// </summary>
    public static class SecretColumns
    {
        public const string Name = "Name";
        public const string Type = "Type";
        public const string Host = "Host";
        public const string UserName = "UserName";
        public const string Location = "Location";
        public const string LastAccessed = "LastAccessed";
        public const string Favorite = "Favorite";
        public const string Created = "Created";
        public const string Modified = "Modified";

        public static void Fill(FolderViewModel viewModel, LocalFolder folder)
        {
            var values = viewModel.ColumnValues;
            // Clearing first drops values left from an earlier fill of the same view model, such
            // as a LastAccessed the secret no longer has.
            values.Clear();
            values[Name] = folder.Name;
            values[Location] = viewModel.FolderPath;
            values[Favorite] = folder.IsFavorite;
            values[Created] = folder.Created;
            values[Modified] = folder.Modified;
        }

        public static void Fill(SecretViewModel viewModel, LocalSecret secret)
        {
            var values = viewModel.ColumnValues;
            values.Clear();
            values[Name] = secret.Name;
            values[Type] = secret.Type.ToString();
            values[Host] = HostOf(secret.Secret);
            values[UserName] = secret.UserName;
            values[Location] = viewModel.FolderPath;
            values[Favorite] = secret.IsFavorite;
            values[Created] = secret.Created;
            values[Modified] = secret.Modified;
            // LastAccessed is written only when the secret has one, so a secret without it has no
            // entry under that key rather than a null value.
            if (secret.LastAccessed.HasValue)
            {
                values[LastAccessed] = secret.LastAccessed.Value;
            }
        }

        /// <summary>
        /// An RDP or SSH model gives its ComputerName. Any other model, including null (which
        /// matches neither type pattern), gives null.
        /// </summary>
        private static string HostOf(object model)
        {
            return model switch
            {
                RdpSecret rdp => rdp.ComputerName,
                SshSecret ssh => ssh.ComputerName,
                _ => null
            };
        }
    }
}
