// Stands in for the standard action methods that AppKit's own classes answer on the responder
// chain (-[NSApplication terminate:], -[NSWindow performClose:]), so that menu items aimed at the
// First Responder reach them.
using Foundation;
using ObjCRuntime;

namespace AppKit
{
    [NativeClass ("NSApplication")]
    static class NSApplicationActions
    {
        [Export ("terminate:")]
        static void Terminate (NSApplication self, NSObject sender) => self.Terminate (sender);
    }

    [NativeClass ("NSWindow")]
    static class NSWindowActions
    {
        [Export ("performClose:")]
        static void PerformClose (NSWindow self, NSObject sender) => self.PerformClose (sender);
    }
}
