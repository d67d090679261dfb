// Stands in for IPanel, IPathControl, IColumnView, IAlertButton, IEventButton, IScrollView and
// IScroller of the app's native widget framework: the explorer's command strip (sendAction:), its
// folder path (componentDidSelected:), its column chooser (selectedIndexesWasChanged:), image
// buttons with target and action, and styled scroll views.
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
	[NativeClass ("IPanel")]
	public static class IPanelStandIn
	{
		public sealed class State
		{
			public NSObject Delegate;
			public NSArray Items;
			public NSButton RefreshButton;
			public NSPopUpButton Button;
			public NSTextField Info;
			public readonly List<NSButton> Commands = new List<NSButton> ();
			public int SelectionState, Template, Visible = -1;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		public static State StateOf (NSObject panel) => Native.StateOf (states, panel);

		/// <summary>The strip: the item count or selection text, then one button per command; the pop-up offers the same commands.</summary>
		[Export ("initWithFrame:items:delegate:button:")]
		static NSObject InitWithFrame (IPanel self, CGRect frame, NSArray items, NSObject @delegate, NSButton button)
		{
			var state = StateOf (self);
			self.Frame = frame;
			state.Delegate = @delegate;
			state.RefreshButton = button;
			state.Info = NSTextField.CreateLabel (string.Empty);
			state.Info.Frame = new CGRect (0, 8, 120, 17);
			self.AddSubview (state.Info);
			state.Button = new NSPopUpButton (new CGRect (0, 0, 160, 20), false);
			Native.OnAction (state.Button, control => SendAction (self, (int) ((NSPopUpButton) control).IndexOfSelectedItem));
			SetItems (self, items);
			return self;
		}

		static void SendAction (IPanel self, int index)
		{
			var state = StateOf (self);
			if (index >= 0 && index < state.Commands.Count)
				Native.Send (state.Delegate, "sendAction:", index);
		}

		[Export ("items")] static NSArray Items (IPanel self) => StateOf (self).Items;

		[Export ("setItems:")]
		static void SetItems (IPanel self, NSArray items)
		{
			var state = StateOf (self);
			state.Items = items;
			foreach (var command in state.Commands)
				command.RemoveFromSuperview ();
			state.Commands.Clear ();
			state.Button.RemoveAllItems ();
			var titles = items?.Select (item => item.ToString ()).ToArray () ?? Array.Empty<string> ();
			// The last item is the hint shown when nothing is selected, not a command.
			for (int i = 0; i < titles.Length - 1; i++) {
				var index = i;
				var command = new NSButton (new CGRect (130 + 90 * i, 4, 86, 24)) { Title = titles [i] };
				Native.OnAction (command, _ => SendAction (self, index));
				state.Commands.Add (command);
				self.AddSubview (command);
				state.Button.AddItem (titles [i]);
			}
			Show (self);
		}

		[Export ("button")] static NSPopUpButton Button (IPanel self) => StateOf (self).Button;

		/// <summary>state 0: nothing selected (the hint and the count); commands -1 hides the strip's commands, else bit i shows command i.</summary>
		[Export ("setSelected:info:template:commands:")]
		static void SetSelected (IPanel self, int selectionState, NSString info, int template, int commands)
		{
			var state = StateOf (self);
			state.SelectionState = selectionState;
			state.Template = template;
			state.Visible = commands;
			state.Info.StringValue = info?.ToString () ?? string.Empty;
			Show (self);
		}

		static void Show (IPanel self)
		{
			var state = StateOf (self);
			for (int i = 0; i < state.Commands.Count; i++) {
				var visible = state.SelectionState != 0 && state.Visible != -1 && (state.Visible & (1 << i)) != 0;
				state.Commands [i].Hidden = !visible;
				var item = state.Button.ItemAtIndex (i);
				if (item is not null)
					item.Hidden = !visible;
			}
		}
	}

	[NativeClass ("IPathControl")]
	public static class IPathControlStandIn
	{
		public sealed class State
		{
			public NSArray Components;
			public NSObject Delegate;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		public static State StateOf (NSObject control) => Native.StateOf (states, control);

		[Export ("components")] static NSArray Components (IPathControl self) => StateOf (self).Components;

		/// <summary>One button per path component (a folder name); clicking one tells the delegate its index.</summary>
		[Export ("setComponents:")]
		static void SetComponents (IPathControl self, NSArray components)
		{
			StateOf (self).Components = components;
			foreach (var view in self.Subviews)
				view.RemoveFromSuperview ();
			var titles = components?.Select (component => component.ToString ()).ToArray () ?? Array.Empty<string> ();
			nfloat x = 0;
			for (int i = 0; i < titles.Length; i++) {
				var index = i;
				var button = new NSButton (new CGRect (x, 0, 8 * titles [i].Length + 16, 19)) { Title = titles [i], Bordered = false };
				x += button.Frame.Width;
				Native.OnAction (button, _ => Native.Send (StateOf (self).Delegate, "componentDidSelected:", (nint) index));
				self.AddSubview (button);
			}
			self.StringValue = string.Join (" › ", titles);
		}

		[Export ("delegate")] static NSObject Delegate (IPathControl self) => StateOf (self).Delegate;
		[Export ("setDelegate:")] static void SetDelegate (IPathControl self, NSObject value) => StateOf (self).Delegate = value;
	}

	[NativeClass ("IColumnView")]
	public static class IColumnViewStandIn
	{
		public sealed class State
		{
			public NSObject Delegate;
			public readonly List<NSButton> Checkboxes = new List<NSButton> ();
			public NSButton Restore;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		public static State StateOf (NSObject view) => Native.StateOf (states, view);

		/// <summary>A check box per column (the first, the name, cannot be turned off) and a Restore button; each change tells the delegate the new set.</summary>
		[Export ("columnViewWithItems:delegate:")]
		static IColumnView ColumnViewWith (NSArray items, NSObject @delegate)
		{
			var view = new IColumnView { Frame = new CGRect (0, 0, 220, 180), BoxType = NSBoxType.Custom };
			var state = StateOf (view);
			state.Delegate = @delegate;
			var titles = items?.Select (item => item.ToString ()).ToArray () ?? Array.Empty<string> ();
			for (int i = 0; i < titles.Length; i++) {
				var checkbox = NSButton.CreateCheckbox (titles [i], null, null);
				checkbox.Frame = new CGRect (10, 150 - 20 * i, 200, 18);
				checkbox.Enabled = i > 0;
				Native.OnAction (checkbox, _ => Native.Send (StateOf (view).Delegate, "selectedIndexesWasChanged:", SelectedIndexes (view)));
				state.Checkboxes.Add (checkbox);
				view.ContentView.AddSubview (checkbox);
			}
			state.Restore = new NSButton (new CGRect (10, 4, 200, 22)) { Title = "Restore Defaults", Hidden = true };
			Native.OnAction (state.Restore, _ => Native.Send (StateOf (view).Delegate, "selectedIndexesWasChanged:", (NSObject) null));
			view.ContentView.AddSubview (state.Restore);
			return view;
		}

		[Export ("restoreButton")] static bool RestoreButton (IColumnView self) => !StateOf (self).Restore.Hidden;
		[Export ("setRestoreButton:")] static void SetRestoreButton (IColumnView self, bool value) => StateOf (self).Restore.Hidden = !value;

		[Export ("selectedIndexes")]
		static NSIndexSet SelectedIndexes (IColumnView self)
		{
			var set = new NSMutableIndexSet ();
			var boxes = StateOf (self).Checkboxes;
			for (int i = 0; i < boxes.Count; i++) {
				if (boxes [i].State == NSCellStateValue.On)
					set.Add ((nuint) i);
			}
			return set;
		}

		[Export ("setSelectedIndexes:")]
		static void SetSelectedIndexes (IColumnView self, NSIndexSet value)
		{
			var boxes = StateOf (self).Checkboxes;
			for (int i = 0; i < boxes.Count; i++)
				boxes [i].State = value is not null && value.Contains (i) ? NSCellStateValue.On : NSCellStateValue.Off;
		}
	}

	[NativeClass ("IAlertButton")]
	static class IAlertButtonStandIn
	{
		static readonly ConditionalWeakTable<NSObject, object> times = new ConditionalWeakTable<NSObject, object> ();

		/// <summary>A borderless button: type 3 shows the image of that name, other types the title.</summary>
		[Export ("buttonWithFrame:target:action:keyEquivalent:title:type:superview:")]
		static NSButton ButtonWithFrame (CGRect frame, NSObject target, Selector action, NSString keyEquivalent, NSString title, int type, NSView superview)
		{
			return Make (new IAlertButton (), frame, target, action, keyEquivalent, title, type, superview);
		}

		internal static NSButton Make (NSButton button, CGRect frame, NSObject target, Selector action, NSString keyEquivalent, NSString title, int type, NSView superview)
		{
			button.Frame = frame;
			button.Target = target;
			button.Action = action;
			button.KeyEquivalent = keyEquivalent?.ToString () ?? string.Empty;
			button.Title = title?.ToString () ?? string.Empty;
			if (type == 3) {
				button.Image = Native.Image (button.Title);
				button.Bordered = false;
			}
			superview?.AddSubview (button);
			return button;
		}

		[Export ("time")] static int Time (IAlertButton self) => times.TryGetValue (self, out var time) ? (int) time : 0;
		[Export ("setTime:")] static void SetTime (IAlertButton self, int value) => times.AddOrUpdate (self, value);
	}

	[NativeClass ("IEventButton")]
	static class IEventButtonStandIn
	{
		/// <summary>An image button; its action is sent with the button, so a click event parameter gets none (the app pops a menu at it).</summary>
		[Export ("buttonWithFrame:target:action:keyEquivalent:title:type:superview:")]
		static NSButton ButtonWithFrame (CGRect frame, NSObject target, Selector action, NSString keyEquivalent, NSString title, int type, NSView superview)
		{
			return IAlertButtonStandIn.Make (new IEventButton (), frame, target, action, keyEquivalent, title, type, superview);
		}
	}

	[NativeClass ("IScrollView")]
	static class IScrollViewStandIn
	{
		[Export ("scrollViewWithFrame:color:")]
		static IScrollView ScrollViewWith (CGRect frame, NSString colorName)
		{
			var view = new IScrollView { Frame = frame, BackgroundColor = IUtilsStandIn.ColorNamed (colorName?.ToString ()) };
			view.DrawsBackground = view.BackgroundColor is not null;
			return view;
		}
	}

	[NativeClass ("IScroller")]
	static class IScrollerStandIn
	{
		/// <summary>A scroller in the given colour; always keeps it shown (no auto-hiding).</summary>
		[Export ("scrollerWithColor:horizontal:always:")]
		static IScroller ScrollerWith (NSString colorName, bool horizontal, bool always)
		{
			return new IScroller { Frame = horizontal ? new CGRect (0, 0, 100, 11) : new CGRect (0, 0, 11, 100), Hidden = false };
		}
	}
}
