// Stands in for IAlert of the app's native widget framework: the dialog window the app's dialog
// controllers build field by field (text fields, pop-ups, check boxes, colour wells, credentials,
// links, tabs, steps, tables, date pickers), whose values the app reads and writes by index, and
// which tells its delegate about buttons (buttonWasClicked:) and edits (stateWasChanged:type:,
// controlTextDidClear:). Show runs it modally when the host offers a modal loop.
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
	/// <summary>One indexed value of an alert: the control that shows it, how it is read and written, and its tab.</summary>
	public sealed class AlertSlot
	{
		public int Index;
		public string Kind;
		public NSView View;
		public int Tab;
		public Func<NSObject> Get;
		public Action<NSObject> Set;
	}

	[NativeClass ("IAlert")]
	public static class IAlertStandIn
	{
		public sealed class State
		{
			public NSObject Delegate;
			public NSTextField Title, Message, Error;
			public NSBox ErrorBox;
			public NSButton Confirm, Cancel, Alternate;
			public readonly List<AlertSlot> Slots = new List<AlertSlot> ();
			public readonly List<string> Tabs = new List<string> ();
			public AlertSlot TabSlot;
			public int SelectedTab;
			/// <summary>The tab that fields added now belong to: the last one added, or the one selected since.</summary>
			public int AddingTab;
			public int X, Y;
			public NSArray TableContent;
			public AlertSlot Table;
			public NSView TableView;
			/// <summary>Table type 3 (pop-ups per row): the index of its first row.</summary>
			public int TableRowBase = -1;
			/// <summary>The last type 3 pop-up, and what turns it into presets when colour wells follow it.</summary>
			public (AlertSlot Slot, Action CountFromOne) TypeThreePopUp;
			/// <summary>The steps of a wizard: each a page of controls, and its message and button captions.</summary>
			public readonly List<(NSView Page, string Message, string Back, string Confirm)> Steps = new List<(NSView, string, string, string)> ();
			public NSModalResponse Response = NSModalResponse.Cancel;
			public bool Modal;
			public nfloat Cursor;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		public static State StateOf (NSObject alert) => Native.StateOf (states, alert);

		public static IReadOnlyList<AlertSlot> Slots (IAlert alert) => StateOf (alert).Slots;

		// ---- the window -------------------------------------------------------------------------

		[Export ("initWithTitle:message:confirm:cancel:size:countOfInputs:delegate:")]
		static NSObject Init (IAlert self, NSString title, NSString message, NSString confirm, NSString cancel, double size, int countOfInputs, NSObject @delegate)
		{
			return Init (self, title, message, null, confirm, cancel, size, countOfInputs, 0, @delegate);
		}

		/// <summary>
		/// size is the height in rows of 60 points (values above 100 are points); the content view
		/// holds, in this order: title, message, cancel button (when there is one), confirm button,
		/// then the fields; the error box joins them when the first error is shown.
		/// </summary>
		[Export ("initWithTitle:message:image:confirm:cancel:size:countOfInputs:errorType:delegate:")]
		static NSObject Init (IAlert self, NSString title, NSString message, NSString image, NSString confirm, NSString cancel, double size, int countOfInputs, int errorType, NSObject @delegate)
		{
			var state = StateOf (self);
			state.Delegate = @delegate;
			var height = size > 100 ? size : 160 + Math.Max (0, size) * 60;
			self.SetFrame (new CGRect (0, 0, 640, height), false);
			self.Title = title?.ToString () ?? string.Empty;
			var content = self.ContentView;
			state.Title = Label (title?.ToString (), new CGRect (30, height - 50, 580, 24));
			content.AddSubview (state.Title);
			state.Message = Label (message?.ToString (), new CGRect (30, height - 90, 580, 36));
			content.AddSubview (state.Message);
			state.ErrorBox = new NSBox (new CGRect (30, 56, 580, 24)) { BoxType = NSBoxType.Custom, Hidden = true };
			state.Error = Label (string.Empty, new CGRect (0, 0, 580, 24));
			state.ErrorBox.ContentView.AddSubview (state.Error);
			state.Cancel = Button (self, cancel?.ToString (), 0, new CGRect (420, 16, 90, 28));
			if (cancel is null)
				state.Cancel.RemoveFromSuperview ();
			state.Confirm = Button (self, confirm?.ToString (), 1, new CGRect (520, 16, 90, 28));
			state.Confirm.KeyEquivalent = "\r";
			state.Cursor = (nfloat) (height - 100);
			return self;
		}

		static NSTextField Label (string text, CGRect frame)
		{
			var label = NSTextField.CreateLabel (text ?? string.Empty);
			label.Frame = frame;
			return label;
		}

		/// <summary>A button that reports its tag (which the app may change) through buttonWasClicked:.</summary>
		static NSButton Button (IAlert self, string title, int tag, CGRect frame)
		{
			var button = new NSButton (frame) { Title = title ?? string.Empty, Tag = tag };
			Native.OnAction (button, control => ButtonClicked (self, (int) control.Tag));
			self.ContentView.AddSubview (button);
			return button;
		}

		static void ButtonClicked (IAlert self, int tag)
		{
			Native.Send (StateOf (self).Delegate, "buttonWasClicked:", tag);
		}

		static void Changed (IAlert self, int index, int type)
		{
			Native.Send (StateOf (self).Delegate, "stateWasChanged:type:", index, type);
		}

		[Export ("confirmButton")] static NSButton ConfirmButton (IAlert self) => StateOf (self).Confirm;

		/// <summary>The window's content view holds every control of the alert.</summary>
		[Export ("content")] static NSView Content (IAlert self) => self.ContentView;

		[Export ("alternateButton")] static NSString AlternateButton (IAlert self) => StateOf (self).Alternate is NSButton button ? new NSString (button.Title) : null;

		/// <summary>A third button, left of cancel, reporting tag 2.</summary>
		[Export ("setAlternateButton:")]
		static void SetAlternateButton (IAlert self, NSString value)
		{
			var state = StateOf (self);
			state.Alternate ??= Button (self, null, 2, new CGRect (30, 16, 120, 28));
			state.Alternate.Title = value?.ToString () ?? string.Empty;
		}

		[Export ("x")] static int X (IAlert self) => StateOf (self).X;
		[Export ("setX:")] static void SetX (IAlert self, int value) => StateOf (self).X = value;
		[Export ("y")] static int Y (IAlert self) => StateOf (self).Y;
		[Export ("setY:")] static void SetY (IAlert self, int value) => StateOf (self).Y = value;

		// ---- running -----------------------------------------------------------------------------

		/// <summary>Shows the alert as the key window and runs it modally; the answer is the code hide: was given.</summary>
		[Export ("show")]
		static nint Show (IAlert self)
		{
			var state = StateOf (self);
			state.Response = NSModalResponse.Cancel;
			SelectTab (self, state.SelectedTab);
			self.MakeKeyAndOrderFront (null);
			state.Modal = true;
			try {
				return NSApplication.SharedApplication.RunModalForWindow (self);
			} finally {
				state.Modal = false;
			}
		}

		[Export ("hide:")]
		static void Hide (IAlert self, nint code)
		{
			var state = StateOf (self);
			state.Response = (NSModalResponse) (long) code;
			self.Close ();
			if (state.Modal)
				NSApplication.SharedApplication.StopModalWithCode (code);
		}

		/// <summary>Shows the error text (null hides it) and marks fields: info maps a field index to its marker ("." error, "" none).</summary>
		[Export ("showError:info:")]
		static void ShowError (IAlert self, NSString error, NSDictionary info)
		{
			var state = StateOf (self);
			state.Error.StringValue = error?.ToString () ?? string.Empty;
			state.ErrorBox.Hidden = error is null;
			if (state.ErrorBox.Superview is null)
				self.ContentView.AddSubview (state.ErrorBox);
			if (info is null)
				return;
			foreach (var entry in info) {
				var index = Native.Number (entry.Key)?.Int32Value ?? -1;
				var slot = state.Slots.FirstOrDefault (item => item.Index == index);
				if (slot is null)
					continue;
				if (slot.Kind == "marker")
					slot.Set (entry.Value);
				else if (slot.View is not null)
					slot.View.ToolTip = entry.Value?.ToString ();
			}
		}

		// ---- values by index ---------------------------------------------------------------------

		[Export ("valueAtIndex:")]
		static NSObject ValueAtIndex (IAlert self, int index) => StateOf (self).Slots.FirstOrDefault (slot => slot.Index == index)?.Get ();

		[Export ("setValue:atIndex:")]
		static void SetValue (IAlert self, NSObject value, int index) => StateOf (self).Slots.FirstOrDefault (slot => slot.Index == index)?.Set (value);

		[Export ("fieldAtIndex:")]
		static NSView FieldAtIndex (IAlert self, int index) => StateOf (self).Slots.FirstOrDefault (slot => slot.Index == index)?.View;

		static AlertSlot Add (IAlert self, string kind, NSView view, Func<NSObject> get, Action<NSObject> set)
		{
			var state = StateOf (self);
			// An alert whose first control is not a section header, tab or table keeps index 0 for its message.
			if (state.Slots.Count == 0 && kind is not ("header" or "tabs" or "table"))
				state.Slots.Add (new AlertSlot { Index = 0, Kind = "message", View = state.Message, Tab = -1, Get = () => new NSString (state.Message.StringValue), Set = value => state.Message.StringValue = value?.ToString () ?? string.Empty });
			var slot = new AlertSlot { Index = state.Slots.Count, Kind = kind, View = view, Tab = state.AddingTab, Get = get, Set = set };
			state.Slots.Add (slot);
			if (view is not null && view.Superview is null)
				Place (self, view);
			return slot;
		}

		/// <summary>Controls go down the content view row by row (the X/Y offsets shift them).</summary>
		static void Place (IAlert self, NSView view)
		{
			var state = StateOf (self);
			var frame = view.Frame;
			if (frame.Width == 0)
				frame = new CGRect (200 + state.X, state.Cursor + state.Y, 380, 22);
			view.Frame = frame;
			state.Cursor -= 28;
			Host (self).AddSubview (view);
		}

		/// <summary>Where controls go: the page of the step being built, or the content view.</summary>
		static NSView Host (IAlert self)
		{
			var state = StateOf (self);
			return state.Steps.Count > 0 ? state.Steps [Math.Min (state.AddingTab, state.Steps.Count - 1)].Page : self.ContentView;
		}

		static NSTextField Caption (IAlert self, string text)
		{
			if (string.IsNullOrEmpty (text))
				return null;
			var state = StateOf (self);
			var label = Label (text, new CGRect (30 + state.X, state.Cursor + state.Y, 160, 22));
			Host (self).AddSubview (label);
			return label;
		}

		static string Text (NSDictionary info, string key) => info?.ObjectForKey (new NSString (key))?.ToString ();

		static bool Flag (NSDictionary info, string key)
		{
			var value = info?.ObjectForKey (new NSString (key));
			return value is NSNumber number ? number.DoubleValue != 0 : value is not null;
		}

		/// <summary>
		/// A text field. A section header ("empty"), a disabled field on a tab or one disabled by a BOOL
		/// (read-only, not dimmed by an alpha) takes one index; any other takes two: the text, then its
		/// marker (the error sign showError:info: puts beside it). A clear button ("clear") takes the
		/// index right after the text; a field whose caption changes ("mutable") has the caption's before it.
		/// </summary>
		[Export ("addTextFieldWithName:info:")]
		static void AddTextField (IAlert self, NSString name, NSDictionary info)
		{
			var caption = Caption (self, name?.ToString ());
			if (Flag (info, "empty")) {
				var header = caption ?? Label (string.Empty, CGRect.Empty);
				Add (self, "header", header, () => new NSString (header.StringValue), value => header.StringValue = value?.ToString () ?? string.Empty);
				return;
			}
			var field = Flag (info, "secure") ? new NSSecureTextField () : new NSTextField ();
			field.StringValue = Text (info, "value") ?? string.Empty;
			field.PlaceholderString = Text (info, "placeholder");
			field.ToolTip = Text (info, "tooltip") ?? Text (info, "description");
			var disabled = info?.ObjectForKey (new NSString ("disabled"));
			var isDisabled = disabled is not null && (disabled is not NSNumber number || number.DoubleValue != 0);
			field.Enabled = !isDisabled && field.Enabled;
			var numbers = Flag (info, "numbers");
			if (Flag (info, "mutable") && caption is not null)
				Add (self, "caption", caption, () => new NSString (caption.StringValue), value => caption.StringValue = value?.ToString () ?? string.Empty);
			var slot = Add (self, "text", field, () => new NSString (field.StringValue), value => field.StringValue = value?.ToString () ?? string.Empty);
			field.WeakDelegate = AlertFieldDelegate.For (self, slot.Index, numbers);
			if (Flag (info, "clear")) {
				var clear = new NSButton (new CGRect (field.Frame.Right + 4, field.Frame.Y, 20, 20)) { Title = "×", Tag = slot.Index, Bordered = false };
				Native.OnAction (clear, button => {
					field.StringValue = string.Empty;
					Native.Send (StateOf (self).Delegate, "controlTextDidClear:", button);
				});
				Host (self).AddSubview (clear);
				Add (self, "clear", clear, () => new NSString (clear.Title), value => clear.Title = value?.ToString () ?? string.Empty);
			}
			if (disabled is not null && StateOf (self).TabSlot is not null || disabled is NSNumber { ObjCType: "c", BoolValue: true })
				return;
			var marker = Label (Text (info, "description") ?? string.Empty, new CGRect (field.Frame.X, field.Frame.Y - 14, 380, 14));
			Host (self).AddSubview (marker);
			Add (self, "marker", marker, () => new NSString (marker.StringValue), value => marker.StringValue = value?.ToString () ?? string.Empty);
		}

		/// <summary>
		/// A pop-up; its value is the chosen row (NSNumber). The presets (type 35) count from 1 in
		/// their value and default (0: none chosen, "Custom"; a number set chooses that row), and
		/// the check box just before them, which turns them on, reports change type 1. In the
		/// "multiple values" pop-ups (types 3 and 7) the first row is a placeholder valued -1; a type 3
		/// pop-up that colour wells follow is presets too (counted from 1).
		/// </summary>
		[Export ("addPopUpButtonWithName:image:values:type:defaultValue:")]
		static void AddPopUpButton (IAlert self, NSString name, NSString image, NSArray values, int type, int defaultValue)
		{
			Caption (self, name?.ToString ());
			var popUp = new NSPopUpButton (CGRect.Empty, false);
			Fill (popUp, values);
			var first = type == 35 ? 1 : type == 3 || type == 7 ? -1 : 0;
			popUp.SelectItem ((nint) (type == 35 ? defaultValue - 1 : defaultValue));
			var slot = Add (self, "popup", popUp, () => NSNumber.FromInt64 (popUp.IndexOfSelectedItem + first), value => {
				if (value is NSArray items) {
					var selected = popUp.IndexOfSelectedItem;
					Fill (popUp, items);
					popUp.SelectItem (selected);
				} else if (value is NSNumber number) {
					popUp.SelectItem ((nint) number.Int64Value);
				} else if (value is not null) {
					popUp.SelectItem (value.ToString ());
				}
			});
			Native.OnAction (popUp, _ => Changed (self, slot.Index, 0));
			if (type == 3)
				StateOf (self).TypeThreePopUp = (slot, () => {
					first = 1;
					popUp.SelectItem ((nint) (defaultValue - 1));
				});
			var box = StateOf (self).Slots.ElementAtOrDefault (slot.Index - 1);
			if (type == 35 && box?.Kind == "checkbox")
				Native.OnAction ((NSControl) box.View, _ => Changed (self, box.Index, 1));
		}

		static void Fill (NSPopUpButton popUp, NSArray values)
		{
			popUp.RemoveAllItems ();
			foreach (var value in values ?? new NSArray ())
				popUp.AddItem ((value as NSArray)?.FirstOrDefault ()?.ToString () ?? value.ToString ());
		}

		/// <summary>
		/// Check boxes, with a caption index first when there is a description (and no box when the
		/// list is empty). Type 0 one box (NSNumber bool); type 2 one three-state box; types 1
		/// and 5 radio buttons (the default counted from 1) and type 6 boxes have an index each (type 6 packs
		/// two bits per box into the default: 0 off, 1 mixed, 2 on). A type 2 or 6 box shown mixed answers
		/// 0 off, 1 mixed, 2 on; another box 0 off, 1 on.
		/// </summary>
		[Export ("addCheckboxesWithName:type:description:values:defaultValue:")]
		static void AddCheckboxes (IAlert self, NSString name, int type, NSString description, NSArray values, int defaultValue)
		{
			Caption (self, name?.ToString ());
			if (description is not null) {
				var group = Label (description.ToString (), CGRect.Empty);
				Add (self, "caption", group, () => new NSString (group.StringValue), value => group.StringValue = value?.ToString () ?? string.Empty);
			}
			var titles = values?.Select (value => value.ToString ()).ToArray () ?? new [] { string.Empty };
			if (titles.Length == 0)
				return;
			var radio = type == 1 || type == 5;
			if (radio || type == 6) {
				var boxes = new List<NSButton> ();
				for (int i = 0; i < titles.Length; i++) {
					var box = NSButton.CreateCheckbox (titles [i], null, null);
					if (radio) {
						box.ButtonType = NSButtonType.Radio;
						box.State = i + 1 == defaultValue ? NSCellStateValue.On : NSCellStateValue.Off;
					} else {
						var bits = (defaultValue >> (2 * i)) & 3;
						box.State = bits == 2 ? NSCellStateValue.On : bits == 1 ? NSCellStateValue.Mixed : NSCellStateValue.Off;
					}
					boxes.Add (box);
					var shownMixed = box.State == NSCellStateValue.Mixed;
					var slot = Add (self, radio ? "radio" : "checkbox", box,
						() => radio ? NSNumber.FromBoolean (box.State == NSCellStateValue.On) : NSNumber.FromInt32 (box.State == NSCellStateValue.On ? (shownMixed ? 2 : 1) : box.State == NSCellStateValue.Mixed ? 1 : 0),
						value => box.State = StateFrom (value, type == 6));
					Native.OnAction (box, _ => {
						if (radio) {
							foreach (var other in boxes)
								other.State = other == box ? NSCellStateValue.On : NSCellStateValue.Off;
						}
						Changed (self, slot.Index, 0);
					});
				}
				return;
			}
			var single = NSButton.CreateCheckbox (titles.FirstOrDefault () ?? string.Empty, null, null);
			if (type == 2)
				single.ButtonType = NSButtonType.OnOff;
			single.State = StateFrom (NSNumber.FromInt32 (type == 2 ? defaultValue : defaultValue != 0 ? 2 : 0), true);
			var singleSlot = Add (self, "checkbox", single,
				() => type == 2 ? NSNumber.FromInt32 (single.State == NSCellStateValue.On ? (defaultValue == 1 ? 2 : 1) : single.State == NSCellStateValue.Mixed ? 1 : 0) : NSNumber.FromBoolean (single.State == NSCellStateValue.On),
				value => single.State = StateFrom (value, type == 2));
			Native.OnAction (single, _ => {
				if (type == 2 && single.State == NSCellStateValue.Off && single.ToolTip == "mixed")
					single.State = NSCellStateValue.Mixed;
				Changed (self, singleSlot.Index, 0);
			});
		}

		static NSCellStateValue StateFrom (NSObject value, bool threeState)
		{
			var number = Native.Number (value);
			if (number is null)
				return NSCellStateValue.Off;
			if (!threeState)
				return number.Int64Value != 0 ? NSCellStateValue.On : NSCellStateValue.Off;
			return number.Int64Value == 2 ? NSCellStateValue.On : number.Int64Value == 1 ? NSCellStateValue.Mixed : NSCellStateValue.Off;
		}

		/// <summary>A colour well; its value is the colour text. Answers its index.</summary>
		[Export ("addColorWellWithName:color:")]
		static int AddColorWell (IAlert self, NSString name, NSString color)
		{
			var state = StateOf (self);
			if (state.TypeThreePopUp.Slot is not null && state.TypeThreePopUp.Slot == state.Slots.LastOrDefault ())
				state.TypeThreePopUp.CountFromOne ();
			Caption (self, name?.ToString ());
			var well = new NSTextField { StringValue = color?.ToString () ?? string.Empty };
			var slot = Add (self, "color", well, () => new NSString (well.StringValue), value => well.StringValue = value?.ToString () ?? string.Empty);
			well.WeakDelegate = AlertFieldDelegate.For (self, slot.Index, false);
			return slot.Index;
		}

		/// <summary>
		/// The credentials block. Normal: type, user name, password, secret button (button 2),
		/// parent path, header, value. Bulk: type, user name, marker, password, marker, secret
		/// button, marker, parent path, header, value. strings holds six texts (the caption, the
		/// section title, the user name, password, secret and credential labels), then the types.
		/// </summary>
		[Export ("addCredentials:currentValue:bulk:disabled:bottom:")]
		static void AddCredentials (IAlert self, NSArray strings, int currentValue, bool bulk, bool disabled, int bottom)
		{
			var texts = (strings ?? new NSArray ()).Select (text => text.ToString ()).ToList ();
			string Text (int index) => index < texts.Count ? texts [index] : string.Empty;
			var type = new NSPopUpButton (CGRect.Empty, false) { Enabled = !disabled };
			Fill (type, NSArray.FromStrings (texts.Skip (6).ToArray ()));
			type.SelectItem ((nint) currentValue);
			var typeSlot = Add (self, "popup", type, () => NSNumber.FromInt64 (type.IndexOfSelectedItem), value => type.SelectItem ((nint) (Native.Number (value)?.Int64Value ?? -1)));
			Native.OnAction (type, _ => Changed (self, typeSlot.Index, 0));
			AddEdit (self, new NSTextField { Enabled = !disabled, PlaceholderString = Text (2) });
			if (bulk)
				AddMarker (self);
			AddEdit (self, new NSSecureTextField { Enabled = !disabled, PlaceholderString = Text (3) });
			if (bulk)
				AddMarker (self);
			var secret = new NSButton { Enabled = !disabled };
			Native.OnAction (secret, _ => ButtonClicked (self, 2));
			Add (self, "button", secret, () => new NSString (secret.Title), value => secret.Title = value?.ToString () ?? string.Empty);
			if (bulk)
				AddMarker (self);
			for (int i = 0; i < 3; i++)
				AddMarker (self);
		}

		static void AddEdit (IAlert self, NSTextField field)
		{
			var slot = Add (self, "text", field, () => new NSString (field.StringValue), value => field.StringValue = value?.ToString () ?? string.Empty);
			field.WeakDelegate = AlertFieldDelegate.For (self, slot.Index, false);
		}

		static void AddMarker (IAlert self)
		{
			var label = Label (string.Empty, CGRect.Empty);
			Add (self, "marker", label, () => new NSString (label.StringValue), value => label.StringValue = value?.ToString () ?? string.Empty);
		}

		/// <summary>
		/// A link button reporting its tag through buttonWasClicked: (or, with no name, a static text); it
		/// takes no index, but a static text given no text (filled in later through its index) takes one.
		/// </summary>
		[Export ("addLinkWithName:description:tag:alignment:image:frame:")]
		static void AddLink (IAlert self, NSString name, NSString description, int tag, nuint alignment, NSString image, CGRect frame)
		{
			NSView view;
			if (name is null && image is null) {
				var text = Label (description?.ToString (), frame);
				text.Alignment = (NSTextAlignment) (long) alignment;
				view = text;
				if (string.IsNullOrEmpty (text.StringValue)) {
					Host (self).AddSubview (view);
					Add (self, "label", text, () => new NSString (text.StringValue), value => text.StringValue = value?.ToString () ?? string.Empty);
					return;
				}
			} else {
				var link = new NSButton (frame) { Title = name?.ToString () ?? string.Empty, Bordered = false, Tag = tag, Image = Native.Image (image?.ToString ()), ToolTip = description?.ToString () };
				Native.OnAction (link, control => ButtonClicked (self, (int) control.Tag));
				view = link;
			}
			Host (self).AddSubview (view);
		}

		/// <summary>Two dates (start and end), NSDate values.</summary>
		[Export ("addDatePickerWithName:")]
		static void AddDatePicker (IAlert self, NSString name)
		{
			Caption (self, name?.ToString ());
			for (int i = 0; i < 2; i++) {
				var date = NSDate.Now;
				var field = new NSTextField { StringValue = ((DateTime) date).ToString ("u") };
				AlertSlot slot = null;
				slot = Add (self, "date", field, () => DateTime.TryParse (field.StringValue, out var parsed) ? (NSDate) parsed.ToUniversalTime () : date, value => {
					if (value is NSDate newDate) {
						date = newDate;
						field.StringValue = ((DateTime) newDate).ToString ("u");
					}
				});
				field.WeakDelegate = AlertFieldDelegate.For (self, slot.Index, false);
			}
		}

		/// <summary>Tabs: the first adds the tab selector (its value is the chosen tab); fields added after a tab belong to it.</summary>
		[Export ("addTabWithName:")]
		static void AddTab (IAlert self, NSString name)
		{
			var state = StateOf (self);
			state.Tabs.Add (name?.ToString () ?? string.Empty);
			state.AddingTab = state.Tabs.Count - 1;
			if (state.TabSlot is null) {
				var selector = new NSPopUpButton (new CGRect (30, state.Cursor, 580, 24), false);
				state.TabSlot = Add (self, "tabs", selector, () => NSNumber.FromInt32 (state.SelectedTab), value => SelectTab (self, Native.Number (value)?.Int32Value ?? 0));
				state.TabSlot.Tab = -1;
				Native.OnAction (selector, control => SelectTab (self, (int) ((NSPopUpButton) control).IndexOfSelectedItem));
			}
			((NSPopUpButton) state.TabSlot.View).AddItem (name?.ToString () ?? string.Empty);
			state.Cursor = state.TabSlot.View.Frame.Y - 30;
		}

		/// <summary>
		/// A wizard step: a page of its own, shown one at a time as the content view's first subview,
		/// with its message as the alert's and its buttons: confirm reports the step's number (1, 2,
		/// …), back the count of steps plus one. It takes two indices: its message and confirm caption.
		/// </summary>
		[Export ("addStepWithMessage:backButton:confirm:")]
		static void AddStep (IAlert self, NSString message, NSString backButton, NSString confirmButton)
		{
			var state = StateOf (self);
			var number = state.Steps.Count;
			state.Steps.Add ((new NSView (self.ContentView.Bounds), message?.ToString (), backButton?.ToString (), confirmButton?.ToString ()));
			Add (self, "step", null, () => new NSString (state.Steps [number].Message ?? string.Empty), value => state.Steps [number] = state.Steps [number] with { Message = value?.ToString () });
			Add (self, "step", null, () => new NSString (state.Steps [number].Confirm ?? string.Empty), value => state.Steps [number] = state.Steps [number] with { Confirm = value?.ToString () });
			state.Cursor = (nfloat) (self.Frame.Height - 100);
		}

		/// <summary>
		/// Shows a step. atStart is for building: the controls added next belong to the step, and
		/// the alert still opens on the step it showed before.
		/// </summary>
		[Export ("select:atStart:")]
		static void Select (IAlert self, int step, bool atStart)
		{
			var state = StateOf (self);
			var shown = state.SelectedTab;
			SelectTab (self, step);
			if (atStart)
				(state.AddingTab, state.SelectedTab, state.Cursor) = (step, shown, (nfloat) (self.Frame.Height - 100));
		}

		[Export ("startTab")] static int StartTab (IAlert self) => StateOf (self).SelectedTab;
		[Export ("setStartTab:")] static void SetStartTab (IAlert self, int value) => SelectTab (self, value);

		static void SelectTab (IAlert self, int tab)
		{
			var state = StateOf (self);
			state.SelectedTab = tab;
			if (state.TabSlot?.View is NSPopUpButton selector)
				selector.SelectItem ((nint) tab);
			if (tab < state.Steps.Count) {
				foreach (var other in state.Steps)
					other.Page.RemoveFromSuperview ();
				var (page, message, back, confirm) = state.Steps [tab];
				self.ContentView.AddSubview (page, NSWindowOrderingMode.Below, null);
				state.Message.StringValue = message ?? string.Empty;
				state.Confirm.Title = confirm ?? string.Empty;
				state.Confirm.Tag = tab + 1;
				state.Alternate ??= Button (self, null, 2, new CGRect (30, 16, 120, 28));
				(state.Alternate.Title, state.Alternate.Tag, state.Alternate.Hidden) = (back ?? string.Empty, state.Steps.Count + 1, back is null);
				return;
			}
			if (state.Tabs.Count < 2)
				return;
			foreach (var slot in state.Slots) {
				if (slot.Tab >= 0 && slot.View is not null)
					slot.View.Hidden = slot.Tab != tab;
			}
			if (state.Table is not null)
				state.Table.View.Hidden = state.Table.Tab != tab;
		}

		/// <summary>A table whose rows setTableContent: gives; it takes no index. A row's buttons report change type 2 (the first) and 3 (the second).</summary>
		[Export ("addTableViewWithType:xInset:top:bottom:")]
		static void AddTableView (IAlert self, int type, int xInset, int top, int bottom)
		{
			var state = StateOf (self);
			var view = new NSView (new CGRect (xInset, bottom, self.Frame.Width - 2 * xInset, Math.Max (40, (double) self.Frame.Height - top - bottom)));
			Host (self).AddSubview (view);
			int selected = -1;
			state.TableView = view;
			if (type == 3) {
				state.TableRowBase = state.Slots.Count;
				return;
			}
			state.Table = new AlertSlot { Index = -1, Kind = "table", View = view, Tab = state.AddingTab, Get = () => NSNumber.FromInt32 (selected), Set = value => selected = Native.Number (value)?.Int32Value ?? -1 };
		}

		/// <summary>
		/// A row of a type 3 table: [caption, [choices, chosen (counted from 1), error], validation
		/// error, example]. The pop-up takes the index of the table's first row plus the row; its
		/// value is the chosen choice counted from 1 too, and a choice reports the row as the change.
		/// </summary>
		static void AddMappingRow (IAlert self, int row, NSArray cells)
		{
			var state = StateOf (self);
			var y = state.TableView.Frame.Height - 24 * (row + 1);
			var popUpCell = (NSArray) cells [1];
			var marked = Native.Number (popUpCell [2])?.BoolValue == true || Native.Number (cells [2])?.BoolValue == true;
			state.TableView.AddSubview (Label (cells [0] + (marked ? "  (!)" : string.Empty), new CGRect (0, y, 160, 22)));
			var popUp = new NSPopUpButton (new CGRect (170, y, 200, 22), false);
			Fill (popUp, (NSArray) popUpCell [0]);
			popUp.SelectItem ((nint) ((Native.Number (popUpCell [1])?.Int32Value ?? 0) - 1));
			Native.OnAction (popUp, _ => Changed (self, row, 0));
			state.TableView.AddSubview (popUp);
			state.TableView.AddSubview (Label (cells [3].ToString (), new CGRect (380, y, 200, 22)));
			state.Slots.Add (new AlertSlot { Index = state.TableRowBase + row, Kind = "row", View = popUp, Tab = -1, Get = () => NSNumber.FromInt64 (popUp.IndexOfSelectedItem + 1), Set = value => popUp.SelectItem ((nint) (Native.Number (value)?.Int64Value ?? -1)) });
		}

		[Export ("tableContent")] static NSArray TableContent (IAlert self) => StateOf (self).TableContent;

		[Export ("setTableContent:")]
		static void SetTableContent (IAlert self, NSArray rows)
		{
			var state = StateOf (self);
			state.TableContent = rows;
			if (state.TableView is null)
				return;
			foreach (var view in state.TableView.Subviews)
				view.RemoveFromSuperview ();
			var height = state.TableView.Frame.Height;
			int row = 0;
			state.Slots.RemoveAll (slot => slot.Kind == "row");
			foreach (var item in rows ?? new NSArray ()) {
				var index = row;
				if (state.TableRowBase >= 0) {
					AddMappingRow (self, row++, (NSArray) item);
					continue;
				}
				var cells = item as NSArray;
				var texts = cells?.Select (cell => cell is NSArray choices ? choices.FirstOrDefault ()?.ToString () : cell.ToString ()).ToArray () ?? new [] { item.ToString () };
				var line = new NSButton (new CGRect (0, height - 24 * (row + 1), state.TableView.Frame.Width - 140, 22)) { Title = string.Join ("  ", texts.Where (text => text is not null && text != "Remove" && text != "Edit")), Bordered = false };
				Native.OnAction (line, _ => {
					state.Table.Set (NSNumber.FromInt32 (index));
					Changed (self, index, 0);
				});
				state.TableView.AddSubview (line);
				var x = line.Frame.Right;
				var actions = texts.Where (text => text == "Edit" || text == "Remove").ToList ();
				foreach (var action in actions) {
					var button = new NSButton (new CGRect (x, line.Frame.Y, 68, 22)) { Title = action, Tag = action == "Remove" ? 1 : 0 };
					// The first button of a row reports change type 2 (Edit, or a lone Remove), the second type 3.
					var type = 2 + actions.IndexOf (action);
					Native.OnAction (button, control => {
						state.Table.Set (NSNumber.FromInt32 (index));
						Changed (self, index, type);
					});
					state.TableView.AddSubview (button);
					x += 70;
				}
				row++;
			}
		}

		internal static void TextChanged (IAlert self, int index) => Changed (self, index, 0);
	}

	/// <summary>The delegate of an alert's text fields: an edit becomes stateWasChanged:type: for the field's index.</summary>
	sealed class AlertFieldDelegate : NSObject
	{
		IAlert alert;
		int index;
		bool numbers;

		public static AlertFieldDelegate For (IAlert alert, int index, bool numbers) => new AlertFieldDelegate { alert = alert, index = index, numbers = numbers };

		[Export ("controlTextDidChange:")]
		public void ControlTextDidChange (NSNotification notification)
		{
			if (numbers && notification?.Object is NSTextField field) {
				var digits = new string (field.StringValue.Where (char.IsDigit).ToArray ());
				if (digits != field.StringValue)
					field.StringValue = digits;
			}
			IAlertStandIn.TextChanged (alert, index);
		}
	}
}
