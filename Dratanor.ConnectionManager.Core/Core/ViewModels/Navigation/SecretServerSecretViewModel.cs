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

        public SecretServerSecretViewModel(string id) : base(id)
        {
        }

        public SecretData SecretData
        {
            get => secretData;
            set => SetProperty(ref secretData, value);
        }

        /// <summary>
        /// The launchers of its template.
        /// </summary>
        public IList<ConnectionManager.Common.Models.SecretLauncher> TemplateLaunchers { get; set; } = new List<ConnectionManager.Common.Models.SecretLauncher>();

        public override IEnumerable<ConnectionManager.Common.Models.SecretLauncher> Launchers => TemplateLaunchers;
    }
}
