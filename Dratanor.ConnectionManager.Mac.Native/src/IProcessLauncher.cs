/*
 * Binds the Objective-C IProcessLauncher class to .NET. A static factory builds a launcher from a
 * command, tracked apps, flags and a delegate. Instances can then be activated or stopped, while
 * static selectors control a shared watchdog.
 */
using Foundation;
using ObjCRuntime;

#nullable enable

namespace Dratanor.ConnectionManager.Mac.Native {
	// @interface IProcessLauncher : NSObject
	[BaseType (typeof(NSObject), Name = "IProcessLauncher")]
	interface IProcessLauncher
	{
		/// <summary>
		/// This maps to a class method. Only launchPath, appsToTrack and the delegate accept null,
		/// and the result may be nil.
		/// </summary>
		[Static]
		[Export ("launchTask:arguments:fileToRun:appsToTrack:stopping:recording:allWindows:delegate:")]
		[return: NullAllowed]
		IProcessLauncher LaunchTask ([NullAllowed] string launchPath, string arguments, string fileToRun, [NullAllowed] NSArray appsToTrack, bool stopping, bool recording, bool allWindows, [NullAllowed] NSObject @delegate);

		[Export ("activate")]
		void Activate ();

		[Export ("stop")]
		void Stop ();

		[Static]
		[Export ("startWatchDog")]
		void StartWatchDog ();

		[Static]
		[Export ("stopWatchDog")]
		void StopWatchDog ();

		[Export ("watchdog", ArgumentSemantic.Strong)]
		NSObject Watchdog { get; }

		[Export ("screenShot", ArgumentSemantic.Strong)]
		AppKit.NSImage ScreenShot { get; }
	}
}
