/*
 * Supplies no user certificates: both lookups return null for any input, so callers always receive
 * no certificate.
 */
using System.Security.Cryptography.X509Certificates;
using Dratanor.ConnectionManager.Common.Interfaces;

namespace Dratanor.ConnectionManager.Mac.Services
{
    public class UserCertificateProvider : IUserCertificateProvider
    {
        public X509Certificate2? GetUserCertificate()
        {
            return null;
        }

        public X509Certificate2? GetCertByThumbprint(string thumbprint)
        {
            return null;
        }
    }
}
