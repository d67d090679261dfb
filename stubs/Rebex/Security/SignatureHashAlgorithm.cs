// Stands in for Rebex.Security.Certificates' hash algorithm names used for host key fingerprints.
namespace Rebex.Security.Certificates
{
    public enum SignatureHashAlgorithm
    {
        MD5,
        SHA256
    }
}
