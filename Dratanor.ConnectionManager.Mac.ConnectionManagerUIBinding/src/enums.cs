/*
 * Declares the native-backed enumerations this binding exchanges with the Objective-C side. Each
 * has an explicit 64-bit underlying type so values cross the boundary as native-integer-sized
 * numbers, and LogLevel alone is unsigned. The numbers are the contract, so renumbering a member
 * changes what the native side receives. Several enums give one value two names; such aliases
 * compare equal, cannot both be case labels in one switch, and ToString on the shared value may
 * print either name.
 */
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    // enum AccessSecretError
    [NativeAttribute]
    public enum AccessSecretError : long
    {
        /// <summary>
        /// None at 0 means no access error and is also the default of an uninitialised field.
        /// Values 1 to 13 are the shared error states, with UnknownErrorCode at 13 as the
        /// catch-all.
        /// </summary>
        None = 0,
        NotAccessed = 1,
        SecretCheckedOut = 2,
        RequiresCheckout = 3,
        RequiresCheckoutAndComment = 4,
        SecretAccessApprovalDenied = 5,
        ValidateSecretAccessCommentRequired = 6,
        SecretAccessDoubleLock = 7,
        SecretAccessApprovalPending = 8,
        AccessDenied = 9,
        DoubleLockNoAccess = 10,
        SecretAccessMfaRequired = 11,
        SecretInactive = 12,
        UnknownErrorCode = 13,
        // The names the app's properties panel uses: the same states, and five it adds.
        Inactive = SecretInactive,
        CheckedOutByAnotherUser = SecretCheckedOut,
        CheckOutRequired = RequiresCheckout,
        CommentRequired = ValidateSecretAccessCommentRequired,
        DoubleLockRequiresChallenge = SecretAccessDoubleLock,
        AccessApprovalPending = SecretAccessApprovalPending,
        RequiresMFA = SecretAccessMfaRequired,
        UnknownError = UnknownErrorCode,
        /// <summary>
        /// Numbering resumes after UnknownErrorCode, so the five states only the properties panel
        /// adds run from 14 to 18 and never collide with 0 to 13.
        /// </summary>
        Trashed = 14,
        NotInFolder = 15,
        AccessApprovalRequired = 16,
        ApprovalCommentRequired = 17,
        QuantumAccessDenied = 18
    }

    // enum SecretType
    [NativeAttribute]
    public enum SecretType : long
    {
        /// <summary>
        /// Recent is 0, so it is the value of any SecretType field that was never assigned.
        /// </summary>
        Recent = 0,
        Rdp = 1,
        Ssh = 2,
        SecretServer = 3,
        SecretServerUnknown = 4,
        ExternalApplication = 5,
        Any = 6
    }

    // enum LogLevel
    [NativeAttribute]
    public enum LogLevel : ulong
    {
        /// <summary>
        /// Severity rises with the number, from Trace at 0 to Fatal at 5, so levels can be compared
        /// numerically. None at 6 sits above every real level.
        /// </summary>
        Trace = 0,
        Debug = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Fatal = 5,
        None = 6
    }

    // enum VaultType
    [NativeAttribute]
    public enum VaultType : long
    {
        /// <summary>
        /// None at 0 is the default for an unset vault.
        /// </summary>
        None = 0,
        Local = 1,
        Web = 2,
        External = 3,
        Platform = 4
    }

    // enum VaultCreatingStep
    [NativeAttribute]
    public enum VaultCreatingStep : long
    {
        EnterUrl = 0,
        // The app's name for the first step, where the Secret Server is entered.
        SecretServer = EnterUrl,
        /// <summary>
        /// The steps run in value order, 0 to 3, and SecretServer and EnterUrl are the same step.
        /// </summary>
        SelectAuth = 1,
        EnterCredentials = 2,
        SelectTemplates = 3
    }

    // enum PasswordDialogResult
    [NativeAttribute]
    public enum PasswordDialogResult : long
    {
        /// <summary>
        /// Cancel is 0, so a default-initialised result reads as Cancel.
        /// </summary>
        Cancel = 0,
        Ok = 1
    }

    // enum CertificateDialogResult
    [NativeAttribute]
    public enum CertificateDialogResult : long
    {
        /// <summary>
        /// Cancel again takes 0. These are the numbers CertificateDialogAdapterWrapper sends in
        /// OnResult and reads back from Result.
        /// </summary>
        Cancel = 0,
        AcceptPermanently = 1,
        AcceptTemporarily = 2
    }

    // enum ColorDepth
    [NativeAttribute]
    public enum ColorDepth : long
    {
        /// <summary>
        /// Each value equals its bit depth. For example, ColorDepthDepth24Bit is 24, so casting to
        /// long yields the depth itself.
        /// </summary>
        ColorDepthDepth15Bit = 15,
        ColorDepthDepth16Bit = 16,
        ColorDepthDepth24Bit = 24,
        ColorDepthDepth32Bit = 32
    }

    // enum AudioResources
    [NativeAttribute]
    public enum AudioResources : long
    {
        Local = 0,
        Remote = 1,
        Disabled = 2
    }

    // enum DesktopSize
    [NativeAttribute]
    public enum DesktopSize : long
    {
        /// <summary>
        /// Values are ordinals, not pixels: Size1920x1080 is 25, and only the name holds its
        /// dimensions. Values 3 to 13 are 4:3 sizes, 14 to 19 are 16:10, and 20 to 28 are roughly
        /// 16:9.
        /// </summary>
        Auto = 0,
        Custom = 1,
        FullScreen = 2,
        Size640x480 = 3,
        Size800x600 = 4,
        Size960x720 = 5,
        Size1024x768 = 6,
        Size1280x960 = 7,
        Size1400x1050 = 8,
        Size1440x1080 = 9,
        Size1600x1200 = 10,
        Size1856x1392 = 11,
        Size1920x1440 = 12,
        Size2048x1536 = 13,
        Size1280x800 = 14,
        Size1440x900 = 15,
        Size1680x1050 = 16,
        Size1920x1200 = 17,
        Size2560x1600 = 18,
        Size2880x1800 = 19,
        Size1024x576 = 20,
        Size1152x648 = 21,
        Size1280x720 = 22,
        Size1366x768 = 23,
        Size1600x900 = 24,
        Size1920x1080 = 25,
        Size2560x1440 = 26,
        Size3840x2160 = 27,
        Size7680x4320 = 28
    }

    // enum WindowsShortcutsMode
    [NativeAttribute]
    public enum WindowsShortcutsMode : long
    {
        FullScreenOnly = 0,
        RemoteComputer = 1,
        ThisComputer = 2
    }

    // enum BrowserType
    [NativeAttribute]
    public enum BrowserType : long
    {
        /// <summary>
        /// The values run 0, 1, 2, 4, with no member at 3.
        /// </summary>
        Unknown = 0,
        Chrome = 1,
        Edge = 2,
        Firefox = 4
    }

    // enum TwoFactorAuthType
    [NativeAttribute]
    public enum TwoFactorAuthType : long
    {
        /// <summary>
        /// None at 0 means no second factor is used.
        /// </summary>
        None = 0,
        PinCode = 1,
        DuoPush = 2,
        DuoPhoneCall = 3
    }

    // enum EmptyPanelType
    [NativeAttribute]
    public enum EmptyPanelType : long
    {
        /// <summary>
        /// Each alias below shares one of these five values. For example, RECENTS, Recent and the
        /// number 1 are all equal.
        /// </summary>
        ActiveSessions = 0,
        Recent = 1,
        Shared = 2,
        Favorite = 3,
        Connections = 4,
        // The names the app's panes use for the same five panels.
        SessionsNotExist = ActiveSessions,
        RECENTS = Recent,
        Settings = Shared,
        Clipboard = Favorite,
        Mixed = Connections
    }
}
