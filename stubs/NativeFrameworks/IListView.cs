// Stands in for IListView and IListItem of the app's native widget framework: a list (flat
// table or tree) whose rows come from the root item's data source (childrenCount, childAtIndex:),
// the sidebar items made by createViewWithTag:y:mask:delegate:, and the delegate callbacks a
// click, double click, right click, disclosure, favourite star, selection, sorting, scrolling or
// drag raises (itemWasChanged:type:, selectedItemsWasChanged:, itemWasClicked:type:flags: ...).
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
	/// <summary>The type numbers the list reports through itemWasChanged:type: and itemWasClicked:type:flags:.</summary>
	public static class ListChange
	{
		/// <summary>A row was clicked and became the selection.</summary>
		public const int Selected = 0;
		/// <summary>A row was double-clicked (open it; unlock a locked repository).</summary>
		public const int Opened = 1;
		/// <summary>A row was right-clicked: a true answer shows the context menu.</summary>
		public const int MenuRequested = 2;
		/// <summary>Flat lists: the row's favourite star was clicked. Trees: the row was deleted with the Delete key.</summary>
		public const int Starred = 3;
		/// <summary>A row was clicked with Option: selected, and the properties panel keeps its state.</summary>
		public const int SelectedPinned = 4;
		/// <summary>The properties panel was asked for (5), or away (6).</summary>
		public const int ShowProperties = 5;
		public const int HideProperties = 6;
		/// <summary>Trees: the disclosure triangle opened (7) or closed (8) the row.</summary>
		public const int Expand = 7;
		public const int Collapse = 8;
		/// <summary>Sidebar items: the item was clicked (0, then 1 on release), right-clicked (2), or its action image was clicked (3).</summary>
		public const int ItemReleased = 1;
		public const int ItemActionImage = 3;
	}

	/// <summary>One row of a list, or one sidebar item: a button that the console can click.</summary>
	public class ListItemView : NSButton, IConsoleControl
	{
		internal ListItemView (IListItem item, IListView list, NSObject itemDelegate, int depth)
		{
			Item = item;
			List = list;
			ItemDelegate = itemDelegate;
			Depth = depth;
			Bordered = false;
			ButtonType = NSButtonType.MomentaryPushIn;
			Native.OnAction (this, _ => Click ());
		}

		public IListItem Item { get; }

		/// <summary>The list the row belongs to; null for a sidebar item.</summary>
		public IListView List { get; }

		internal NSObject ItemDelegate { get; }

		/// <summary>Nesting level in a tree (0 for top-level rows).</summary>
		public int Depth { get; }

		/// <summary>What the item holds (name, flags, children count ...).</summary>
		public IListItemStandIn.State ItemState => IListItemStandIn.StateOf (Item);

		/// <summary>The row's cell texts (value, tool tip pairs per column), from the item's info.</summary>
		public string [] Cells => ItemState.Info?.Select (cell => cell?.ToString () ?? string.Empty).ToArray () ?? Array.Empty<string> ();

		/// <summary>The texts the row shows: in a list with columns, each column's value in display order (column i's slot 2i-2; column 0 is the title), else the non-empty values in slot order.</summary>
		string [] ShownCells {
			get {
				var cells = Cells;
				var columns = List?.TableColumns () ?? Array.Empty<NSTableColumn> ();
				if (columns.Length == 0)
					return cells.Where ((cell, index) => index % 2 == 0 && cell.Length > 0).ToArray ();
				return columns.Select (column => int.TryParse (column.Identifier, out var index) ? index : 0).Where (index => index > 0)
					.Select (index => cells.ElementAtOrDefault (2 * index - 2) ?? string.Empty).ToArray ();
			}
		}

		internal void Refresh ()
		{
			var state = ItemState;
			Title = state.Name ?? string.Empty;
			Image = state.Image;
			ToolTip = string.Join (" | ", ShownCells);
			State = state.Selected || state.Highlighted || state.MultySelected ? NSCellStateValue.On : NSCellStateValue.Off;
		}

		/// <summary>A click: selects the row (list) or reports the item (sidebar).</summary>
		public void Click ()
		{
			if (!Enabled)
				return;
			if (List is null) {
				if (!IListItemStandIn.ReportClick (this, ListChange.Selected))
					IListItemStandIn.ReportClick (this, ListChange.ItemReleased);
				return;
			}
			// A click puts the list in focus, as a mouse click on a list does.
			List.Window?.MakeFirstResponder (List);
			IListViewStandIn.Select (List, this, pinned: false);
		}

		/// <summary>A click with Option held: selects the row and keeps the properties panel as it is.</summary>
		public void OptionClick ()
		{
			if (List is not null)
				IListViewStandIn.Select (List, this, pinned: true);
		}

		/// <summary>A click with Command held: adds the row to, or takes it out of, the multiple selection.</summary>
		public void CommandClick ()
		{
			if (List is not null)
				IListViewStandIn.ToggleInSelection (List, this);
		}

		/// <summary>A double click: its first click selects the row, then the row is opened.</summary>
		public void DoubleClick ()
		{
			if (List is not null && Enabled) {
				Click ();
				IListViewStandIn.Report (List, Item, ListChange.Opened);
			}
		}

		/// <summary>A right click: a row outside the selection is selected first, as a click does; the delegate decides whether the context menu opens (then NSMenu.LastContextMenu holds it).</summary>
		public bool RightClick ()
		{
			if (List is null) {
				if (!IListItemStandIn.ReportClick (this, ListChange.MenuRequested))
					return false;
				var menu = Native.Ask<NSMenu> (ItemDelegate, "contextMenu", null);
				if (menu is not null)
					NSMenu.PopUpContextMenu (menu, null, this);
				return menu is not null;
			}
			var state = IListViewStandIn.StateOf (List);
			if (state.SelectedItem != Item && !state.MultipleSelection.Contains (Item))
				Click ();
			if (!IListViewStandIn.Report (List, Item, ListChange.MenuRequested))
				return false;
			var listMenu = state.ContextMenu;
			if (listMenu is not null)
				NSMenu.PopUpContextMenu (listMenu, null, this);
			return listMenu is not null;
		}

		/// <summary>The sidebar item's action image (the arrow).</summary>
		public void ClickActionImage ()
		{
			if (List is null && ItemState.ActionImage is not null)
				IListItemStandIn.ReportClick (this, ListChange.ItemActionImage);
		}

		/// <summary>The favourite star of a flat list's row.</summary>
		public void ClickStar ()
		{
			if (List is not null && ItemState.CanBeFavorite)
				IListViewStandIn.Report (List, Item, ListChange.Starred);
		}

		/// <summary>The disclosure triangle of a tree row with children.</summary>
		public void ToggleExpanded ()
		{
			if (List is null || ItemState.ChildrenCount == 0)
				return;
			IListViewStandIn.Report (List, Item, ItemState.Expanded ? ListChange.Collapse : ListChange.Expand);
		}

		/// <summary>Drags this row (with the rest of the multiple selection, if it is part of it) onto target.</summary>
		public void DragOnto (ListItemView target)
		{
			if (List is null || target?.Item is null || !ItemState.Draggable)
				return;
			IListViewStandIn.Drag (List, this, target);
		}

		public override string Description => $"{GetType ().Name} \"{Title}\"";

		string IConsoleControl.ConsoleKind => List is null ? "item" : "row";

		string IConsoleControl.ConsoleTitle => new string (' ', 2 * Depth) + Title;

		/// <summary>The row's cells, then its flags (selected, open, favourite ...).</summary>
		string IConsoleControl.ConsoleValue {
			get {
				var state = ItemState;
				var flags = new List<string> ();
				if (State == NSCellStateValue.On) flags.Add ("selected");
				if (List is null ? state.MultySelected : IListViewStandIn.StateOf (List).MultipleSelection.Contains (Item)) flags.Add ("multi");
				if (state.ChildrenCount > 0) flags.Add (state.Expanded ? "open" : "closed");
				if (state.Favorite) flags.Add ("favorite");
				if (state.Cutted) flags.Add ("cut");
				if (state.Copied) flags.Add ("copied");
				return string.Join (" | ", ShownCells.Concat (flags));
			}
		}

		bool IConsoleControl.ConsoleEnabled => Enabled;

		void IConsoleControl.ConsoleClick () => Click ();

		/// <summary>Rows take words, not text: "open" double-clicks, "menu" right-clicks, "toggle" opens or closes, "star" stars, "add" adds to the selection, "action" clicks the action image, "end" scrolls the list to its end.</summary>
		void IConsoleControl.ConsoleType (string text)
		{
			switch (text?.Trim ()) {
			case "open": DoubleClick (); break;
			case "menu": RightClick (); break;
			case "toggle": ToggleExpanded (); break;
			case "star": ClickStar (); break;
			case "add": CommandClick (); break;
			case "pin": OptionClick (); break;
			case "action": ClickActionImage (); break;
			case "end": if (List is not null) IListViewStandIn.ScrollToEnd (List); break;
			default: throw new HeadlessConsole.ConsoleException ("A row takes: open, menu, toggle, star, add, pin, action, end.");
			}
		}

		IEnumerable<NSObject> IConsoleControl.ConsoleChildren => Array.Empty<NSObject> ();
	}

	/// <summary>A column header of a list with columns: a click sorts by its column, as a header click does.</summary>
	public class ColumnHeaderView : NSView, IConsoleControl
	{
		internal ColumnHeaderView (IListView list, NSTableColumn column)
		{
			List = list;
			Column = column;
		}

		public IListView List { get; }

		public NSTableColumn Column { get; }

		string IConsoleControl.ConsoleKind => "header";

		string IConsoleControl.ConsoleTitle => Column.Title;

		/// <summary>The sort order, when the list is sorted by this column.</summary>
		string IConsoleControl.ConsoleValue {
			get {
				var state = IListViewStandIn.StateOf (List);
				return state.SortColumn.ToString () != Column.Identifier ? string.Empty : state.SortAscending ? "ascending" : "descending";
			}
		}

		bool IConsoleControl.ConsoleEnabled => true;

		void IConsoleControl.ConsoleClick () => IListViewStandIn.SortBy (List, int.Parse (Column.Identifier));

		void IConsoleControl.ConsoleType (string text) => throw new HeadlessConsole.ConsoleException ("A column header takes no text; click it.");

		IEnumerable<NSObject> IConsoleControl.ConsoleChildren => Array.Empty<NSObject> ();
	}

	[NativeClass ("IListItem")]
	public static class IListItemStandIn
	{
		public sealed class State
		{
			public string Name;
			public string Value;
			public int Icon;
			public NSArray Info;
			public NSImage Image;
			public NSImage ActionImage;
			public int ChildrenCount;
			public bool Draggable, Favorite, CanBeFavorite, Cutted, Copied, MultySelected, Selected, Highlighted, Expanded;
			public NSView View;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();
		static readonly ConditionalWeakTable<NSObject, ListItemView> rows = new ConditionalWeakTable<NSObject, ListItemView> ();

		public static State StateOf (NSObject item) => Native.StateOf (states, item);

		internal static void ShowIn (IListItem item, ListItemView row)
		{
			rows.AddOrUpdate (item, row);
			row.Refresh ();
		}

		static void Changed (NSObject item)
		{
			if (rows.TryGetValue (item, out var row))
				row.Refresh ();
		}

		/// <summary>Reports a sidebar item's click to the delegate given at creation; its answer (bool) is returned.</summary>
		internal static bool ReportClick (ListItemView view, int type)
		{
			if (IListViewStandIn.DisabledFor (type))
				return false;
			return Native.Ask<bool> (view.ItemDelegate, "itemWasClicked:type:flags:", false, view.Item, type, (nint) 0);
		}

		[Export ("createViewWithTag:y:mask:delegate:")]
		static NSView CreateView (IListItem self, int tag, int y, NSViewResizingMask mask, NSObject @delegate)
		{
			var view = new ListItemView (self, null, @delegate, 0) {
				Frame = new CGRect (0, y, 220, 36),
				AutoresizingMask = mask,
				Tag = tag,
			};
			StateOf (self).View = view;
			ShowIn (self, view);
			return view;
		}

		/// <summary>Redraws the item's view from its properties.</summary>
		[Export ("update")]
		static void Update (IListItem self) => Changed (self);

		[Export ("view")]
		static NSView View (IListItem self) => StateOf (self).View;

		[Export ("setView:")]
		static void SetView (IListItem self, NSView value) => StateOf (self).View = value;

		[Export ("name")] static NSString Name (IListItem self) => StateOf (self).Name is string name ? new NSString (name) : null;
		[Export ("setName:")] static void SetName (IListItem self, string value) { StateOf (self).Name = value; Changed (self); }
		[Export ("value")] static NSString Value (IListItem self) => StateOf (self).Value is string value ? new NSString (value) : null;
		[Export ("setValue:")] static void SetValue (IListItem self, string value) => StateOf (self).Value = value;
		[Export ("icon")] static int Icon (IListItem self) => StateOf (self).Icon;
		[Export ("setIcon:")] static void SetIcon (IListItem self, int value) => StateOf (self).Icon = value;
		[Export ("info")] static NSArray Info (IListItem self) => StateOf (self).Info;
		[Export ("setInfo:")] static void SetInfo (IListItem self, NSArray value) { StateOf (self).Info = value; Changed (self); }
		[Export ("image")] static NSImage Image (IListItem self) => StateOf (self).Image;
		[Export ("setImage:")] static void SetImage (IListItem self, NSImage value) => StateOf (self).Image = value;
		[Export ("actionImage")] static NSImage ActionImage (IListItem self) => StateOf (self).ActionImage;
		[Export ("setActionImage:")] static void SetActionImage (IListItem self, NSImage value) => StateOf (self).ActionImage = value;
		[Export ("childrenCount")] static int ChildrenCount (IListItem self) => StateOf (self).ChildrenCount;
		[Export ("setChildrenCount:")] static void SetChildrenCount (IListItem self, int value) => StateOf (self).ChildrenCount = value;
		[Export ("draggable")] static bool Draggable (IListItem self) => StateOf (self).Draggable;
		[Export ("setDraggable:")] static void SetDraggable (IListItem self, bool value) => StateOf (self).Draggable = value;
		[Export ("favorite")] static bool Favorite (IListItem self) => StateOf (self).Favorite;
		[Export ("setFavorite:")] static void SetFavorite (IListItem self, bool value) => StateOf (self).Favorite = value;
		[Export ("canBeFavorite")] static bool CanBeFavorite (IListItem self) => StateOf (self).CanBeFavorite;
		[Export ("setCanBeFavorite:")] static void SetCanBeFavorite (IListItem self, bool value) => StateOf (self).CanBeFavorite = value;
		[Export ("cutted")] static bool Cutted (IListItem self) => StateOf (self).Cutted;
		[Export ("setCutted:")] static void SetCutted (IListItem self, bool value) => StateOf (self).Cutted = value;
		[Export ("copied")] static bool Copied (IListItem self) => StateOf (self).Copied;
		[Export ("setCopied:")] static void SetCopied (IListItem self, bool value) => StateOf (self).Copied = value;
		[Export ("multySelected")] static bool MultySelected (IListItem self) => StateOf (self).MultySelected;
		[Export ("setMultySelected:")] static void SetMultySelected (IListItem self, bool value) { StateOf (self).MultySelected = value; Changed (self); }
		[Export ("selected")] static bool Selected (IListItem self) => StateOf (self).Selected;
		[Export ("setSelected:")] static void SetSelected (IListItem self, bool value) { StateOf (self).Selected = value; Changed (self); }
		[Export ("highlighted")] static bool Highlighted (IListItem self) => StateOf (self).Highlighted;
		[Export ("setHighlighted:")] static void SetHighlighted (IListItem self, bool value) { StateOf (self).Highlighted = value; Changed (self); }
		[Export ("expanded")] static bool Expanded (IListItem self) => StateOf (self).Expanded;
		[Export ("setExpanded:")] static void SetExpanded (IListItem self, bool value) => StateOf (self).Expanded = value;
	}

	[NativeClass ("IListView")]
	public static class IListViewStandIn
	{
		public sealed class State
		{
			public int Style;
			public NSObject Delegate;
			public IListItem Root;
			public NSMenu ContextMenu;
			public bool Expandable = true;
			public bool ManualSorting;
			public bool TableType;
			public IListItem SelectedItem;
			public readonly List<IListItem> MultipleSelection = new List<IListItem> ();
			public readonly List<ListItemView> Rows = new List<ListItemView> ();
			public readonly List<ColumnHeaderView> Headers = new List<ColumnHeaderView> ();
			public int SortColumn = -1;
			public bool SortAscending = true;
		}

		public static readonly nfloat RowHeight = 24;

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();
		static string [] columnNames = Array.Empty<string> ();

		public static State StateOf (NSObject list) => Native.StateOf (states, list);

		/// <summary>The rows shown, top to bottom.</summary>
		public static IReadOnlyList<ListItemView> Rows (IListView list) => StateOf (list).Rows;

		[Export ("initWithStyle:superview:delegate:")]
		static NSObject InitWithStyle (IListView self, int style, NSView superview, NSObject @delegate)
		{
			var state = StateOf (self);
			state.Style = style;
			state.Delegate = @delegate;
			var bounds = superview?.Bounds ?? CGRect.Empty;
			var scrollView = new NSScrollView (bounds) {
				AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable,
				HasVerticalScroller = true,
			};
			self.Frame = new CGRect (0, 0, bounds.Width, bounds.Height);
			scrollView.DocumentView = self;
			superview?.AddSubview (scrollView);
			return self;
		}

		/// <summary>Column titles of flat lists, by column index, for every list made afterwards.</summary>
		[Export ("setColumnNames:")]
		static void SetColumnNames (NSArray names)
		{
			columnNames = names?.Select (name => name.ToString ()).ToArray () ?? Array.Empty<string> ();
		}

		/// <summary>Item actions are refused while the key window waits (its input is blocked).</summary>
		[Export ("disableForActionType:")]
		internal static bool DisabledFor (int type)
		{
			return NSApplication.SharedApplication.KeyWindow is IWindow window && IWindowStandIn.StateOf (window).Waiting;
		}

		[Export ("root")] static IListItem Root (IListView self) => StateOf (self).Root;
		[Export ("setRoot:")] static void SetRoot (IListView self, IListItem value) => StateOf (self).Root = value;
		[Export ("contextMenu")] static NSMenu ContextMenu (IListView self) => StateOf (self).ContextMenu;
		[Export ("setContextMenu:")] static void SetContextMenu (IListView self, NSMenu value) => StateOf (self).ContextMenu = value;
		[Export ("expandable")] static bool Expandable (IListView self) => StateOf (self).Expandable;
		[Export ("setExpandable:")] static void SetExpandable (IListView self, bool value) => StateOf (self).Expandable = value;
		[Export ("manualSorting")] static bool ManualSorting (IListView self) => StateOf (self).ManualSorting;
		[Export ("setManualSorting:")] static void SetManualSorting (IListView self, bool value) => StateOf (self).ManualSorting = value;

		/// <summary>Shows the columns given by index (ordered: identifiers in display order, widths in points), each with its header above the rows.</summary>
		[Export ("setColumns:ordered:widths:type:")]
		static void SetColumns (IListView self, NSIndexSet columns, NSArray ordered, NSArray widths, bool type)
		{
			var state = StateOf (self);
			state.TableType = type;
			foreach (var column in self.TableColumns ())
				self.RemoveColumn (column);
			foreach (var header in state.Headers)
				header.RemoveFromSuperview ();
			state.Headers.Clear ();
			for (nuint i = 0; i < (ordered?.Count ?? 0); i++) {
				var identifier = ordered [(nint) i].ToString ();
				var column = new NSTableColumn (identifier);
				if (int.TryParse (identifier, out var index) && index >= 0 && index < columnNames.Length)
					column.Title = columnNames [index];
				if (widths is not null && i < widths.Count && widths [(nint) i] is NSNumber width)
					column.Width = (nfloat) width.DoubleValue;
				self.AddColumn (column);
				var header = new ColumnHeaderView (self, column);
				self.AddSubview (header, state.Headers.Count == 0 ? NSWindowOrderingMode.Below : NSWindowOrderingMode.Above, state.Headers.LastOrDefault ());
				state.Headers.Add (header);
			}
		}

		/// <summary>Builds the rows again from the root's data source: childrenCount and childAtIndex:, opened tree rows recursively.</summary>
		[Export ("reload")]
		static void Reload (IListView self)
		{
			var state = StateOf (self);
			foreach (var row in state.Rows)
				row.RemoveFromSuperview ();
			state.Rows.Clear ();
			if (state.Root is not null)
				AddChildren (self, state, state.Root, 0, new HashSet<IListItem> ());
			var height = (nfloat) Math.Max ((double) (self.EnclosingScrollView?.Frame.Height ?? 0), (double) (RowHeight * state.Rows.Count));
			self.Frame = new CGRect (0, 0, self.EnclosingScrollView?.Frame.Width ?? self.Frame.Width, height);
			for (int i = 0; i < state.Rows.Count; i++) {
				var row = state.Rows [i];
				row.Frame = new CGRect (16 * row.Depth, height - RowHeight * (i + 1), self.Frame.Width - 16 * row.Depth, RowHeight);
				self.AddSubview (row);
			}
		}

		static void AddChildren (IListView self, State state, IListItem parent, int depth, HashSet<IListItem> path)
		{
			if (!path.Add (parent))
				return;
			var count = IListItemStandIn.StateOf (parent).ChildrenCount;
			for (int i = 0; i < count; i++) {
				var child = Runtime.Send<IListItem> (parent.Handle, Selector.GetHandle ("childAtIndex:"), i);
				if (child is null)
					continue;
				var row = new ListItemView (child, self, state.Delegate, depth);
				IListItemStandIn.ShowIn (child, row);
				state.Rows.Add (row);
				if (state.Style == IListType.LEFT && state.Expandable && IListItemStandIn.StateOf (child).Expanded)
					AddChildren (self, state, child, depth + 1, path);
			}
			path.Remove (parent);
		}

		/// <summary>Selects an item (null clears the selection) without telling the delegate.</summary>
		[Export ("selectItem:")]
		static void SelectItem (IListView self, IListItem item)
		{
			var state = StateOf (self);
			state.SelectedItem = item;
			foreach (var row in state.Rows)
				row.State = row.Item == item ? NSCellStateValue.On : NSCellStateValue.Off;
			var index = state.Rows.FindIndex (row => row.Item == item);
			if (index >= 0)
				self.SelectRows (new NSIndexSet (index), false);
			else
				self.DeselectAll (null);
		}

		/// <summary>Shows an item: the rows are rebuilt (its opened ancestors included) and it is selected.</summary>
		[Export ("showItem:")]
		static void ShowItem (IListView self, IListItem item)
		{
			Reload (self);
			if (StateOf (self).SelectedItem == item)
				SelectItem (self, item);
		}

		/// <summary>Takes the multiple selection back from the items' multySelected flags.</summary>
		[Export ("updateMultiSelection")]
		static void UpdateMultiSelection (IListView self)
		{
			var state = StateOf (self);
			state.MultipleSelection.Clear ();
			foreach (var row in state.Rows) {
				if (row.ItemState.MultySelected && !state.MultipleSelection.Contains (row.Item))
					state.MultipleSelection.Add (row.Item);
			}
		}

		// ---- what using the list tells the delegate -------------------------------------------------

		internal static bool Report (IListView list, IListItem item, int type)
		{
			return Native.Ask<bool> (StateOf (list).Delegate, "itemWasChanged:type:", false, item, type);
		}

		static void ReportSelection (IListView list)
		{
			var state = StateOf (list);
			Native.Send (state.Delegate, "selectedItemsWasChanged:", NSArray.FromNSObjects (state.MultipleSelection.Cast<NSObject> ().ToArray ()));
		}

		internal static void Select (IListView list, ListItemView row, bool pinned)
		{
			var state = StateOf (list);
			if (state.MultipleSelection.Count > 0) {
				state.MultipleSelection.Clear ();
				ReportSelection (list);
			}
			SelectItem (list, row.Item);
			Report (list, row.Item, pinned ? ListChange.SelectedPinned : ListChange.Selected);
		}

		internal static void ToggleInSelection (IListView list, ListItemView row)
		{
			var state = StateOf (list);
			if (state.MultipleSelection.Count == 0 && state.SelectedItem is not null && state.SelectedItem != row.Item)
				state.MultipleSelection.Add (state.SelectedItem);
			if (!state.MultipleSelection.Remove (row.Item))
				state.MultipleSelection.Add (row.Item);
			ReportSelection (list);
		}

		internal static void Drag (IListView list, ListItemView source, ListItemView target)
		{
			var state = StateOf (list);
			NSObject content = state.MultipleSelection.Contains (source.Item)
				? NSArray.FromNSObjects (state.MultipleSelection.Where (item => IListItemStandIn.StateOf (item).Draggable).Cast<NSObject> ().ToArray ())
				: source.Item;
			Native.Send (state.Delegate, "contentWillDragged:into:", content, target.Item);
		}

		/// <summary>Edit > Select All while the list is in focus (the standard action on the responder chain).</summary>
		[Export ("selectAll:")]
		static void SelectAllAction (IListView self, NSObject sender) => SelectAll (self, true);

		/// <summary>Command-A (select true) or Escape (select false, clear true).</summary>
		public static void SelectAll (IListView list, bool select)
		{
			var state = StateOf (list);
			Native.Send (state.Delegate, "selectAll:clear:", select, !select);
		}

		/// <summary>A click on a column header: the delegate sorts (lists without manual sorting ask the model).</summary>
		public static void SortBy (IListView list, int column)
		{
			var state = StateOf (list);
			state.SortAscending = state.SortColumn != column || !state.SortAscending;
			state.SortColumn = column;
			Native.Send (state.Delegate, "sortingDidChange:ascending:", column, state.SortAscending);
		}

		/// <summary>Scrolling to the last row (more rows may be loaded).</summary>
		public static void ScrollToEnd (IListView list) => Native.Send (StateOf (list).Delegate, "viewDidScrollToEnd");

		/// <summary>The person resized or reordered columns; the delegate reads tableColumns back.</summary>
		public static void ColumnsChanged (IListView list) => Native.Send (StateOf (list).Delegate, "tableColumnsWereChanged");
	}
}
