namespace Dratanor.ConnectionManager.Common.Constants
{
    /// <summary>
    /// How a Secret Server connection signs in; the values equal the native dialog's vault types.
    /// </summary>
    public enum SecretServerAuthType
    {
        None = 0,
        Local = 1,
        Web = 2,
        External = 3,
        Platform = 4
    }

    /// <summary>
    /// Second factor of a Secret Server sign-in; the values equal the native dialog's types.
    /// </summary>
    public enum SecretServerTwoFactorAuthType
    {
        None = 0,
        PinCode = 1,
        DuoPush = 2,
        DuoPhoneCall = 3
    }

    /// <summary>
    /// Steps of the Secret Server connection wizard; the values equal the native dialog's steps.
    /// </summary>
    public enum VaultCreatingSteps
    {
        EnterUrl = 0,
        SelectAuth = 1,
        EnterCredentials = 2,
        SelectTemplates = 3
    }
}
