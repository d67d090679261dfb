/*
 * Derives and checks password keys. Create picks a fresh random salt and the default iteration
 * count. Derive recomputes the key for a given salt and count. Matches derives again with the
 * stored salt and iterations, then compares the two keys in constant time.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Dratanor.ConnectionManager.Common.Models.Encryption
{
    /// <summary>
    /// A key derived from a password with PBKDF2 (SHA-256) and a random salt.
    /// </summary>
    public class PasswordDerivedKey
    {
        public const int KeySize = 32;
        public const int SaltSize = 16;
        public const int DefaultIterations = 100000;

        public PasswordDerivedKey(byte[] key, byte[] salt, int iterations)
        {
            Key = key;
            Salt = salt;
            Iterations = iterations;
        }

        public byte[] Key { get; }

        public byte[] Salt { get; }

        public int Iterations { get; }

        public static PasswordDerivedKey Create(string password)
        {
            return Derive(password, RandomNumberGenerator.GetBytes(SaltSize), DefaultIterations);
        }

        public static PasswordDerivedKey Derive(string password, byte[] salt, int iterations)
        {
            // A null password is treated as an empty one, so Derive(null, ...) and
            // Derive(string.Empty, ...) give the same key.
            var key = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password ?? string.Empty), salt, iterations, HashAlgorithmName.SHA256, KeySize);
            return new PasswordDerivedKey(key, salt, iterations);
        }

        /// <summary>
        /// True when the password derives the same key.
        /// </summary>
        public bool Matches(string password)
        {
            var other = Derive(password, Salt, Iterations);
            // FixedTimeEquals takes the same time however many leading bytes agree. It returns
            // false when the lengths differ.
            return CryptographicOperations.FixedTimeEquals(other.Key, Key);
        }
    }
}
