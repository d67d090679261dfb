namespace Dratanor.ConnectionManager.Common.Constants
{
    /// <summary>
    /// Size of the remote desktop. The fixed sizes are named "Size" + "WxH" (their localized text
    /// keeps a four-character prefix before "WxH").
    /// </summary>
    public enum DesktopSize
    {
        FitToWindow = 0,
        ScreenSize = 1,
        FullScreen = 2,
        Browser = 3,
        BrowserTopLeft = 4,
        Size640x480 = 5,
        Size800x600 = 6,
        Size1024x768 = 7,
        Size1280x720 = 8,
        Size1280x800 = 9,
        Size1280x1024 = 10,
        Size1366x768 = 11,
        Size1440x900 = 12,
        Size1600x900 = 13,
        Size1680x1050 = 14,
        Size1920x1080 = 15,
        Size1920x1200 = 16,
        Size2560x1440 = 17,
        Size2560x1600 = 18,
        Size3840x2160 = 19
    }

    /// <summary>
    /// Colour depth of the remote desktop; the value is the number of bits.
    /// </summary>
    public enum ColorDepth
    {
        BestForConnection = 0,
        HighColor15 = 15,
        HighColor16 = 16,
        TrueColor24 = 24
    }

    /// <summary>
    /// Where the sound of the remote computer plays.
    /// </summary>
    public enum AudioResources
    {
        BringToThisComputer = 0,
        LeaveAtRemoteComputer = 1,
        DoNotPlay = 2
    }
}
