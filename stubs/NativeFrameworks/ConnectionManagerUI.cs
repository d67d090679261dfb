// Stands in for EmptyPanel and NativeViewProvider (+createPropertiesPanelView:) of the native
// "ConnectionManagerUI" framework: the panel a list shows while it is empty, loading or locked,
// with its optional button, and the properties panel of the selected entry, which drives its
// adapter through the adapter's C# interface (and PropertiesInaccessibleInfo's button action).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;

namespace NativeFrameworks
{
	[NativeClass ("EmptyPanel")]
	public static class EmptyPanelStandIn
	{
		public sealed class State
		{
			public long Type;
			public bool HasButton;
			public bool IsLoading;
			public string RepositoryName;
			public Action ButtonAction;
			public NSTextField Label;
			public NSButton Button;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		public static State StateOf (NSObject panel) => Native.StateOf (states, panel);

		[Export ("initWithType:frame:")]
		static NSObject InitWithType (EmptyPanel self, long type, CGRect frame)
		{
			var state = StateOf (self);
			state.Type = type;
			self.Frame = frame;
			state.Label = NSTextField.CreateLabel (string.Empty);
			state.Label.Frame = new CGRect (0, frame.Height / 2, frame.Width, 24);
			state.Label.Alignment = NSTextAlignment.Center;
			self.AddSubview (state.Label);
			state.Button = new NSButton (new CGRect (frame.Width / 2 - 80, frame.Height / 2 - 40, 160, 28)) { Title = "Connect" };
			Native.OnAction (state.Button, _ => StateOf (self).ButtonAction?.Invoke ());
			self.AddSubview (state.Button);
			Update (self);
			return self;
		}

		/// <summary>The panel's text for its type and state; the button shows only when asked for and not loading.</summary>
		static void Update (EmptyPanel self)
		{
			var state = StateOf (self);
			if (state.Label is null)
				return;
			string text;
			if (state.IsLoading)
				text = "Loading" + (string.IsNullOrEmpty (state.RepositoryName) ? "…" : $" {state.RepositoryName}…");
			else if (state.HasButton)
				text = string.IsNullOrEmpty (state.RepositoryName) ? "Locked" : $"{state.RepositoryName} is locked";
			else
				text = state.Type switch {
					(long) EmptyPanelType.ActiveSessions => "No active sessions",
					(long) EmptyPanelType.Recent => "No recent connections",
					(long) EmptyPanelType.Shared => "No shared connections",
					(long) EmptyPanelType.Favorite => "No favorites",
					_ => "No connections",
				};
			state.Label.StringValue = text;
			state.Button.Hidden = !state.HasButton || state.IsLoading;
		}

		[Export ("updateStateWithIsLoading:hasButton:repositoryName:")]
		static void UpdateState (EmptyPanel self, bool isLoading, bool hasButton, string repositoryName)
		{
			var state = StateOf (self);
			state.IsLoading = isLoading;
			state.HasButton = hasButton;
			state.RepositoryName = repositoryName;
			Update (self);
		}

		[Export ("setButtonAction:")]
		static void SetButtonAction (EmptyPanel self, Action value) => StateOf (self).ButtonAction = value;

		[Export ("HasButton")] static bool HasButton (EmptyPanel self) => StateOf (self).HasButton;
		[Export ("setHasButton:")] static void SetHasButton (EmptyPanel self, bool value) { StateOf (self).HasButton = value; Update (self); }
		[Export ("IsLoading")] static bool IsLoading (EmptyPanel self) => StateOf (self).IsLoading;
		[Export ("setIsLoading:")] static void SetIsLoading (EmptyPanel self, bool value) { StateOf (self).IsLoading = value; Update (self); }
		[Export ("RepositoryName")] static string RepositoryName (EmptyPanel self) => StateOf (self).RepositoryName;
		[Export ("setRepositoryName:")] static void SetRepositoryName (EmptyPanel self, string value) { StateOf (self).RepositoryName = value; Update (self); }
		[Export ("EmptyType")] static long EmptyType (EmptyPanel self) => StateOf (self).Type;
		[Export ("setEmptyType:")] static void SetEmptyType (EmptyPanel self, long value) { StateOf (self).Type = value; Update (self); }
	}

	/// <summary>
	/// The properties panel: the selected entry's title and the Edit, Refresh, Check in and Close buttons;
	/// for an entry that can't be opened, the button of its action (check out, request access ...); a button
	/// per launcher of the entry.
	/// </summary>
	public class PropertiesPanelView : NSView
	{
		readonly NSTextField title;
		readonly NSButton edit, refresh, checkIn, close, action;
		readonly List<NSButton> launchers = new List<NSButton> ();

		internal PropertiesPanelView (IPropertiesPanelAdapter adapter) : base (new CGRect (0, 0, 250, 600))
		{
			Adapter = adapter;
			title = NSTextField.CreateLabel (string.Empty);
			title.Frame = new CGRect (10, 560, 230, 24);
			AddSubview (title);
			edit = Button ("Edit", 10, () => Adapter.Edit ());
			refresh = Button ("Refresh", 70, () => Adapter.Refresh ());
			checkIn = Button ("Check In", 130, () => Adapter.CheckIn ());
			close = Button ("Close", 190, () => Adapter.Close ());
			action = Button (string.Empty, 10, () => PropertiesInaccessibleInfoStandIn.ActionOf (Adapter.PropertiesInaccessibleInfo)?.Invoke ());
			action.Frame = new CGRect (10, 440, 230, 24);
			adapter.OnDataChanged = Update;
			Update ();
		}

		public IPropertiesPanelAdapter Adapter { get; }

		NSButton Button (string text, int x, Action action)
		{
			var button = new NSButton (new CGRect (x, 520, 56, 24)) { Title = text };
			Native.OnAction (button, _ => action ());
			AddSubview (button);
			return button;
		}

		/// <summary>Reads the adapter again (it calls this through OnDataChanged).</summary>
		public void Update ()
		{
			var item = Adapter.SelectedItem;
			var inaccessible = Adapter.PropertiesInaccessibleInfo;
			title.StringValue = inaccessible is not null ? inaccessible.Title ?? string.Empty : item?.Name ?? string.Empty;
			edit.Enabled = Adapter.CanEdit;
			checkIn.Hidden = item is null;
			action.Title = inaccessible?.ButtonTitle ?? string.Empty;
			action.Hidden = PropertiesInaccessibleInfoStandIn.ActionOf (inaccessible) is null;
			launchers.ForEach (button => button.RemoveFromSuperview ());
			launchers.Clear ();
			foreach (var launcher in item?.Launchers ?? Array.Empty<SecretLauncher> ()) {
				var button = Button (launcher.Name, 10, () => Adapter.OnLauncherSelected (launcher));
				button.Frame = new CGRect (10, 400 - 30 * launchers.Count, 230, 24);
				launchers.Add (button);
			}
		}
	}

	/// <summary>The panel's card of an entry that can't be opened keeps its button's action (a block, read when set).</summary>
	[NativeClass ("PropertiesInaccessibleInfo")]
	public static class PropertiesInaccessibleInfoStandIn
	{
		static readonly ConditionalWeakTable<NSObject, Action> actions = new ConditionalWeakTable<NSObject, Action> ();

		[Export ("setButtonAction:")]
		static void SetButtonAction (PropertiesInaccessibleInfo self, Action value) => actions.AddOrUpdate (self, value);

		public static Action ActionOf (NSObject info) => info is not null && actions.TryGetValue (info, out var action) ? action : null;
	}

	[NativeClass ("NativeViewProvider")]
	static partial class NativeViewProviderStandIn
	{
		[Export ("createPropertiesPanelView:")]
		static NSView CreatePropertiesPanelView (NSObject adapter)
		{
			return adapter is IPropertiesPanelAdapter panelAdapter ? new PropertiesPanelView (panelAdapter) : new NSView ();
		}
	}
}
