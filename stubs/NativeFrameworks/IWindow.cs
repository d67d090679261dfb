// Stands in for IWindow and IViewAnimator of the app's native widget framework: the app's window
// class (its identifier, tab control, locker and wait state; class-level full-screen and test
// mode) and the view animator, which applies each animation's end value at once and then calls
// its completion.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using Dratanor.ConnectionManager.Mac.Native;

namespace NativeFrameworks
{
	[NativeClass ("IWindow")]
	static class IWindowStandIn
	{
		internal sealed class State
		{
			public string WindowID;
			public ITabControl Control;
			public NSObject Locker;
			public bool Waiting;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();
		static int windowCount;

		/// <summary>The view shown full screen, by its tab identifier; null when none is.</summary>
		internal static string FullScreenTag;

		public static bool TestMode { get; private set; }

		internal static State StateOf (NSObject window) => Native.StateOf (states, window);

		/// <summary>The app's main window is "MainWindow"; every other window gets its own identifier when first asked.</summary>
		[Export ("windowID")]
		static string WindowID (IWindow self)
		{
			var state = StateOf (self);
			if (state.WindowID is null)
				state.WindowID = self is IAlert ? "Alert" + Interlocked.Increment (ref windowCount) : MainWindowTaken (self) ? "Window" + Interlocked.Increment (ref windowCount) : "MainWindow";
			return state.WindowID;
		}

		static IWindow mainWindow;

		static bool MainWindowTaken (IWindow window)
		{
			lock (states) {
				mainWindow ??= NSApplication.SharedApplication.DangerousWindows.OfType<IWindow> ().FirstOrDefault (candidate => candidate is not IAlert) ?? window;
				return mainWindow != window;
			}
		}

		[Export ("setWindowID:")]
		static void SetWindowID (IWindow self, string value) => StateOf (self).WindowID = value;

		[Export ("control")]
		static ITabControl Control (IWindow self) => StateOf (self).Control;

		[Export ("setControl:")]
		static void SetControl (IWindow self, ITabControl value) => StateOf (self).Control = value;

		/// <summary>While a locker is set, the window belongs to that object (an open pop-over); a click outside goes to its blockerTapped.</summary>
		[Export ("locker")]
		static NSObject Locker (IWindow self) => StateOf (self).Locker;

		[Export ("setLocker:")]
		static void SetLocker (IWindow self, NSObject value) => StateOf (self).Locker = value;

		/// <summary>Dismisses the pop-over that holds the window, the way a click outside it does.</summary>
		public static void TapOutside (IWindow window)
		{
			var locker = StateOf (window).Locker;
			if (locker is not null)
				Native.Send (locker, "blockerTapped");
		}

		[Export ("waiting")]
		static bool Waiting (IWindow self) => StateOf (self).Waiting;

		/// <summary>The wait state: the window shows a spinner and takes no input.</summary>
		[Export ("setWaiting:")]
		static void SetWaiting (IWindow self, bool value) => StateOf (self).Waiting = value;

		[Export ("viewTagInFullScreenMode")]
		static string ViewTagInFullScreenMode () => FullScreenTag;

		[Export ("isInFullScreenMode:")]
		static bool IsInFullScreenMode (NSView view) => FullScreenTag is not null && view?.Identifier == FullScreenTag;

		[Export ("toggleFullScreenForView:identifier:")]
		static void ToggleFullScreenForView (NSView view, string identifier)
		{
			FullScreenTag = FullScreenTag == identifier ? null : identifier;
			if (view is not null)
				view.Identifier = identifier;
		}

		[Export ("currentScreen")]
		static NSScreen CurrentScreen () => NSScreen.MainScreen;

		/// <summary>Test mode (-lspath): windows expose their controls for automation.</summary>
		[Export ("initializeAppium")]
		static void InitializeAppium () => TestMode = true;
	}

	[NativeClass ("IViewAnimator")]
	static class IViewAnimatorStandIn
	{
		sealed class Animation
		{
			public NSView View;
			public string What;
			public nfloat Value;
			public AnimatorCompletion Completion;
		}

		sealed class State
		{
			public double Duration;
			public double Reaction;
			public readonly List<Animation> Pending = new List<Animation> ();
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		[Export ("initWithDuration:reaction:")]
		static NSObject InitWithDuration (IViewAnimator self, double duration, double reaction)
		{
			var state = Native.StateOf (states, self);
			state.Duration = duration;
			state.Reaction = reaction;
			return self;
		}

		/// <summary>An animation that runs at once (no when).</summary>
		[Export ("animate:what:with:")]
		static void Animate (IViewAnimator self, NSView view, string what, nfloat value) => Apply (view, what, value);

		[Export ("animate:what:with:when:")]
		static void Animate (IViewAnimator self, NSView view, string what, nfloat value, int when) => Animate (self, view, what, value, when, null);

		/// <summary>when 0 applies now; other values join the group that commitAnimations runs, else the next turn of the run loop.</summary>
		[Export ("animate:what:with:when:completion:")]
		static void Animate (IViewAnimator self, NSView view, string what, nfloat value, int when, AnimatorCompletion completion)
		{
			if (when == 0) {
				Apply (view, what, value);
				completion?.Invoke ();
				return;
			}
			var pending = Native.StateOf (states, self).Pending;
			pending.Add (new Animation { View = view, What = what, Value = value, Completion = completion });
			if (pending.Count == 1)
				self.BeginInvokeOnMainThread (() => CommitAnimations (self));
		}

		/// <summary>Runs the group: every end value is applied, then the completions run in order.</summary>
		[Export ("commitAnimations")]
		static void CommitAnimations (IViewAnimator self)
		{
			var state = Native.StateOf (states, self);
			var group = state.Pending.ToArray ();
			state.Pending.Clear ();
			foreach (var animation in group)
				Apply (animation.View, animation.What, animation.Value);
			foreach (var animation in group)
				animation.Completion?.Invoke ();
		}

		/// <summary>
		/// What the animator changes, by key: "a" alpha (to the value); "x"/"y" move by the value;
		/// "lw" grows the width (left edge fixed), "rw" grows it leftwards (right edge fixed); "th"
		/// grows the height upwards, "bh" downwards (top edge fixed).
		/// </summary>
		internal static void Apply (NSView view, string what, nfloat value)
		{
			if (view is null)
				return;
			var frame = view.Frame;
			switch (what) {
			case "a":
				view.AlphaValue = value;
				return;
			case "x":
				frame.X += value;
				break;
			case "y":
				frame.Y += value;
				break;
			case "lw":
				frame.Width += value;
				break;
			case "rw":
				frame.X -= value;
				frame.Width += value;
				break;
			case "th":
				frame.Height += value;
				break;
			case "bh":
				frame.Y -= value;
				frame.Height += value;
				break;
			default:
				return;
			}
			view.Frame = new CGRect (frame.X, frame.Y, (nfloat) Math.Max (0, (double) frame.Width), (nfloat) Math.Max (0, (double) frame.Height));
		}
	}
}
