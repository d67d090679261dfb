using System.Collections.Generic;
using Dratanor.ConnectionManager.SecretServer.Models;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    /// <summary>
    /// A secret of a Secret Server, with the access data the server reported for it.
    /// </summary>
    public class SecretServerSecretViewModel : SecretViewModel
    {
        private SecretData secretData;
        private AccessSecretError? accessSecretError;

        public SecretServerSecretViewModel(string id) : base(id)
        {
        }

        public SecretData SecretData
        {
            get => secretData;
            set => SetProperty(ref secretData, value);
        }

        /// <summary>
        /// Why the secret cannot be read now (null: it can), as the server's list said.
        /// </summary>
        public AccessSecretError? AccessSecretError
        {
            get => accessSecretError;
            set => SetProperty(ref accessSecretError, value);
        }

        /// <summary>
        /// Takes the access state the server answered for the secret (null: no access rule).
        /// </summary>
        public void SetAccess(int secretId, SecretServerAccessState access)
        {
            AccessSecretError = SecretServerAccessState.ErrorOf(access?.Error);
            SecretData = new SecretData
            {
                SecretId = secretId,
                Name = Name,
                CheckOutEnabled = access?.CheckOutMinutes != null,
                CheckedOut = access?.CheckedOutBy != null,
                CheckedOutUserDisplayName = access?.CheckedOutBy,
                CheckOutIntervalMinutes = access?.CheckOutMinutes,
                CheckOutMinutesRemaining = access?.CheckOutMinutesRemaining
            };
        }

        /// <summary>
        /// The launchers of its template.
        /// </summary>
        public IList<ConnectionManager.Common.Models.SecretLauncher> TemplateLaunchers { get; set; } = new List<ConnectionManager.Common.Models.SecretLauncher>();

        public override IEnumerable<ConnectionManager.Common.Models.SecretLauncher> Launchers => TemplateLaunchers;
    }
}
