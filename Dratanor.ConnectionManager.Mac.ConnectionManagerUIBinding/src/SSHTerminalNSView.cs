/*
 * Binds a native AppKit terminal view to C# through Objective-C selectors, so managed code can
 * create, style and drive it. Incoming text is handed to DataReceived, and the view reports
 * outgoing text and size changes through the OnSend and OnResize callbacks.
 */
using System;

using Foundation;
using AppKit;
using ObjCRuntime;
using CoreGraphics;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    [BaseType(typeof(NSView))]
    interface SSHTerminalNSView
    {
        /// <summary>
        /// The designated initializer means the generated managed constructor calls initWithFrame:
        /// on the native class.
        /// </summary>
        [Export("initWithFrame:")]
        [DesignatedInitializer]
        NativeHandle Constructor(CGRect frameRect);

        // MARK: Properties

        [Export("scrollback")]
        nint Scrollback { get; set; }

        [Export("optionAsMetaKey")]
        bool OptionAsMetaKey { get; set; }

        /// <summary>
        /// With Copy semantics, the native property keeps its own copy of the block made from the
        /// assigned delegate.
        /// </summary>
        [Export("onSend", ArgumentSemantic.Copy)]
        Action<NSString> OnSend { get; set; }

        [Export("onResize", ArgumentSemantic.Copy)]
        Action<nint, nint> OnResize { get; set; }

        [Export("acceptsFirstResponder")]
        bool AcceptsFirstResponder { get; }

        /// <summary>
        /// Because this is bound as a read-only property, every read sends becomeFirstResponder to
        /// the native view.
        /// </summary>
        [Export("becomeFirstResponder")]
        bool BecomeFirstResponder { get; }

        // MARK: Methods

        [Export("dataReceived:")]
        void DataReceived(string data);

        [Export("sendCommand:")]
        void SendCommand(string text);

        /// <summary>
        /// The byte is passed to the native side as a single character code.
        /// </summary>
        [Export("sendCtrlShortcut:")]
        void SendCtrlShortcut(byte char_);

        [Export("copyAction")]
        void CopyAction();

        [Export("pasteAction")]
        void PasteAction();

        [Export("selectAllAction")]
        void SelectAllAction();

        [Export("layout")]
        void Layout();

        [Export("viewDidEndLiveResize")]
        void ViewDidEndLiveResize();

        [Export("setStyleWithFont:textColor:backgroundColor:")]
        void SetStyleWithFont(NSFont font, NSColor textColor, NSColor backgroundColor);

        [Export("snapshot")]
        NSImage Snapshot { get; }

        [Export("mouseDown:")]
        void MouseDown(NSEvent @event);

        [Export("showAuthorizationPrompt")]
        void ShowAuthorizationPrompt();

        [Export("hideAuthorizationPrompt")]
        void HideAuthorizationPrompt();

        [Export("setAuthorizationPrompt:")]
        void SetAuthorizationPrompt(AuthorizationPrompt prompt);
    }
}
