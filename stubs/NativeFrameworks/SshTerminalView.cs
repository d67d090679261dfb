// Stands in for SSHTerminalNSView, AuthorizationPrompt, the SSH group view (NativeViewProvider
// +createSSHGroupView:), ActiveSession and ImagesData of the native "ConnectionManagerUI"
// framework. The terminal of an SSH session It is not an emulator: it keeps the text it receives
// (shown by the console as the view's value, with control sequences left out), sends a line typed
// into it through its onSend callback, turns sendCommand: and sendCtrlShortcut: into the keystrokes
// they stand for, and shows a sign-in question that the next typed line answers. Its snapshot carries its text.
// The group view sends a typed line to its adapter and lists the group's sessions as buttons.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;

namespace NativeFrameworks
{
	/// <summary>What the console sees of a terminal: the last lines received, or the open sign-in question.</summary>
	public sealed class TerminalScreen : NSView, IConsoleControl
	{
		const int Lines = 12;

		static readonly Regex ControlSequences = new Regex (@"\x1b(\[[0-?]*[ -/]*[@-~]|\][^\x07\x1b]*(\x07|\x1b\\)|[()][0-9A-Za-z]|[=>])|[\x00-\x08\x0b-\x0c\x0e-\x1f\x7f]|\r", RegexOptions.Compiled);

		readonly StringBuilder text = new StringBuilder ();

		internal Action<NSString> OnSend;
		internal (string Question, Action<NSString> Answer, bool IsSecret)? Prompt;
		internal bool PromptShown;

		internal void Receive (string data)
		{
			lock (text) {
				text.Append (ControlSequences.Replace (data ?? string.Empty, string.Empty));
				if (text.Length > 16384)
					text.Remove (0, text.Length - 16384);
			}
		}

		string IConsoleControl.ConsoleKind => "terminal";

		string IConsoleControl.ConsoleTitle => PromptShown && Prompt is { } prompt ? prompt.Question : string.Empty;

		string IConsoleControl.ConsoleValue {
			get {
				lock (text) {
					var lines = text.ToString ().Split ('\n');
					return string.Join ("\n", lines [Math.Max (0, lines.Length - Lines)..]);
				}
			}
		}

		bool IConsoleControl.ConsoleEnabled => true;

		void IConsoleControl.ConsoleClick () { }

		/// <summary>A typed line answers the open question, else goes to the session with Return.</summary>
		void IConsoleControl.ConsoleType (string line)
		{
			if (PromptShown && Prompt is { } prompt) {
				Prompt = null;
				prompt.Answer?.Invoke (new NSString (line ?? string.Empty));
				return;
			}
			OnSend?.Invoke (new NSString ((line ?? string.Empty) + "\r"));
		}

		IEnumerable<NSObject> IConsoleControl.ConsoleChildren => Array.Empty<NSObject> ();
	}

	[NativeClass ("SSHTerminalNSView")]
	public static class SshTerminalViewStandIn
	{
		static readonly ConditionalWeakTable<NSObject, TerminalScreen> screens = new ConditionalWeakTable<NSObject, TerminalScreen> ();

		static TerminalScreen Screen (SSHTerminalNSView self) => screens.GetValue (self, view => {
			var screen = new TerminalScreen ();
			((NSView) view).AddSubview (screen);
			return screen;
		});

		[Export ("initWithFrame:")]
		static NSObject Init (SSHTerminalNSView self, CGRect frame)
		{
			self.Frame = frame;
			Screen (self);
			return self;
		}

		[Export ("setOnSend:")] static void SetOnSend (SSHTerminalNSView self, Action<NSString> value) => Screen (self).OnSend = value;

		[Export ("setOnResize:")] static void SetOnResize (SSHTerminalNSView self, Action<nint, nint> value) { }

		[Export ("dataReceived:")] static void DataReceived (SSHTerminalNSView self, NSString data) => Screen (self).Receive (data?.ToString ());

		[Export ("sendCommand:")] static void SendCommand (SSHTerminalNSView self, NSString text) => Screen (self).OnSend?.Invoke (new NSString (text + "\r"));

		/// <summary>Ctrl with a letter: the control character of that key (Ctrl+C is 3).</summary>
		[Export ("sendCtrlShortcut:")] static void SendCtrlShortcut (SSHTerminalNSView self, byte character) => Screen (self).OnSend?.Invoke (new NSString (((char) (character & 0x1f)).ToString ()));

		[Export ("setAuthorizationPrompt:")]
		static void SetAuthorizationPrompt (SSHTerminalNSView self, AuthorizationPrompt prompt)
		{
			var screen = Screen (self);
			screen.Prompt = AuthorizationPromptStandIn.Read (prompt);
			screen.PromptShown = true;
		}

		[Export ("showAuthorizationPrompt")] static void ShowAuthorizationPrompt (SSHTerminalNSView self) => Screen (self).PromptShown = true;

		[Export ("hideAuthorizationPrompt")] static void HideAuthorizationPrompt (SSHTerminalNSView self) => Screen (self).PromptShown = false;

		[Export ("snapshot")] static NSImage Snapshot (SSHTerminalNSView self) => Screenshots.Draw (self.Frame.Size, ((IConsoleControl) Screen (self)).ConsoleValue);

		[Export ("copyAction")] static void CopyAction (SSHTerminalNSView self) { }

		[Export ("pasteAction")] static void PasteAction (SSHTerminalNSView self) { }

		[Export ("selectAllAction")] static void SelectAllAction (SSHTerminalNSView self) { }
	}

	/// <summary>A sign-in question of the terminal: its text, the callback that takes the answer, whether it is secret.</summary>
	[NativeClass ("AuthorizationPrompt")]
	public static class AuthorizationPromptStandIn
	{
		sealed class State
		{
			public (string Question, Action<NSString> Answer, bool IsSecret) Value;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		internal static (string, Action<NSString>, bool) Read (AuthorizationPrompt prompt) => prompt is null ? default : Native.StateOf (states, prompt).Value;

		[Export ("initWithQuestion:answerCallBack:isSecret:")]
		static NSObject Init (AuthorizationPrompt self, NSString question, Action<NSString> answerCallBack, bool isSecret)
		{
			Native.StateOf (states, self).Value = (question?.ToString (), answerCallBack, isSecret);
			return self;
		}
	}

	/// <summary>The SSH group view: its title and count, a line to send to every session, a button per session that has a picture.</summary>
	public sealed class SshGroupView : NSView, ISSHGroupInteractor
	{
		readonly ISSHGroupAdapter adapter;
		readonly NSTextField title = NSTextField.CreateLabel (string.Empty);
		readonly NSView sessions = new NSView ();

		internal SshGroupView (ISSHGroupAdapter adapter) : base (new CGRect (0, 0, 960, 700))
		{
			this.adapter = adapter;
			AddSubview (title);
			AddSubview (new TerminalScreen { OnSend = line => adapter.SendCommand (line.ToString ().TrimEnd ('\r')) });
			AddSubview (sessions);
			adapter.Interactor = this;
			DataChanged ();
		}

		[Export ("dataChanged")]
		public void DataChanged () => title.StringValue = $"{adapter.Title}: {adapter.SessionsCountText}";

		[Export ("activeSessionsChanged")]
		public void ActiveSessionsChanged ()
		{
			foreach (var view in sessions.Subviews)
				view.RemoveFromSuperview ();
			foreach (var session in adapter.ActiveSessions ?? Array.Empty<ActiveSession> ()) {
				var id = session.SessionId;
				var button = new NSButton { Title = session.Title ?? string.Empty };
				Native.OnAction (button, _ => adapter.SessionSelected (id));
				sessions.AddSubview (button);
			}
		}
	}

	static partial class NativeViewProviderStandIn
	{
		[Export ("createSSHGroupView:")]
		static NSView CreateSSHGroupView (NSObject adapter) => new SshGroupView ((ISSHGroupAdapter) adapter);
	}

	/// <summary>A session of a group view, as the adapter builds it: what it is initialised with it keeps.</summary>
	[NativeClass ("ActiveSession")]
	public static class ActiveSessionStandIn
	{
		[Export ("initWithSessionId:title:screenshot:")]
		static NSObject Init (ActiveSession self, NSString sessionId, NSString title, NSImage screenshot)
		{
			Runtime.SetProperty (self, "sessionId", sessionId);
			Runtime.SetProperty (self, "title", title);
			Runtime.SetProperty (self, "screenshot", screenshot);
			return self;
		}
	}

	/// <summary>A screenshot as the session views hand it on: the image it is initialised with, as a BMP when made for recording (no JPEG).</summary>
	[NativeClass ("ImagesData")]
	public static class ImagesDataStandIn
	{
		[Export ("initWithImage:convertForRecording:")]
		static NSObject Init (ImagesData self, NSImage image, bool convertForRecording)
		{
			Runtime.SetProperty (self, "image", image);
			Runtime.SetProperty (self, "convertForRecording", convertForRecording);
			return self;
		}

		[Export ("bmp")]
		static NSData Bmp (ImagesData self) => Runtime.TryGetProperty (self, "convertForRecording", out var convert) && (bool) convert && self.Image is { } image ? NSData.FromArray (Screenshots.Bmp (image)) : null;

		[Export ("jpg")] static NSData Jpg (ImagesData self) => null;
	}
}
