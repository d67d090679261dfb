// Stands in for the native RDP client of the "ConnectionManagerUI" framework (NativeViewProvider
// +createRDPSessionView: and its IRDPInteractor), the web session's placeholder view
// (+createWebSessionView), for FullscreenContainer, for IProcessLauncher (the watchdog, and
// external applications started as processes of this machine) and for NativeTerminalLauncher (an
// SSH launch in the host's terminal program, printed on standard error). It does not speak RDP: it reads what the adapter hands it, lets the adapter
// prepare the connection, opens a TCP connection to the host and port of the adapter's RdpSecret
// and reports connectionStarted, or connectionFailedWithError: with the socket's error; a
// connection the server closes is reported with no error (lost). Its screenshot shows its status line.
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.Native;

namespace NativeFrameworks
{
	/// <summary>The session view: a status line ("RDP host:port: state") with Reconnect and Close.</summary>
	public sealed class RdpSessionView : NSView, IRDPInteractor
	{
		readonly IRdpSessionAdapter adapter;
		readonly NSTextField status;
		readonly NSButton reconnect;
		TcpClient client;
		int attempt;

		internal RdpSessionView (IRdpSessionAdapter adapter) : base (new CGRect (0, 0, 800, 600))
		{
			this.adapter = adapter;
			status = NSTextField.CreateLabel (string.Empty);
			status.Frame = new CGRect (20, 560, 760, 24);
			AddSubview (status);
			reconnect = Button ("Reconnect", 20, () => adapter.ShouldReconnect ());
			Button ("Close", 130, () => adapter.CloseSession ());
			adapter.Interactor = this;
			BeginInvokeOnMainThread (Connect);
		}

		NSButton Button (string title, int x, Action action)
		{
			var button = new NSButton (new CGRect (x, 520, 100, 28)) { Title = title };
			Native.OnAction (button, _ => action ());
			AddSubview (button);
			return button;
		}

		void Show (string state)
		{
			var secret = adapter.RdpSecret;
			status.StringValue = $"RDP {adapter.Title} {secret?.ComputerName}:{secret?.Port}: {state}";
			reconnect.Hidden = state == "connected" || state == "connecting";
		}

		/// <summary>Prepares through the adapter, then connects to what its RdpSecret names then.</summary>
		void Connect ()
		{
			var current = ++attempt;
			Show ("connecting");
			adapter.PrepareConnectionWithCompletion (error => {
				if (current != attempt)
					return;
				if (error is not null) {
					Fail (error.ToString ());
					return;
				}
				var secret = adapter.RdpSecret;
				var port = int.TryParse (secret.Port, out var number) && number > 0 ? number : 3389;
				var timeout = TimeSpan.FromSeconds (Math.Max (1, (long) adapter.RdpConnectionTimeoutSeconds));
				Task.Run (() => Open (current, secret.ComputerName, port, timeout));
			});
		}

		async Task Open (int current, string host, int port, TimeSpan timeout)
		{
			var tcp = new TcpClient ();
			try {
				using (var cancel = new System.Threading.CancellationTokenSource (timeout))
					await tcp.ConnectAsync (host, port, cancel.Token);
			} catch (Exception exception) {
				tcp.Dispose ();
				var message = exception is OperationCanceledException ? $"No answer from {host}:{port} within {timeout.TotalSeconds} seconds" : exception.Message;
				InvokeOnMainThread (() => {
					if (current == attempt)
						Fail (message);
				});
				return;
			}
			InvokeOnMainThread (() => {
				if (current != attempt) {
					tcp.Dispose ();
					return;
				}
				client = tcp;
				Show ("connected");
				adapter.ConnectionStarted ();
			});
			var buffer = new byte [4096];
			try {
				while (await tcp.GetStream ().ReadAsync (buffer, 0, buffer.Length) > 0) {
				}
			} catch (Exception) {
			}
			InvokeOnMainThread (() => {
				if (current != attempt || client != tcp)
					return;
				Drop ();
				Show ("connection lost");
				adapter.ConnectionFailedWithError (null);
			});
		}

		void Fail (string error)
		{
			Show ("failed: " + error);
			adapter.ConnectionFailedWithError (error);
		}

		void Drop ()
		{
			client?.Dispose ();
			client = null;
		}

		[Export ("reconnect:")]
		public void Reconnect (bool afterRetry)
		{
			attempt++;
			Drop ();
			Connect ();
		}

		[Export ("closeWithCompletion:")]
		public void CloseWithCompletion (Action completion)
		{
			attempt++;
			Drop ();
			Show ("closed");
			completion?.Invoke ();
		}

		[Export ("screenshot")]
		public ImagesData Screenshot => new ImagesData (Screenshots.Draw (Frame.Size, status.StringValue), adapter.SessionRecording);

		[Export ("copy")] public void Copy () { }
		[Export ("paste")] public void Paste () { }
		[Export ("cut")] public void Cut () { }
		[Export ("dataChanged")] public void DataChanged () => Show (client is null ? "connecting" : "connected");
	}

	static partial class NativeViewProviderStandIn
	{
		/// <summary>A web launcher's tab: the page itself opens in the browser.</summary>
		[Export ("createWebSessionView")]
		static NSView CreateWebSessionView ()
		{
			var view = new NSView (new CGRect (0, 0, 800, 600));
			var label = NSTextField.CreateLabel ("Opened in your browser");
			label.Frame = new CGRect (20, 560, 760, 24);
			view.AddSubview (label);
			return view;
		}

		[Export ("createRDPSessionView:")]
		static NSView CreateRDPSessionView (NSObject adapter) => new RdpSessionView ((IRdpSessionAdapter) adapter);
	}

	/// <summary>Holds a session view; full screen is a state it tells its delegate about (and shows as a label).</summary>
	[NativeClass ("FullscreenContainer")]
	public static class FullscreenContainerStandIn
	{
		sealed class State
		{
			public bool InFullScreen;
			public NSTextField Label;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		[Export ("initWithContent:")]
		static NSObject Init (FullscreenContainer self, NSView content)
		{
			self.Frame = content.Frame;
			self.AddSubview (content);
			return self;
		}

		/// <summary>Shown as the selected tab, it takes the focus: the delegate hears windowFocused.</summary>
		[Export ("becomeFirstResponder")]
		static bool BecomeFirstResponder (FullscreenContainer self)
		{
			Native.Send (self.WeakDelegate, "windowFocused");
			return true;
		}

		[Export ("inFullScreen")] static bool InFullScreen (FullscreenContainer self) => Native.StateOf (states, self).InFullScreen;

		[Export ("enterFullScreen")] static void EnterFullScreen (FullscreenContainer self) => Set (self, true);

		[Export ("exitFullScreen")] static void ExitFullScreen (FullscreenContainer self) => Set (self, false);

		[Export ("toggleFullScreen")] static void ToggleFullScreen (FullscreenContainer self) => Set (self, !Native.StateOf (states, self).InFullScreen);

		[Export ("tearDown")]
		static void TearDown (FullscreenContainer self)
		{
			Native.StateOf (states, self).InFullScreen = false;
			self.RemoveFromSuperview ();
		}

		static void Set (FullscreenContainer self, bool fullScreen)
		{
			var state = Native.StateOf (states, self);
			if (state.InFullScreen == fullScreen)
				return;
			state.InFullScreen = fullScreen;
			if (state.Label is null) {
				state.Label = NSTextField.CreateLabel ("Full screen");
				self.AddSubview (state.Label);
			}
			state.Label.Hidden = !fullScreen;
			Native.Send (self.WeakDelegate, "fullscreenStateChanged:", fullScreen);
		}
	}

	/// <summary>
	/// The watchdog process (only whether it runs) and the launcher of external applications: it
	/// starts the process with its arguments, tells the delegate applicationStarted, and
	/// applicationClosed: (all applications) when it exits; stop ends it. No window is recorded or
	/// brought forward (activate prints it on standard error), the screenshot is blank.
	/// </summary>
	[NativeClass ("IProcessLauncher")]
	public static class ProcessLauncherStandIn
	{
		sealed class State
		{
			public Process Process;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		public static bool WatchDogRunning { get; private set; }

		[Export ("launchTask:arguments:fileToRun:appsToTrack:stopping:recording:allWindows:delegate:")]
		static IProcessLauncher LaunchTask (string launchPath, string arguments, string fileToRun, NSArray appsToTrack, bool stopping, bool recording, bool allWindows, NSObject @delegate)
		{
			var launcher = new IProcessLauncher ();
			var state = Native.StateOf (states, launcher);
			// The application found, else the file to run, with the arguments.
			var start = new ProcessStartInfo (string.IsNullOrEmpty (launchPath) ? fileToRun : launchPath, arguments ?? string.Empty) { UseShellExecute = false };
			// The start is told before the exit, however soon the process ends.
			var told = new object ();
			lock (told) {
				try {
					state.Process = new Process { StartInfo = start, EnableRaisingEvents = true };
					state.Process.Exited += (sender, e) => {
						lock (told)
							launcher.BeginInvokeOnMainThread (() => Native.Send (@delegate, "applicationClosed:", true));
					};
					state.Process.Start ();
				} catch (Exception exception) when (exception is System.ComponentModel.Win32Exception || exception is InvalidOperationException) {
					Console.Error.WriteLine ("launch failed: " + exception.Message);
					state.Process = null;
					return launcher;
				}
				launcher.BeginInvokeOnMainThread (() => Native.Send (@delegate, "applicationStarted"));
			}
			return launcher;
		}

		/// <summary>The running process stands for the watchdog of its application (none when it did not start).</summary>
		[Export ("watchdog")] static NSObject Watchdog (IProcessLauncher self) => Native.StateOf (states, self).Process is null ? null : self;

		/// <summary>Bringing the application forward is only told on standard error.</summary>
		[Export ("activate")] static void Activate (IProcessLauncher self) => Console.Error.WriteLine ("activate " + Native.StateOf (states, self).Process?.StartInfo.FileName);

		[Export ("stop")]
		static void Stop (IProcessLauncher self)
		{
			var process = Native.StateOf (states, self).Process;
			try {
				if (process is not null && !process.HasExited)
					process.Kill (true);
			} catch (InvalidOperationException) {
			}
		}

		[Export ("screenShot")] static NSImage ScreenShot (IProcessLauncher self) => new NSImage (new CGSize (800, 600));

		[Export ("startWatchDog")] static void StartWatchDog () => WatchDogRunning = true;

		[Export ("stopWatchDog")] static void StopWatchDog () => WatchDogRunning = false;
	}

	/// <summary>The terminal program is the host's: its SSH launch is only told on standard error.</summary>
	[NativeClass ("NativeTerminalLauncher")]
	static class NativeTerminalLauncherStandIn
	{
		[Export ("launchSSH:")] static void LaunchSSH (string parameters) => Console.Error.WriteLine ("terminal: ssh " + parameters);
	}
}
