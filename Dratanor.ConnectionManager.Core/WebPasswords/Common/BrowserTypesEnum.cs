namespace Dratanor.ConnectionManager.WebPasswords.Common
{
    /// <summary>
    /// Web browsers; the numbers match the native BrowserType.
    /// </summary>
    public enum BrowserTypesEnum
    {
        Unknown = 0,
        Chrome = 1,
        Edge = 2,
        Firefox = 4
    }
}
