using System.Collections.Generic;
using Dratanor.ConnectionManager.SecureStrings;

namespace Dratanor.ConnectionManager.SecretServer.Models
{
    /// <summary>
    /// Access data of a Secret Server secret: its check-out state and its fields.
    /// </summary>
    public class SecretData
    {
        public int SecretId { get; set; }

        public string Name { get; set; }

        public bool CheckOutEnabled { get; set; }

        public bool CheckedOut { get; set; }

        public string CheckedOutUserDisplayName { get; set; }

        /// <summary>
        /// Length of a check-out.
        /// </summary>
        public int? CheckOutIntervalMinutes { get; set; }

        public int? CheckOutMinutesRemaining { get; set; }

        /// <summary>
        /// Minutes before the end of a check-out at which the user is warned.
        /// </summary>
        public int? RemainingTimeWarningMinuteMarker { get; set; }

        public List<SecretProperty> Properties { get; set; } = new List<SecretProperty>();
    }

    /// <summary>
    /// A field of a secret; a password field keeps its value only as a secure string.
    /// </summary>
    public class SecretProperty
    {
        public string Name { get; set; }

        public bool IsPassword { get; set; }

        public string Value { get; set; }

        public SecStr SecureValue { get; set; }
    }
}
