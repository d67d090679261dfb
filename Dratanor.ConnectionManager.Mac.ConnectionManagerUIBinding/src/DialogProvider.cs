//
// DialogProvider.cs: Provider for dialogs
//
using ObjCRuntime;
using Foundation;
using AppKit;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[BaseType (typeof (NSObject))]
    interface DialogProvider
    {
        /// <summary>
        /// The two bare colons in the selector take adapter and window by position, and out NSError
        /// maps to the Objective-C error pointer.
        /// </summary>
        [Static]
        [Export ("showDialog::waitUntilDone:error:")]
        unsafe bool ShowDialog(NSObject adapter, NSWindow window, bool waitUntilDone, out NSError error);

        /// <summary>
        /// A static read-only property, so each read calls the class-level createWindow selector.
        /// </summary>
        [Static]
        [Export ("createWindow")]
        NSWindow CreateWindow { get; }
    }
}
