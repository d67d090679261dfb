// Stands in for ITabControl of the app's native widget framework: a tab bar whose tabs show the
// app's session and explorer views; selecting, closing or right-clicking a tab tells the delegate
// (itemDidSelected:clickType:event:windowID:).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using Dratanor.ConnectionManager.Mac.Native;

namespace NativeFrameworks
{
	/// <summary>One tab of a tab control: a button that the console can click.</summary>
	public class TabItemView : NSButton, IConsoleControl
	{
		internal TabItemView (ITabControl control, string identifier)
		{
			Control = control;
			Identifier = identifier;
			ButtonType = NSButtonType.PushOnPushOff;
			Native.OnAction (this, _ => Click ());
		}

		public ITabControl Control { get; }

		/// <summary>The view the tab shows when selected.</summary>
		public NSView Content { get; internal set; }

		public string ImageName { get; internal set; }

		public string ColorName { get; internal set; }

		/// <summary>0 explorer tab, 1 group member, 2 session, 3 SSH session (the app's tab modes).</summary>
		public int DraggingType { get; internal set; }

		public bool Loading { get; internal set; }

		public bool CanShowFullScreen { get; internal set; }

		/// <summary>The window the tab control's mode moved the tab to (null: the main window) and the window it was inserted for (groups).</summary>
		public string WindowKey { get; internal set; }

		public string GroupWindow { get; internal set; }

		/// <summary>A dialog window shown over this tab.</summary>
		public IWindow Dialog { get; internal set; }

		public void Click () => ITabControlStandIn.Report (Control, this, 0, null);

		/// <summary>The close icon of a removable tab.</summary>
		public void ClickClose ()
		{
			if (ITabControlStandIn.StateOf (Control).Removable)
				ITabControlStandIn.Report (Control, this, 2, null);
		}

		/// <summary>The full-screen icon of a tab that can show full screen.</summary>
		public void ClickFullScreen ()
		{
			if (CanShowFullScreen)
				ITabControlStandIn.Report (Control, this, 3, null);
		}

		/// <summary>A right click: the delegate gets the event, whose window answers "control" with this tab control.</summary>
		public void RightClick ()
		{
			var window = Window;
			if (window is IWindow appWindow)
				IWindowStandIn.StateOf (appWindow).Control = Control;
			ITabControlStandIn.Report (Control, this, 0, new NSEvent (NSEventType.RightMouseDown, Frame.Location, window));
		}

		public override string Description => $"{GetType ().Name} \"{Title}\" ({Identifier})";

		string IConsoleControl.ConsoleKind => "tab";

		string IConsoleControl.ConsoleTitle => Title;

		string IConsoleControl.ConsoleValue => (State == NSCellStateValue.On ? "selected" : string.Empty) + (Loading ? " loading" : string.Empty);

		bool IConsoleControl.ConsoleEnabled => Enabled;

		void IConsoleControl.ConsoleClick () => Click ();

		/// <summary>Tabs take words: "close", "fullscreen", "menu" (right click).</summary>
		void IConsoleControl.ConsoleType (string text)
		{
			switch (text?.Trim ()) {
			case "close": ClickClose (); break;
			case "fullscreen": ClickFullScreen (); break;
			case "menu": RightClick (); break;
			default: throw new HeadlessConsole.ConsoleException ("A tab takes: close, fullscreen, menu.");
			}
		}

		IEnumerable<NSObject> IConsoleControl.ConsoleChildren => Array.Empty<NSObject> ();
	}

	[NativeClass ("ITabControl")]
	public static class ITabControlStandIn
	{
		public sealed class State
		{
			public NSObject Delegate;
			public int Mode;
			public bool Removable = true;
			public string Selected;
			public readonly List<TabItemView> Tabs = new List<TabItemView> ();
			public NSView Bar;
			/// <summary>The windows the mode moved tabs to, by key, with their tab bars and selected tabs.</summary>
			public readonly Dictionary<string, IWindow> Windows = new Dictionary<string, IWindow> ();
			public readonly Dictionary<string, NSView> Bars = new Dictionary<string, NSView> ();
			public readonly Dictionary<string, string> SelectedIn = new Dictionary<string, string> ();
		}

		const int BarHeight = 28;

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		public static State StateOf (NSObject control) => Native.StateOf (states, control);

		public static IReadOnlyList<TabItemView> Tabs (ITabControl control) => StateOf (control).Tabs;

		internal static void Report (ITabControl control, TabItemView tab, int clickType, NSEvent theEvent)
		{
			var windowID = (tab.Window as IWindow)?.WindowID ?? (control.Window as IWindow)?.WindowID;
			Native.Send (StateOf (control).Delegate, "itemDidSelected:clickType:event:windowID:", new NSString (tab.Identifier), clickType, theEvent, windowID is null ? null : new NSString (windowID));
		}

		[Export ("delegate")] static NSObject Delegate (ITabControl self) => StateOf (self).Delegate;
		[Export ("setDelegate:")] static void SetDelegate (ITabControl self, NSObject value) => StateOf (self).Delegate = value;
		[Export ("mode")] static int Mode (ITabControl self) => StateOf (self).Mode;
		/// <summary>0: one window; 1: each session tab in a window of its own; 2: a window per kind of session; 3: a window per group.</summary>
		[Export ("setMode:")]
		static void SetMode (ITabControl self, int value)
		{
			StateOf (self).Mode = value;
			Arrange (self);
		}

		/// <summary>The window key of a tab in a mode (null: the main window); the explorer tab stays in the main window.</summary>
		static string KeyFor (State state, TabItemView tab, int mode) => tab.DraggingType == 0 && tab.GroupWindow is null ? null : mode switch {
			1 => tab.Identifier,
			2 => "kind" + tab.DraggingType,
			3 => tab.GroupWindow is null ? null : tab.GroupWindow == string.Empty ? tab.Identifier : state.Windows.FirstOrDefault (entry => entry.Value.WindowID == tab.GroupWindow).Key ?? tab.GroupWindow,
			_ => null,
		};

		/// <summary>Moves the tabs to the windows of the mode (making and closing windows) and tells the delegate where each went; the window holding the control has the control's delegate as its own.</summary>
		static void Arrange (ITabControl self, TabItemView inserted = null)
		{
			var state = StateOf (self);
			if (self.Window is IWindow holder)
				holder.WeakDelegate = state.Delegate;
			var moved = new List<TabItemView> ();
			foreach (var tab in state.Tabs) {
				// A new mode places every tab; an inserted item is placed alone, an item of a group in the group's window whatever the mode.
				var key = inserted is null ? KeyFor (state, tab, state.Mode) : tab != inserted ? tab.WindowKey : KeyFor (state, tab, tab.GroupWindow is null ? state.Mode : 3);
				if (key == tab.WindowKey)
					continue;
				tab.WindowKey = key;
				if (key is not null && !state.Windows.ContainsKey (key)) {
					var window = new IWindow ();
					window.SetFrame (new CGRect (80, 80, 960, 700), false);
					window.Title = tab.Title;
					window.WeakDelegate = new TabWindowDelegate { Control = self };
					state.Windows [key] = window;
					state.Bars [key] = new NSView ();
					window.ContentView.AddSubview (state.Bars [key]);
					window.MakeKeyAndOrderFront (null);
				}
				tab.Content?.RemoveFromSuperview ();
				(key is null ? Bar (self) : state.Bars [key]).AddSubview (tab);
				moved.Add (tab);
			}
			foreach (var entry in state.Windows.Where (entry => state.Tabs.All (tab => tab.WindowKey != entry.Key)).ToList ()) {
				state.Windows.Remove (entry.Key);
				state.Bars.Remove (entry.Key);
				entry.Value.Close ();
			}
			Layout (self);
			foreach (var tab in moved) {
				var window = tab.WindowKey is null ? null : state.Windows [tab.WindowKey];
				Native.Send (state.Delegate, "itemDidMoved:toWindow:", new NSString (tab.Identifier), window is null ? null : new NSString (window.WindowID));
				Report (self, tab, 0, null);
			}
		}
		[Export ("removable")] static bool Removable (ITabControl self) => StateOf (self).Removable;
		[Export ("setRemovable:")] static void SetRemovable (ITabControl self, bool value) => StateOf (self).Removable = value;
		[Export ("selectedItem")] static string SelectedItem (ITabControl self) => StateOf (self).Selected;

		[Export ("setSelectedItem:")]
		static void SetSelectedItem (ITabControl self, string identifier)
		{
			var state = StateOf (self);
			state.Selected = identifier;
			var tab = state.Tabs.FirstOrDefault (item => item.Identifier == identifier);
			if (tab is not null)
				state.SelectedIn [tab.WindowKey ?? string.Empty] = identifier;
			Layout (self);
		}

		static NSView Bar (ITabControl self)
		{
			var state = StateOf (self);
			if (state.Bar is null) {
				state.Bar = new NSView { AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.MinYMargin };
				self.AddSubview (state.Bar);
			}
			return state.Bar;
		}

		/// <summary>Adds a tab, or renames an existing one (and gives it a new view, type and window when a view is passed).</summary>
		[Export ("insertItemWithTitle:identifier:maxTitle:image:color:view:draggingType:windowID:")]
		static void InsertItem (ITabControl self, string title, string identifier, string maxTitle, string image, string colorName, NSView view, int draggingType, string windowID)
		{
			var state = StateOf (self);
			var tab = state.Tabs.FirstOrDefault (item => item.Identifier == identifier);
			if (tab is null) {
				tab = new TabItemView (self, identifier) { DraggingType = draggingType, ImageName = image, GroupWindow = windowID };
				state.Tabs.Add (tab);
				Bar (self).AddSubview (tab);
			}
			tab.Title = title ?? string.Empty;
			if (colorName is not null)
				tab.ColorName = colorName;
			if (image is not null)
				tab.Image = Native.Image (image);
			if (view is not null) {
				tab.Content?.RemoveFromSuperview ();
				tab.Content = view;
				// With a new view the item takes its new type and window; one in a window of the mode is placed anew, which the delegate hears.
				(tab.DraggingType, tab.GroupWindow) = (draggingType, windowID);
				if (tab.WindowKey is not null)
					tab.WindowKey = string.Empty;
			}
			Arrange (self, tab);
		}

		[Export ("removeItem:")]
		static void RemoveItem (ITabControl self, string identifier)
		{
			var state = StateOf (self);
			var tab = state.Tabs.FirstOrDefault (item => item.Identifier == identifier);
			if (tab is null)
				return;
			state.Tabs.Remove (tab);
			tab.RemoveFromSuperview ();
			tab.Content?.RemoveFromSuperview ();
			if (tab.WindowKey is not null && state.Tabs.All (item => item.WindowKey != tab.WindowKey)) {
				state.Windows [tab.WindowKey].Close ();
				state.Windows.Remove (tab.WindowKey);
				state.Bars.Remove (tab.WindowKey);
			}
			if (state.Selected == identifier) {
				state.Selected = null;
				var next = state.Tabs.LastOrDefault ();
				Layout (self);
				if (next is not null)
					Report (self, next, 0, null);
				return;
			}
			Layout (self);
		}

		[Export ("setLoadingTab:identifier:")]
		static void SetLoadingTab (ITabControl self, bool loading, string identifier)
		{
			var tab = StateOf (self).Tabs.FirstOrDefault (item => item.Identifier == identifier);
			if (tab is not null)
				tab.Loading = loading;
		}

		[Export ("setCanShowFullScreen:identifier:")]
		static void SetCanShowFullScreen (ITabControl self, bool canShowFullScreen, string identifier)
		{
			var tab = StateOf (self).Tabs.FirstOrDefault (item => item.Identifier == identifier);
			if (tab is not null)
				tab.CanShowFullScreen = canShowFullScreen;
		}

		/// <summary>A dialog that belongs to a tab: it is shown over that tab.</summary>
		[Export ("prepareWindow:forTab:")]
		static void PrepareWindow (ITabControl self, IWindow window, string identifier)
		{
			var tab = StateOf (self).Tabs.FirstOrDefault (item => item.Identifier == identifier);
			if (tab is not null)
				tab.Dialog = window;
		}

		[Export ("windowForItem:")]
		static IWindow WindowForItem (ITabControl self, string identifier)
		{
			var tab = StateOf (self).Tabs.FirstOrDefault (item => item.Identifier == identifier);
			return (tab?.Content?.Window ?? self.Window) as IWindow;
		}

		/// <summary>In the main window and in each window of the mode: the bar along the top, its tabs side by side; the window's selected tab's view fills the rest.</summary>
		static void Layout (ITabControl self)
		{
			var state = StateOf (self);
			Place (self, null, self, Bar (self), self.Bounds);
			foreach (var entry in state.Windows)
				Place (self, entry.Key, entry.Value.ContentView, state.Bars [entry.Key], entry.Value.ContentView.Bounds);
		}

		static void Place (ITabControl self, string key, NSView host, NSView bar, CGRect bounds)
		{
			var state = StateOf (self);
			var tabs = state.Tabs.Where (tab => tab.WindowKey == key).ToList ();
			var selectedId = key is null ? state.Selected : state.SelectedIn.TryGetValue (key, out var chosen) && tabs.Any (tab => tab.Identifier == chosen) ? chosen : tabs.FirstOrDefault ()?.Identifier;
			bar.Frame = new CGRect (0, Math.Max (0, (double) bounds.Height - BarHeight), bounds.Width, BarHeight);
			var width = tabs.Count == 0 ? 0 : Math.Min (200.0, (double) bounds.Width / tabs.Count);
			for (int i = 0; i < tabs.Count; i++) {
				var tab = tabs [i];
				tab.Frame = new CGRect (width * i, 0, width, BarHeight);
				var selected = tab.Identifier == selectedId;
				tab.State = selected ? NSCellStateValue.On : NSCellStateValue.Off;
				if (tab.Content is null)
					continue;
				if (selected) {
					if (tab.Content.Superview != host) {
						host.AddSubview (tab.Content);
						tab.Content.Frame = new CGRect (0, 0, bounds.Width, Math.Max (0, (double) bounds.Height - BarHeight));
						Native.Send (tab.Content, "becomeFirstResponder");
					}
					tab.Content.Hidden = false;
				} else {
					tab.Content.RemoveFromSuperview ();
				}
			}
		}
	}

	/// <summary>The delegate of a window the control made: asked to close, the control first tells its delegate the tab shown there (the window the user acts in), then asks it.</summary>
	sealed class TabWindowDelegate : NSObject
	{
		public ITabControl Control;

		[Export ("windowShouldClose:")]
		public bool WindowShouldClose (NSWindow window)
		{
			var shown = ITabControlStandIn.Tabs (Control).FirstOrDefault (tab => tab.Window == window && tab.State == NSCellStateValue.On);
			if (shown is not null)
				ITabControlStandIn.Report (Control, shown, 0, null);
			return Native.Ask (ITabControlStandIn.StateOf (Control).Delegate, "windowShouldClose:", true, window);
		}
	}
}
