// Stands in for AppKit.NSControl, NSCell, NSTextFieldCell, NSTextField, NSSecureTextField, NSButton,
// NSPopUpButton, NSImageView, NSBox, NSScroller, NSScrollView, NSSplitView, NSTableView and
// NSTableColumn of Apple's platform assembly: controls that keep their values, titles, targets
// and actions; a click sends the action to the target the way AppKit does.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
    [Register ("NSCell", true)]
    public class NSCell : NSObject
    {
        public virtual NSLineBreakMode LineBreakMode { get; set; }

        public virtual bool UsesSingleLineMode { get; set; }

        public virtual bool Wraps { get; set; }

        public virtual bool Scrollable { get; set; }

        public virtual bool Truncates { get; set; }

        public virtual string Title { get; set; }

        public virtual string StringValue { get; set; } = string.Empty;
    }

    [Register ("NSTextFieldCell", true)]
    public class NSTextFieldCell : NSCell
    {
        public virtual string PlaceholderString { get; set; }
    }

    [Register ("NSControl", true)]
    public class NSControl : NSView
    {
        NSCell cell;

        public NSControl ()
        {
        }

        public NSControl (CGRect frameRect) : base (frameRect)
        {
        }

        protected NSControl (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSControl (NativeHandle handle) : base (handle)
        {
        }

        public virtual NSCell Cell {
            get => cell ??= CreateCell ();
            set => cell = value;
        }

        internal virtual NSCell CreateCell () => new NSCell ();

        public virtual Selector Action { get; set; }

        public virtual NSObject Target { get; set; }

        public virtual NSTextAlignment Alignment { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public virtual NSFont Font { get; set; }

        public virtual NSLineBreakMode LineBreakMode {
            get => Cell.LineBreakMode;
            set => Cell.LineBreakMode = value;
        }

        public virtual string StringValue {
            get => Cell.StringValue ?? string.Empty;
            set => Cell.StringValue = value ?? string.Empty;
        }

        public virtual int IntValue {
            get => int.TryParse (StringValue, out var number) ? number : 0;
            set => StringValue = value.ToString ();
        }

        public virtual double DoubleValue {
            get => double.TryParse (StringValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var number) ? number : 0;
            set => StringValue = value.ToString (System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Attributes are dropped: the getter builds a plain string from StringValue each time and
        /// the setter keeps only the text, where AppKit keeps the attributes.
        /// </summary>
        public virtual NSAttributedString AttributedStringValue {
            get => new NSAttributedString (StringValue);
            set => StringValue = value?.Value ?? string.Empty;
        }

        public event EventHandler Activated;

        /// <summary>Sends the control's action: the Activated event, then the action selector to the target (or up the responder chain).</summary>
        public virtual bool SendAction (Selector theAction, NSObject theTarget)
        {
            // Activated handlers and the action both run here. In the platform assembly,
            // subscribing to Activated replaces Target and Action with its own dispatcher, so a
            // separately set action is not sent as well.
            Activated?.Invoke (this, EventArgs.Empty);
            if (theAction is null)
                return Activated is not null;
            return NSApplication.SharedApplication.SendAction (theAction, theTarget, this);
        }

        public virtual void PerformClick (NSObject sender)
        {
            if (Enabled)
                SendAction (Action, Target);
        }
    }

    [Register ("NSTextField", true)]
    public class NSTextField : NSControl
    {
        public NSTextField ()
        {
        }

        public NSTextField (CGRect frameRect) : base (frameRect)
        {
        }

        protected NSTextField (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSTextField (NativeHandle handle) : base (handle)
        {
        }

        internal override NSCell CreateCell () => new NSTextFieldCell ();

        public new virtual NSTextFieldCell Cell {
            get => (NSTextFieldCell) base.Cell;
            set => base.Cell = value;
        }

        public static NSTextField CreateLabel (string stringValue) => new NSTextField { StringValue = stringValue, Editable = false, Selectable = false, Bordered = false, DrawsBackground = false };

        public virtual bool Bordered { get; set; } = true;

        public virtual bool Bezeled { get; set; } = true;

        public virtual bool DrawsBackground { get; set; } = true;

        public virtual bool Editable { get; set; } = true;

        public virtual bool Selectable { get; set; } = true;

        public virtual nint MaximumNumberOfLines { get; set; }

        public virtual nfloat PreferredMaxLayoutWidth { get; set; }

        public virtual string PlaceholderString {
            get => Cell.PlaceholderString;
            set => Cell.PlaceholderString = value;
        }

        public virtual NSColor TextColor { get; set; }

        public virtual NSColor BackgroundColor { get; set; }

        public virtual NSObject WeakDelegate { get; set; }

        public virtual INSTextFieldDelegate Delegate {
            get => WeakDelegate as INSTextFieldDelegate;
            set => WeakDelegate = value as NSObject;
        }

        /// <summary>Types text into the field the way a person would: the value changes and the delegate hears controlTextDidChange:.</summary>
        public void TypeText (string text)
        {
            StringValue = text;
            var notification = new NSNotification (new NSString ("NSControlTextDidChangeNotification"), this, null);
            NotifyDelegate ("controlTextDidChange:", notification);
            NSNotificationCenter.DefaultCenter.PostNotification (notification);
        }

        /// <summary>Ends editing: the delegate hears controlTextDidEndEditing:.</summary>
        public void EndEditing ()
        {
            var notification = new NSNotification (new NSString ("NSControlTextDidEndEditingNotification"), this, null);
            NotifyDelegate ("controlTextDidEndEditing:", notification);
            NSNotificationCenter.DefaultCenter.PostNotification (notification);
        }

        void NotifyDelegate (string selector, NSNotification notification)
        {
            var target = WeakDelegate;
            if (target is not null && Runtime.RespondsToSelector (target, selector))
                Runtime.SendVoid (target.Handle, Selector.GetHandle (selector), notification.Handle);
        }
    }

    [Register ("NSSecureTextField", true)]
    public class NSSecureTextField : NSTextField
    {
        public NSSecureTextField ()
        {
        }

        public NSSecureTextField (CGRect frameRect) : base (frameRect)
        {
        }
    }

    [Register ("NSSearchField", true)]
    public class NSSearchField : NSTextField
    {
        public NSSearchField ()
        {
        }

        public NSSearchField (CGRect frameRect) : base (frameRect)
        {
        }
    }

    [Register ("NSButton", true)]
    public class NSButton : NSControl
    {
        public NSButton ()
        {
        }

        public NSButton (CGRect frameRect) : base (frameRect)
        {
        }

        protected NSButton (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSButton (NativeHandle handle) : base (handle)
        {
        }

        /// <summary>
        /// Bezel style and button type keep their zero defaults here, where AppKit's
        /// buttonWithTitle:target:action: makes a rounded push button.
        /// </summary>
        public static NSButton CreateButton (string title, NSObject target, Selector action) => new NSButton { Title = title, Target = target, Action = action };

        public static NSButton CreateCheckbox (string title, NSObject target, Selector action) => new NSButton { Title = title, Target = target, Action = action, ButtonType = NSButtonType.Switch };

        public virtual string Title { get; set; } = string.Empty;

        public virtual NSImage Image { get; set; }

        public virtual NSImage AlternateImage { get; set; }

        public virtual bool Bordered { get; set; } = true;

        public virtual NSBezelStyle BezelStyle { get; set; }

        public virtual NSButtonType ButtonType { get; set; }

        public virtual void SetButtonType (NSButtonType aType) => ButtonType = aType;

        public virtual NSCellStateValue State { get; set; }

        public virtual string KeyEquivalent { get; set; } = string.Empty;

        public virtual NSColor ContentTintColor { get; set; }

        public virtual NSAttributedString AttributedTitle {
            get => new NSAttributedString (Title);
            set => Title = value?.Value ?? string.Empty;
        }

        /// <summary>A click: a toggle or check box changes state, then the action goes out.</summary>
        public override void PerformClick (NSObject sender)
        {
            if (!Enabled)
                return;
            if (ButtonType == NSButtonType.Switch || ButtonType == NSButtonType.PushOnPushOff || ButtonType == NSButtonType.Toggle || ButtonType == NSButtonType.OnOff)
                State = State == NSCellStateValue.On ? NSCellStateValue.Off : NSCellStateValue.On;
            else if (ButtonType == NSButtonType.Radio)
                State = NSCellStateValue.On;
            SendAction (Action, Target);
        }
    }

    [Register ("NSPopUpButton", true)]
    public class NSPopUpButton : NSButton
    {
        NSMenu menu = new NSMenu ();
        nint selectedIndex = -1;

        public NSPopUpButton ()
        {
        }

        public NSPopUpButton (CGRect buttonFrame, bool pullsDown) : base (buttonFrame)
        {
            PullsDown = pullsDown;
        }

        protected NSPopUpButton (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSPopUpButton (NativeHandle handle) : base (handle)
        {
        }

        public virtual bool PullsDown { get; set; }

        public virtual NSMenu Menu {
            get => menu;
            set => menu = value ?? new NSMenu ();
        }

        /// <summary>
        /// A title already in the menu is added a second time here, while AppKit's
        /// addItemWithTitle: first removes the item with that title. The first item added becomes
        /// selected.
        /// </summary>
        public virtual void AddItem (string title)
        {
            menu.AddItem (new NSMenuItem (title));
            if (selectedIndex < 0)
                selectedIndex = 0;
        }

        public virtual void AddItems (string [] itemTitles)
        {
            foreach (var title in itemTitles ?? Array.Empty<string> ())
                AddItem (title);
        }

        public virtual void RemoveAllItems ()
        {
            menu.RemoveAllItems ();
            selectedIndex = -1;
        }

        public virtual NSMenuItem [] Items () => menu.Items;

        public virtual string [] ItemTitles () => menu.Items.Select (item => item.Title).ToArray ();

        public virtual nint ItemCount => menu.Count;

        public virtual NSMenuItem ItemAtIndex (nint index) => menu.ItemAt (index);

        public virtual nint IndexOfSelectedItem => selectedIndex < menu.Count ? selectedIndex : -1;

        public virtual NSMenuItem SelectedItem => IndexOfSelectedItem < 0 ? null : menu.ItemAt (IndexOfSelectedItem);

        public virtual string TitleOfSelectedItem => SelectedItem?.Title;

        public override string Title {
            get => TitleOfSelectedItem ?? base.Title;
            set => base.Title = value;
        }

        public override string StringValue {
            get => TitleOfSelectedItem ?? string.Empty;
            set => SelectItem (value);
        }

        public virtual void SelectItem (nint index) => selectedIndex = index >= 0 && index < menu.Count ? index : -1;

        public virtual void SelectItem (string title) => selectedIndex = menu.Items.ToList ().FindIndex (item => item.Title == title);

        public virtual void SelectItem (NSMenuItem item) => selectedIndex = Array.IndexOf (menu.Items, item);

        public virtual bool SelectItemWithTag (nint tag)
        {
            selectedIndex = menu.Items.ToList ().FindIndex (item => item.Tag == tag);
            return selectedIndex >= 0;
        }

        /// <summary>Chooses an item the way a person would: it becomes selected and the action goes out.</summary>
        public void ChooseItem (nint index)
        {
            if (!Enabled)
                return;
            SelectItem (index);
            SendAction (Action, Target);
        }
    }

    [Register ("NSImageView", true)]
    public class NSImageView : NSControl
    {
        public NSImageView ()
        {
        }

        public NSImageView (CGRect frameRect) : base (frameRect)
        {
        }

        protected NSImageView (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSImageView (NativeHandle handle) : base (handle)
        {
        }

        public static NSImageView FromImage (NSImage image) => new NSImageView { Image = image };

        public virtual NSImage Image { get; set; }

        public virtual NSImageScale ImageScaling { get; set; }

        public virtual bool Editable { get; set; }
    }

    [Register ("NSBox", true)]
    public class NSBox : NSView
    {
        NSView contentView;

        // A box is made with its content view as its first subview, sized to the box.
        public NSBox ()
        {
            ContentView = new NSView (Bounds);
        }

        public NSBox (CGRect frameRect) : base (frameRect)
        {
            ContentView = new NSView (Bounds);
        }

        protected NSBox (NSObjectFlag t) : base (t)
        {
            ContentView = new NSView (Bounds);
        }

        protected internal NSBox (NativeHandle handle) : base (handle)
        {
            ContentView = new NSView (Bounds);
        }

        /// <summary>
        /// The content view always gets the full bounds, so ContentViewMargins, the title and the
        /// border take no room; AppKit insets the content view by the margins.
        /// </summary>
        public override CGRect Frame {
            get => base.Frame;
            set {
                base.Frame = value;
                if (contentView is not null)
                    contentView.Frame = Bounds;
            }
        }

        public virtual NSColor BorderColor { get; set; }

        public virtual NSBoxType BoxType { get; set; }

        public virtual CGSize ContentViewMargins { get; set; }

        public virtual nfloat CornerRadius { get; set; }

        public virtual nfloat BorderWidth { get; set; }

        public virtual NSColor FillColor { get; set; }

        public virtual string Title { get; set; } = string.Empty;

        public virtual bool Transparent { get; set; }

        public virtual NSView ContentView {
            get {
                if (contentView is null) {
                    contentView = new NSView (Bounds);
                    AddSubview (contentView);
                }
                return contentView;
            }
            set {
                contentView?.RemoveFromSuperview ();
                contentView = value;
                if (value is not null)
                    AddSubview (value);
            }
        }
    }

    [Register ("NSScroller", true)]
    public class NSScroller : NSControl
    {
        public NSScroller ()
        {
        }

        public NSScroller (CGRect frameRect) : base (frameRect)
        {
        }

        protected NSScroller (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSScroller (NativeHandle handle) : base (handle)
        {
        }

        public virtual double DoubleValueOfKnob { get; set; }

        public virtual nfloat KnobProportion { get; set; }
    }

    [Register ("NSClipView", true)]
    public class NSClipView : NSView
    {
        public NSClipView ()
        {
        }

        public NSClipView (CGRect frameRect) : base (frameRect)
        {
        }

        /// <summary>
        /// Setting this only stores the view; NSScrollView.DocumentView adds it as a subview.
        /// AppKit's clip view makes its document view a subview itself.
        /// </summary>
        public virtual NSView DocumentView { get; set; }

        public virtual void ScrollToPoint (CGPoint newOrigin) => Bounds = new CGRect (newOrigin, Bounds.Size);
    }

    [Register ("NSScrollView", true)]
    public class NSScrollView : NSView
    {
        NSView documentView;
        NSClipView contentView;

        public static readonly NSString DidEndLiveScrollNotification = new NSString ("NSScrollViewDidEndLiveScrollNotification");

        public static readonly NSString DidLiveScrollNotification = new NSString ("NSScrollViewDidLiveScrollNotification");

        public static readonly NSString WillStartLiveScrollNotification = new NSString ("NSScrollViewWillStartLiveScrollNotification");

        public NSScrollView ()
        {
        }

        public NSScrollView (CGRect frameRect) : base (frameRect)
        {
        }

        protected NSScrollView (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSScrollView (NativeHandle handle) : base (handle)
        {
        }

        /// <summary>The clip view fills the scroll view (it is tiled again at each new size).</summary>
        public override CGRect Frame {
            get => base.Frame;
            set {
                base.Frame = value;
                if (contentView is not null)
                    contentView.Frame = new CGRect (0, 0, value.Width, value.Height);
            }
        }

        public virtual NSClipView ContentView {
            get {
                if (contentView is null) {
                    contentView = new NSClipView (Bounds);
                    AddSubview (contentView);
                }
                return contentView;
            }
            set {
                contentView?.RemoveFromSuperview ();
                contentView = value;
                if (value is not null)
                    AddSubview (value);
            }
        }

        public virtual NSView DocumentView {
            get => documentView;
            set {
                documentView?.RemoveFromSuperview ();
                documentView = value;
                ContentView.DocumentView = value;
                if (value is not null)
                    ContentView.AddSubview (value);
            }
        }

        public virtual bool AutohidesScrollers { get; set; }

        public virtual bool DrawsBackground { get; set; } = true;

        public virtual NSColor BackgroundColor { get; set; }

        /// <summary>
        /// Turning a scroller on creates none here, so HorizontalScroller and VerticalScroller stay
        /// null until assigned; AppKit makes the scroller when the flag is set.
        /// </summary>
        public virtual bool HasHorizontalScroller { get; set; }

        public virtual bool HasVerticalScroller { get; set; }

        public virtual NSScrollElasticity HorizontalScrollElasticity { get; set; }

        public virtual NSScrollElasticity VerticalScrollElasticity { get; set; }

        public virtual NSScroller HorizontalScroller { get; set; }

        public virtual NSScroller VerticalScroller { get; set; }

        public virtual CGSize ContentSize => Bounds.Size;

        public virtual CGRect DocumentVisibleRect => new CGRect (ContentView.Bounds.Location, ContentSize);

        /// <summary>Scrolls to a point the way a person would: live-scroll and end-of-scroll notifications go out.</summary>
        public void ScrollTo (CGPoint point)
        {
            ContentView.ScrollToPoint (point);
            NSNotificationCenter.DefaultCenter.PostNotificationName (DidLiveScrollNotification, this);
            NSNotificationCenter.DefaultCenter.PostNotificationName (DidEndLiveScrollNotification, this);
        }
    }

    [Register ("NSSplitView", true)]
    public class NSSplitView : NSView
    {
        readonly List<NSView> arrangedSubviews = new List<NSView> ();
        readonly Dictionary<nint, nfloat> dividerPositions = new Dictionary<nint, nfloat> ();

        public NSSplitView ()
        {
        }

        public NSSplitView (CGRect frameRect) : base (frameRect)
        {
        }

        protected NSSplitView (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSSplitView (NativeHandle handle) : base (handle)
        {
        }

        public virtual void AddArrangedSubview (NSView view)
        {
            arrangedSubviews.Add (view);
            AddSubview (view);
        }

        public virtual void RemoveArrangedSubview (NSView view) => arrangedSubviews.Remove (view);

        public virtual NSView [] ArrangedSubviews => arrangedSubviews.ToArray ();

        public virtual bool ArrangesAllSubviews { get; set; } = true;

        public virtual NSObject WeakDelegate { get; set; }

        public virtual INSSplitViewDelegate Delegate {
            get => WeakDelegate as INSSplitViewDelegate;
            set => WeakDelegate = value as NSObject;
        }

        public virtual NSSplitViewDividerStyle DividerStyle { get; set; } = NSSplitViewDividerStyle.Thick;

        public virtual nfloat DividerThickness => DividerStyle == NSSplitViewDividerStyle.Thin ? 1 : 9;

        public virtual bool IsVertical { get; set; }

        /// <summary>
        /// The delegate hears splitViewDidResizeSubviews: directly. Unlike AppKit, nothing is
        /// posted to the notification center and no will-resize message goes out.
        /// </summary>
        public virtual void SetPositionOfDivider (nfloat position, nint dividerIndex)
        {
            dividerPositions [dividerIndex] = position;
            var views = ArrangesAllSubviews ? Subviews : ArrangedSubviews;
            if (dividerIndex + 1 < views.Length) {
                var first = views [dividerIndex];
                var second = views [dividerIndex + 1];
                if (IsVertical) {
                    first.Frame = new CGRect (first.Frame.X, first.Frame.Y, position - first.Frame.X, first.Frame.Height);
                    var start = position + DividerThickness;
                    second.Frame = new CGRect (start, second.Frame.Y, second.Frame.Right - start, second.Frame.Height);
                } else {
                    first.Frame = new CGRect (first.Frame.X, first.Frame.Y, first.Frame.Width, position - first.Frame.Y);
                    var start = position + DividerThickness;
                    second.Frame = new CGRect (second.Frame.X, start, second.Frame.Width, second.Frame.Bottom - start);
                }
            }
            if (WeakDelegate is not null && Runtime.RespondsToSelector (WeakDelegate, "splitViewDidResizeSubviews:"))
                Runtime.SendVoid (WeakDelegate.Handle, Selector.GetHandle ("splitViewDidResizeSubviews:"), new NSNotification (new NSString ("NSSplitViewDidResizeSubviewsNotification"), this, null).Handle);
        }

        public nfloat PositionOfDivider (nint dividerIndex) => dividerPositions.TryGetValue (dividerIndex, out var position) ? position : 0;

        /// <summary>
        /// Does nothing here; AppKit resizes the subviews to fill the split view along its axis.
        /// </summary>
        public virtual void AdjustSubviews ()
        {
        }
    }

    [Register ("NSTableColumn", true)]
    public class NSTableColumn : NSObject
    {
        public NSTableColumn ()
        {
        }

        public NSTableColumn (string identifier)
        {
            Identifier = identifier;
        }

        public virtual string Identifier { get; set; }

        public virtual string Title { get; set; } = string.Empty;

        public virtual nfloat Width { get; set; } = 100;

        public virtual nfloat MinWidth { get; set; } = 10;

        public virtual nfloat MaxWidth { get; set; } = 100000;

        public virtual bool Hidden { get; set; }
    }

    [Register ("NSTableView", true)]
    public class NSTableView : NSControl
    {
        readonly List<NSTableColumn> columns = new List<NSTableColumn> ();

        public NSTableView ()
        {
        }

        public NSTableView (CGRect frameRect) : base (frameRect)
        {
        }

        protected NSTableView (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSTableView (NativeHandle handle) : base (handle)
        {
        }

        public virtual NSColor GridColor { get; set; } = NSColor.Grid;

        public virtual NSTableViewGridStyle GridStyleMask { get; set; }

        public virtual NSTableColumn [] TableColumns () => columns.ToArray ();

        public virtual void AddColumn (NSTableColumn tableColumn) => columns.Add (tableColumn);

        public virtual void RemoveColumn (NSTableColumn tableColumn) => columns.Remove (tableColumn);

        public virtual nint SelectedRow { get; protected set; } = -1;

        public virtual NSIndexSet SelectedRows { get; protected set; } = new NSIndexSet ();

        /// <summary>
        /// SelectedRow becomes the highest selected index. With rows 2 and 5 selected, extending by
        /// row 1 gives 5 here, where AppKit gives 1, the last row added. Unlike AppKit, neither
        /// this method nor DeselectAll posts a selection-did-change notification.
        /// </summary>
        public virtual void SelectRows (NSIndexSet indexes, bool byExtendingSelection)
        {
            var set = new NSMutableIndexSet ();
            if (byExtendingSelection)
                set.Add (SelectedRows);
            if (indexes is not null)
                set.Add (indexes);
            SelectedRows = set;
            SelectedRow = set.Count == 0 ? -1 : (nint) set.LastIndex;
        }

        public virtual void DeselectAll (NSObject sender)
        {
            SelectedRows = new NSIndexSet ();
            SelectedRow = -1;
        }

        /// <summary>
        /// Does nothing here; AppKit asks its data source for the rows again.
        /// </summary>
        public virtual void ReloadData ()
        {
        }

        public virtual nfloat RowHeight { get; set; } = 17;

        public virtual bool HeaderViewHidden { get; set; }
    }
}
