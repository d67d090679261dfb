// Stands in for NSApplicationMain and the run loop of AppKit's NSApplication (Main, run,
// runModalForWindow:, abortModal): reads Info.plist and the main storyboard beside the program,
// creates the application delegate and the first window, sends the launch notifications and then
// runs the main-thread loop, with the console on standard input, until the application terminates.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
    public partial class NSApplication
    {
        sealed class ModalSession
        {
            public NSWindow Window;
            public bool Ended;
            public nint Code;
        }

        static readonly object launchSync = new object ();
        static Thread mainThread;
        static int modalSessionsStarted;
        readonly System.Collections.Generic.List<ModalSession> modalSessions = new System.Collections.Generic.List<ModalSession> ();

        /// <summary>The host call the program makes into the system library (sysctlbyname) is answered from the start.</summary>
        static NSApplication ()
        {
            SystemLibrary.Register (Assembly.GetEntryAssembly ());
        }

        /// <summary>Raised on the main thread once applicationDidFinishLaunching: has been sent.</summary>
        public static event EventHandler LaunchFinished;

        /// <summary>
        /// Runs the application on the calling thread, which becomes the main thread: loads Info.plist
        /// and the main storyboard, launches the delegate and runs the main loop until Terminate; lines
        /// on standard input are console commands meanwhile (see <see cref="HeadlessConsole"/>).
        /// </summary>
        public static void Main (string [] args)
        {
            Run (args, Console.In, null);
        }

        /// <summary>
        /// Starts <see cref="Main"/> on a new thread (the main thread from then on), without reading
        /// standard input; the task completes once applicationDidFinishLaunching: has returned (it
        /// faults with what launching threw). Tests drive the program through <see cref="HeadlessConsole"/>.
        /// </summary>
        public static Task MainAsync (string [] args)
        {
            var launched = new TaskCompletionSource<bool> (TaskCreationOptions.RunContinuationsAsynchronously);
            var thread = new Thread (() => {
                try {
                    Run (args, null, launched);
                } catch (Exception e) {
                    launched.TrySetException (e);
                } finally {
                    launched.TrySetResult (false);
                }
            }) { IsBackground = true, Name = "Main thread" };
            lock (launchSync)
                mainThread = thread;
            thread.Start ();
            return launched.Task;
        }

        /// <summary>Waits until the thread started by <see cref="MainAsync"/> has left its loop (after Terminate).</summary>
        public static bool WaitForExit (int millisecondsTimeout)
        {
            Thread thread;
            lock (launchSync)
                thread = mainThread;
            return thread is null || thread.Join (millisecondsTimeout);
        }

        /// <summary>True while the main loop runs.</summary>
        public static bool IsRunning => HostLoop.IsRunning;

        static void Run (string [] args, TextReader consoleInput, TaskCompletionSource<bool> launched)
        {
            Init ();
            var app = SharedApplication;
            app.IsTerminating = false;
            HostLoop.Attach ();
            EventHandler wake = (sender, e) => HostLoop.Wake ();
            app.Terminated += wake;
            var closeObserver = NSNotificationCenter.DefaultCenter.AddObserver (new NSString ("NSWindowWillCloseNotification"), notification => HostLoop.Post (app.TerminateAfterLastWindowClosed));
            try {
                Launch (app, launched);
                if (!app.IsTerminating) {
                    if (consoleInput is not null)
                        HeadlessConsole.StartReading (consoleInput, Console.Out);
                    HostLoop.Run (() => app.IsTerminating);
                }
            } finally {
                NSNotificationCenter.DefaultCenter.RemoveObserver (closeObserver);
                app.Terminated -= wake;
                HostLoop.Detach ();
                Runtime.RemoveExceptionHandlers ();
                // The process's windows go with it (a later Main in the same process starts afresh).
                foreach (var window in app.DangerousWindows)
                    app.RemoveWindow (window);
            }
        }

        static void Launch (NSApplication app, TaskCompletionSource<bool> launched)
        {
            var bundle = NSBundle.MainBundle;
            var storyboardName = bundle.ObjectForInfoDictionary ("NSMainStoryboardFile")?.ToString ();
            var storyboardPath = InterfaceBuilder.FindResource (storyboardName, "storyboard");
            var document = storyboardPath is null ? null : InterfaceBuilder.Read (storyboardPath);

            // The application scene: the main menu, the application delegate and its outlets.
            var builder = new InterfaceBuilder (app);
            var applicationElement = document?.Descendants ("application").FirstOrDefault ();
            if (applicationElement?.Parent is not null) {
                foreach (var element in applicationElement.Parent.Elements ())
                    builder.Build (element);
                builder.Connect ();
            }
            if (app.Delegate is null) {
                var delegateType = HostTypes.Find ("AppDelegate");
                if (delegateType is not null)
                    app.Delegate = HostTypes.Create (delegateType) as INSApplicationDelegate;
            }
            if (app.Delegate is NSObject appDelegate)
                SystemLibrary.Register (appDelegate.GetType ().Assembly);

            SendToDelegate (app, "applicationWillFinishLaunching:", "NSApplicationWillFinishLaunchingNotification", (target, notification) => target.WillFinishLaunching (notification));
            if (app.IsTerminating)
                return;

            // The initial controller of the storyboard: its window comes on screen first.
            var initialId = (string) document?.Root?.Attribute ("initialViewController");
            var initial = initialId is null ? null : document.Descendants ().FirstOrDefault (element => (string) element.Attribute ("id") == initialId);
            if (initial is not null) {
                var windowBuilder = new InterfaceBuilder (null);
                var built = windowBuilder.Build (initial);
                windowBuilder.Connect ();
                var window = (built as NSWindowController)?.Window ?? built as NSWindow;
                window?.MakeKeyAndOrderFront (app);
            }

            try {
                SendToDelegate (app, "applicationDidFinishLaunching:", "NSApplicationDidFinishLaunchingNotification", (target, notification) => target.DidFinishLaunching (notification));
                if (!app.IsTerminating && app.Active)
                    SendToDelegate (app, "applicationDidBecomeActive:", "NSApplicationDidBecomeActiveNotification", (target, notification) => target.DidBecomeActive (notification));
            } catch (Exception e) when (launched is not null) {
                launched.TrySetException (e);
                HostLoop.Report (e);
                return;
            } catch (Exception e) {
                // AppKit reports an exception thrown while launching and keeps running.
                HostLoop.Report (e);
                return;
            }
            LaunchFinished?.Invoke (app, EventArgs.Empty);
            launched?.TrySetResult (true);
        }

        /// <summary>Once the last window has closed, the application terminates when its delegate says so (applicationShouldTerminateAfterLastWindowClosed:).</summary>
        void TerminateAfterLastWindowClosed ()
        {
            if (IsTerminating || DangerousWindows.Any (window => window.IsVisible) || ModalWindows.Length > 0 || Delegate is not NSObject target)
                return;
            const string selector = "applicationShouldTerminateAfterLastWindowClosed:";
            bool terminate;
            if (Runtime.RespondsToSelector (target, selector))
                terminate = Runtime.Send<bool> (target.Handle, Selector.GetHandle (selector), Handle);
            else
                terminate = target is NSApplicationDelegate applicationDelegate && applicationDelegate.ApplicationShouldTerminateAfterLastWindowClosed (this);
            if (terminate)
                Terminate (this);
        }

        /// <summary>Sends a delegate message the way AppKit does: through the runtime to its [Export], else to the overridden method.</summary>
        static void SendToDelegate (NSApplication app, string selector, string notificationName, Action<NSApplicationDelegate, NSNotification> fallback)
        {
            if (app.Delegate is not NSObject target)
                return;
            var notification = new NSNotification (new NSString (notificationName), app, null);
            if (Runtime.RespondsToSelector (target, selector))
                Runtime.SendVoid (target.Handle, Selector.GetHandle (selector), notification.Handle);
            else if (target is NSApplicationDelegate applicationDelegate)
                fallback (applicationDelegate, notification);
        }

        // ---- modal sessions -----------------------------------------------------------------

        /// <summary>
        /// Shows the window and runs a nested main loop until StopModal, StopModalWithCode or
        /// AbortModal (or Terminate); returns the response code. Work posted to the main thread and
        /// console commands keep running meanwhile. Without a running loop it returns Abort at once.
        /// </summary>
        public virtual nint RunModalForWindow (NSWindow theWindow)
        {
            if (!HostLoop.IsRunning || !HostLoop.IsOnLoopThread)
                return (nint) (long) NSModalResponse.Abort;
            var session = new ModalSession { Window = theWindow };
            lock (modalSessions)
                modalSessions.Add (session);
            ModalWindow = theWindow;
            theWindow?.MakeKeyAndOrderFront (this);
            Interlocked.Increment (ref modalSessionsStarted);
            try {
                HostLoop.Run (() => session.Ended || IsTerminating);
            } finally {
                lock (modalSessions) {
                    modalSessions.Remove (session);
                    ModalWindow = modalSessions.LastOrDefault ()?.Window;
                }
            }
            return session.Ended ? session.Code : (nint) (long) NSModalResponse.Abort;
        }

        public virtual void AbortModal () => EndModal ((nint) (long) NSModalResponse.Abort);

        /// <summary>Ends the innermost modal session with the code (its nested loop returns it).</summary>
        void EndModal (nint code)
        {
            lock (modalSessions) {
                var session = modalSessions.LastOrDefault (item => !item.Ended);
                if (session is not null) {
                    session.Ended = true;
                    session.Code = code;
                }
                ModalWindow = modalSessions.LastOrDefault (item => !item.Ended)?.Window;
            }
            HostLoop.Wake ();
        }

        /// <summary>The windows of the running modal sessions, innermost last.</summary>
        public NSWindow [] ModalWindows {
            get {
                lock (modalSessions)
                    return modalSessions.Where (item => !item.Ended && item.Window is not null).Select (item => item.Window).ToArray ();
            }
        }

        internal static int ModalSessionsStarted => Volatile.Read (ref modalSessionsStarted);
    }
}
