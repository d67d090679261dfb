namespace Dratanor.ConnectionManager.Common.Constants
{
    /// <summary>
    /// How the local storage file is kept: as plain data, encrypted with the user's password, or
    /// inside the digital vault.
    /// </summary>
    public enum DataFormatType
    {
        Plain = 0,
        Encrypted = 1,
        DigitalVault = 2
    }
}
