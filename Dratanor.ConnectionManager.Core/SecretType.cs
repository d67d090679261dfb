namespace Dratanor.ConnectionManager
{
    /// <summary>
    /// Kind of a connection entry: a password secret (P), SSH or RDP. Declared in the enclosing
    /// namespace so that app files importing both the core constants and the native UI bindings
    /// (which have their own SecretType) resolve it without ambiguity.
    /// </summary>
    public enum SecretType
    {
        P = 0,
        RDP = 1,
        SSH = 2
    }
}
