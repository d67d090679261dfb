// Stands in for the AppKit enumerations of Apple's platform assembly that the app and its
// bindings use (modal responses, alignment, resizing masks, window styles and levels ...).
using System;
using ObjCRuntime;

namespace AppKit
{
    public enum NSModalResponse : long
    {
        OK = 1,
        Cancel = 0,
        Stop = -1000,
        Abort = -1001,
        Continue = -1002,
    }

    public enum NSTextAlignment : ulong
    {
        Left = 0,
        Right = 1,
        Center = 2,
        Justified = 3,
        Natural = 4,
    }

    public static class NSTextAlignmentExtensions
    {
        /// <summary>
        /// Both conversions cast the number unchanged, so Right stays 1 and Center stays 2. The
        /// platform assembly swaps those two on Apple silicon, where AppKit numbers them as on iOS
        /// (Center 1, Right 2).
        /// </summary>
        public static nuint ToNative (this NSTextAlignment value) => (nuint) (ulong) value;

        public static NSTextAlignment ToManaged (nuint value) => (NSTextAlignment) (ulong) value;
    }

    [Flags]
    public enum NSViewResizingMask : ulong
    {
        NotSizable = 0,
        MinXMargin = 1,
        WidthSizable = 2,
        MaxXMargin = 4,
        MinYMargin = 8,
        HeightSizable = 16,
        MaxYMargin = 32,
    }

    public enum NSLineBreakMode : ulong
    {
        ByWordWrapping = 0,
        CharWrapping = 1,
        Clipping = 2,
        TruncatingHead = 3,
        TruncatingTail = 4,
        TruncatingMiddle = 5,
    }

    [Flags]
    public enum NSWindowStyle : ulong
    {
        Borderless = 0,
        Titled = 1,
        Closable = 2,
        Miniaturizable = 4,
        Resizable = 8,
        FullSizeContentView = 1 << 15,
    }

    public enum NSWindowLevel : long
    {
        Normal = 0,
        Dock = 20,
        Floating = 3,
        ModalPanel = 8,
        MainMenu = 24,
        Status = 25,
        PopUpMenu = 101,
    }

    public enum NSWindowOrderingMode : long
    {
        Below = -1,
        Out = 0,
        Above = 1,
    }

    public enum NSBackingStore : ulong
    {
        Retained = 0,
        Nonretained = 1,
        Buffered = 2,
    }

    public enum NSBoxType : ulong
    {
        NSBoxPrimary = 0,
        NSBoxSecondary = 1,
        NSBoxSeparator = 2,
        NSBoxOldStyle = 3,
        NSBoxCustom = 4,
        Custom = NSBoxCustom,
    }

    public enum NSCompositingOperation : ulong
    {
        Clear = 0,
        Copy = 1,
        SourceOver = 2,
    }

    public enum NSScrollElasticity : long
    {
        Automatic = 0,
        None = 1,
        Allowed = 2,
    }

    public enum NSSplitViewDividerStyle : long
    {
        Thick = 1,
        Thin = 2,
        PaneSplitter = 3,
    }

    [Flags]
    public enum NSFontTraitMask : ulong
    {
        Italic = 1,
        Bold = 2,
        Unbold = 4,
        NonStandardCharacterSet = 8,
        Narrow = 16,
        Expanded = 32,
        Condensed = 64,
        SmallCaps = 128,
        Poster = 256,
        Compressed = 512,
        FixedPitch = 1024,
        Unitalic = 1 << 24,
    }

    [Flags]
    public enum NSApplicationActivationOptions : ulong
    {
        Default = 0,
        ActivateAllWindows = 1,
        ActivateIgnoringOtherWindows = 2,
        ActivateIgnoringOtherApps = ActivateIgnoringOtherWindows,
    }

    public enum NSApplicationTerminateReply : ulong
    {
        Cancel = 0,
        Now = 1,
        Later = 2,
    }

    [Flags]
    public enum NSWorkspaceLaunchOptions : ulong
    {
        Print = 2,
        InhibitingBackgroundOnly = 0x80,
        WithoutAddingToRecents = 0x100,
        WithoutActivation = 0x200,
        Async = 0x10000,
        Default = Async,
        NewInstance = 0x80000,
        AndHide = 0x100000,
        AndHideOthers = 0x200000,
    }

    public enum NSAlertStyle : ulong
    {
        Warning = 0,
        Informational = 1,
        Critical = 2,
    }

    [Flags]
    public enum NSTrackingAreaOptions : ulong
    {
        MouseEnteredAndExited = 1,
        MouseMoved = 2,
        CursorUpdate = 4,
        ActiveWhenFirstResponder = 0x10,
        ActiveInKeyWindow = 0x20,
        ActiveInActiveApp = 0x40,
        ActiveAlways = 0x80,
        AssumeInside = 0x100,
        InVisibleRect = 0x200,
        EnabledDuringMouseDrag = 0x400,
    }

    public enum NSCellStateValue : long
    {
        Mixed = -1,
        Off = 0,
        On = 1,
    }

    public enum NSBezelStyle : ulong
    {
        Rounded = 1,
        RegularSquare = 2,
        SmallSquare = 10,
        Inline = 15,
        Recessed = 13,
    }

    public enum NSButtonType : ulong
    {
        MomentaryLightButton = 0,
        PushOnPushOff = 1,
        Toggle = 2,
        Switch = 3,
        Radio = 4,
        MomentaryChange = 5,
        OnOff = 6,
        MomentaryPushIn = 7,
    }

    public enum NSImageScale : ulong
    {
        ProportionallyDown = 0,
        AxesIndependently = 1,
        None = 2,
        ProportionallyUpOrDown = 3,
    }

    public enum NSEventType : ulong
    {
        LeftMouseDown = 1,
        LeftMouseUp = 2,
        RightMouseDown = 3,
        RightMouseUp = 4,
        MouseMoved = 5,
        KeyDown = 10,
        KeyUp = 11,
    }

    [Flags]
    public enum NSEventModifierMask : ulong
    {
        AlphaShiftKeyMask = 1 << 16,
        ShiftKeyMask = 1 << 17,
        ControlKeyMask = 1 << 18,
        AlternateKeyMask = 1 << 19,
        CommandKeyMask = 1 << 20,
        NumericPadKeyMask = 1 << 21,
        HelpKeyMask = 1 << 22,
        FunctionKeyMask = 1 << 23,
        DeviceIndependentModifierFlagsMask = 0xffff0000,
    }

    public enum NSTableViewGridStyle : ulong
    {
        None = 0,
        SolidVerticalLine = 1,
        SolidHorizontalLine = 2,
    }

    public enum NSUserInterfaceLayoutOrientation : long
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum NSFocusRingType : ulong
    {
        Default = 0,
        None = 1,
        Exterior = 2,
    }
}
