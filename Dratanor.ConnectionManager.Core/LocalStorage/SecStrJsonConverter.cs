/*
 * Converts a connection's SecStr to and from a single JSON string token, passing the text through
 * the given encryption algorithm in both directions when one is set, and mapping null to JSON
 * null.
 */
using System;
using Dratanor.ConnectionManager.Common.Interfaces.Security;
using Dratanor.ConnectionManager.SecureStrings;
using Newtonsoft.Json;

namespace Dratanor.ConnectionManager.LocalStorage
{
    /// <summary>
    /// Writes a secure string (password, passphrase) of a stored connection as a string, encrypted
    /// with the application's key when an encryption algorithm is given.
    /// </summary>
    public class SecStrJsonConverter : JsonConverter<SecStr>
    {
        /// <summary>
        /// Optional; when null, the text is stored and read unencrypted, so a file must be read
        /// with the same setting it was written with.
        /// </summary>
        private readonly IEncryptionAlgorythm encryption;

        public SecStrJsonConverter(IEncryptionAlgorythm encryption)
        {
            this.encryption = encryption;
        }

        public override void WriteJson(JsonWriter writer, SecStr value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            var plainText = value.GetPlainText();
            writer.WriteValue(encryption != null ? encryption.Encrypt(plainText) : plainText);
        }

        public override SecStr ReadJson(JsonReader reader, Type objectType, SecStr existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            // Any other token, such as a number or an object, is rejected rather than converted.
            if (reader.TokenType != JsonToken.String)
            {
                throw new JsonSerializationException($"A secure string is stored as a string, not as {reader.TokenType}");
            }
            var text = (string)reader.Value;
            // existingValue is ignored; each read builds a new SecStr.
            return new SecStr(encryption != null ? encryption.Decrypt(text) : text);
        }
    }
}
