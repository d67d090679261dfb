using System.Collections.Generic;

namespace Dratanor.ConnectionManager.SecretServer.Models
{
    /// <summary>
    /// Why a secret cannot be read now (the numbers are those of the native properties panel's enum).
    /// </summary>
    public enum AccessSecretError
    {
        None = 0,
        SecretCheckedOut = 2,
        RequiresCheckout = 3,
        RequiresCheckoutAndComment = 4,
        SecretAccessApprovalDenied = 5,
        ValidateSecretAccessCommentRequired = 6,
        SecretAccessDoubleLock = 7,
        SecretAccessApprovalPending = 8,
        AccessDenied = 9,
        SecretAccessMfaRequired = 11,
        UnknownErrorCode = 13,
        AccessApprovalRequired = 16
    }

    /// <summary>
    /// Names of the Secret Server's own settings.
    /// </summary>
    public static class SecretServer
    {
        /// <summary>
        /// What a ticket system asks: the ticket number may be left out (Optional), is required, or is
        /// required and the comment describes the change.
        /// </summary>
        public enum ForceRequireTicketSystemOptions
        {
            Optional,
            Required,
            ChangeDescription
        }
    }

    public class SecretServerTicketSystem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public SecretServer.ForceRequireTicketSystemOptions ForceRequireTicketNumber { get; set; }
    }

    /// <summary>
    /// A secret's access state for the user as the server answers it (Error null: it may be read).
    /// </summary>
    public class SecretServerAccessState
    {
        /// <summary>
        /// The server's code: CommentRequired, CheckOutRequired, CheckOutAndCommentRequired, CheckedOut,
        /// ApprovalRequired, ApprovalPending, DoubleLock, StepUpMfa.
        /// </summary>
        public string Error { get; set; }

        public string Message { get; set; }

        public int? CheckOutMinutes { get; set; }

        public string CheckedOutBy { get; set; }

        public int? CheckOutMinutesRemaining { get; set; }

        public List<SecretServerTicketSystem> TicketSystems { get; set; } = new List<SecretServerTicketSystem>();

        /// <summary>
        /// The access error a server's code stands for (null for none).
        /// </summary>
        public static AccessSecretError? ErrorOf(string code)
        {
            return code switch
            {
                null => null,
                "CommentRequired" => AccessSecretError.ValidateSecretAccessCommentRequired,
                "CheckOutRequired" => AccessSecretError.RequiresCheckout,
                "CheckOutAndCommentRequired" => AccessSecretError.RequiresCheckoutAndComment,
                "CheckedOut" => AccessSecretError.SecretCheckedOut,
                "ApprovalRequired" => AccessSecretError.AccessApprovalRequired,
                "ApprovalPending" => AccessSecretError.SecretAccessApprovalPending,
                "DoubleLock" => AccessSecretError.SecretAccessDoubleLock,
                "StepUpMfa" => AccessSecretError.SecretAccessMfaRequired,
                _ => AccessSecretError.UnknownErrorCode
            };
        }
    }
}
