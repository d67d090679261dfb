using System.Security;

namespace Dratanor.ConnectionManager.Common.Interfaces.Security
{
    /// <summary>
    /// Encrypts strings with the application's own key.
    /// </summary>
    public interface IEncryptionAlgorythm
    {
        string Encrypt(string toEncrypt);

        string Decrypt(string toDecrypt);
    }

    /// <summary>
    /// The cipher: encrypts a string with a password into base64 text and back.
    /// </summary>
    public interface IEncryptStringAlgorithm
    {
        string EncryptWithPassword(string toEncrypt, SecureString password);

        string DecryptWithPassword(string toDecrypt, SecureString password);
    }
}
