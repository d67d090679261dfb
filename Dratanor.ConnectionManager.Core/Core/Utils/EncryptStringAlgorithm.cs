/*
 * Encrypts and decrypts strings with a password so that a wrong password or altered data is
 * detected before anything is decrypted. Both directions call DeriveKeys with the salt, so
 * decryption rebuilds the same two keys from the salt stored in the data. DecryptWithPassword
 * reads the layout EncryptWithPassword writes and checks the MAC first. ToBytes turns the
 * SecureString into UTF-8 bytes and clears the temporary copies.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Dratanor.ConnectionManager.Common.Interfaces.Security;

namespace Dratanor.ConnectionManager.Core.Utils
{
    /// <summary>
    /// AES-256-CBC with HMAC-SHA256, keys derived from the password with PBKDF2-SHA256 and a random
    /// salt. Output (base64): version byte, salt (16), IV (16), cipher text, MAC (32) over all before
    /// it.
    /// </summary>
    public class EncryptStringAlgorithm : IEncryptStringAlgorithm
    {
        private const byte Version = 1;
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int MacSize = 32;
        /// <summary>
        /// Decryption re-derives keys with this count, so changing it without a new Version byte
        /// makes all earlier output fail the MAC check.
        /// </summary>
        private const int Iterations = 100000;

        public string EncryptWithPassword(string toEncrypt, SecureString password)
        {
            if (toEncrypt == null)
            {
                return null;
            }
            // A fresh salt per call gives new keys each time, so the same text and password
            // encrypt differently on every call.
            var salt = RandomNumberGenerator.GetBytes(SaltSize);
            var (encryptionKey, macKey) = DeriveKeys(password, salt);
            using var aes = Aes.Create();
            aes.Key = encryptionKey;
            aes.GenerateIV();
            var cipherText = aes.EncryptCbc(Encoding.UTF8.GetBytes(toEncrypt), aes.IV);
            using var output = new MemoryStream();
            output.WriteByte(Version);
            output.Write(salt);
            output.Write(aes.IV);
            output.Write(cipherText);
            // The MAC covers everything written so far (version, salt, IV, cipher text) and is
            // appended last; decryption splits it off at data.Length - MacSize.
            var mac = HMACSHA256.HashData(macKey, output.ToArray());
            output.Write(mac);
            return Convert.ToBase64String(output.ToArray());
        }

        public string DecryptWithPassword(string toDecrypt, SecureString password)
        {
            if (toDecrypt == null)
            {
                return null;
            }
            var data = Convert.FromBase64String(toDecrypt);
            // The smallest accepted input is 1 + 16 + 16 + 32 = 65 bytes.
            if (data.Length < 1 + SaltSize + IvSize + MacSize || data[0] != Version)
            {
                throw new CryptographicException("The data is not in a known encrypted format.");
            }
            var salt = data.AsSpan(1, SaltSize).ToArray();
            var iv = data.AsSpan(1 + SaltSize, IvSize).ToArray();
            // Example: 5 bytes of UTF-8 text pad to 16 bytes of cipher text, giving 81 bytes, so
            // signedLength is 49 and the cipher text runs from offset 33 for 16 bytes.
            var signedLength = data.Length - MacSize;
            var (encryptionKey, macKey) = DeriveKeys(password, salt);
            var expectedMac = HMACSHA256.HashData(macKey, data.AsSpan(0, signedLength));
            // Checking before decrypting means a wrong password throws here, not as a padding
            // error or as garbage text.
            if (!CryptographicOperations.FixedTimeEquals(expectedMac, data.AsSpan(signedLength, MacSize)))
            {
                throw new CryptographicException("The password is wrong or the data was changed.");
            }
            using var aes = Aes.Create();
            aes.Key = encryptionKey;
            var plain = aes.DecryptCbc(data.AsSpan(1 + SaltSize + IvSize, signedLength - 1 - SaltSize - IvSize), iv);
            return Encoding.UTF8.GetString(plain);
        }

        private static (byte[] encryptionKey, byte[] macKey) DeriveKeys(SecureString password, byte[] salt)
        {
            var passwordBytes = ToBytes(password);
            try
            {
                // One 64-byte derivation is split: the first 32 bytes are the AES-256 key and the
                // last 32 the HMAC key.
                var keys = Rfc2898DeriveBytes.Pbkdf2(passwordBytes, salt, Iterations, HashAlgorithmName.SHA256, 64);
                return (keys.AsSpan(0, 32).ToArray(), keys.AsSpan(32, 32).ToArray());
            }
            finally
            {
                Array.Clear(passwordBytes);
            }
        }

        private static byte[] ToBytes(SecureString password)
        {
            // A null or empty password still derives keys; decryption then needs an empty password
            // too.
            if (password == null || password.Length == 0)
            {
                return Array.Empty<byte>();
            }
            var pointer = Marshal.SecureStringToGlobalAllocUnicode(password);
            try
            {
                var chars = new char[password.Length];
                Marshal.Copy(pointer, chars, 0, chars.Length);
                var bytes = Encoding.UTF8.GetBytes(chars);
                // The returned bytes are cleared by the finally block in DeriveKeys.
                Array.Clear(chars);
                return bytes;
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }

    public static class SecureStringExtensions
    {
        public static SecureString ToSecureString(this string text)
        {
            var secureString = new SecureString();
            foreach (var character in text ?? string.Empty)
            {
                secureString.AppendChar(character);
            }
            // A null text gives an empty read-only SecureString.
            secureString.MakeReadOnly();
            return secureString;
        }
    }
}
