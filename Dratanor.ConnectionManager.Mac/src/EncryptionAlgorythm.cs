/*
 * Encrypts and decrypts strings with an injected algorithm, keyed by a password kept in the macOS
 * keychain as a generic-password item. On first use the password is read from the keychain or, if
 * absent, created as a fresh UUID string and stored there. It is then cached in the instance for
 * later calls. A static semaphore lets only one caller at a time run the read-or-create step.
 */
using Dratanor.ConnectionManager.Core.Utils;
using Dratanor.ConnectionManager.Logger;
using Dratanor.ConnectionManager.Logger.Loggers;
using Dratanor.ConnectionManager.LocalStorage;
using Foundation;
using Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dratanor.ConnectionManager.Common.Interfaces.Security;

namespace Dratanor.ConnectionManager.Mac
{
    public class EncryptionAlgorythm : IEncryptionAlgorythm
    {
        private static readonly SemaphoreSlim syncAccess = new SemaphoreSlim(1, 1);
        private string password;
        private IEncryptStringAlgorithm algorithm;

        public EncryptionAlgorythm(IEncryptStringAlgorithm algorithm)
        {
            this.algorithm = algorithm;
        }

        private NSData GetPassword(string account, out SecRecord record, out SecStatusCode statusCode)
        {
            record = new SecRecord(SecKind.GenericPassword)
            {
                Account = account,
                Service = "Encryption Algorythm",
                Label = $"{account} Encryption Key"
            };

            var rec = SecKeyChain.QueryAsRecord(record, out statusCode);
            // A denied keychain prompt becomes an exception rather than counting as a missing
            // item, so no new password replaces the stored one.
            if (statusCode == SecStatusCode.UserCanceled)
            {
                throw new Exception($"Please allow access to {account} Encryption Key");
            }

            return statusCode != SecStatusCode.Success ? null : rec.ValueData;
        }

        private void Save(SecRecord record, NSData data)
        {
            record.ValueData = data;
            if (SecKeyChain.Add(record) != SecStatusCode.Success)
            {
                throw new Exception("Failed to store data to secure storage");
            }
        }

        private string MakePassword()
        {
            syncAccess.Wait();
            SecRecord record = null;
            SecStatusCode statusCode;
            try
            {
                password = GetPassword("Dratanor", out record, out statusCode)?.ToString();
                if (password == null)
                {
                    // A record that exists but yields no value is deleted first, because adding an
                    // item with the same account and service would otherwise collide with it.
                    if (statusCode == SecStatusCode.Success && SecKeyChain.Remove(record) != SecStatusCode.Success)
                    {
                        throw new Exception("Failed to remove data from secure storage");
                    }
                    Save(record, NSData.FromString(password = new NSUuid().ToString()));
                }
                return password;
            }
            finally
            {
                syncAccess.Release();
                // The semaphore is released and the query record disposed on both paths, including
                // when GetPassword or Save throws.
                record?.Dispose();
            }
        }

        private string Password => password ?? MakePassword();

        public string Encrypt(string toEncrypt)
        {
            return algorithm.EncryptWithPassword(toEncrypt, Password.ToSecureString());
        }

        public string Decrypt(string toDecrypt)
        {
            return algorithm.DecryptWithPassword(toDecrypt, Password.ToSecureString());
        }
    }
}
