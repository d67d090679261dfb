// Stands in for DialogProvider of the native "ConnectionManagerUI" framework: the window in which
// the app shows its dialog adapters (About, Notify, Error, ErrorSmart, WebBrowserError, Training,
// EnterText, CreateStorage, LauncherPromptField, SecretStepUpMfa, Connect, ConnectionDialog,
// Reconnecting), and the ComputerGroup a launcher prompt offers. One generic renderer, not a view per dialog: it reads the adapter's protocol (the
// [ProtocolMember]s of the binding interfaces the adapter implements) and shows its texts as
// labels, its URLs as links, the choices it offers (arrays) as labels listing them, its settable values as fields and check boxes, and its methods as
// buttons that send the adapter's selectors back. After each use the adapter is read again.
// SecretStepUpMfa's web view loads its page over HTTP and hands the page's answer (the token) back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;
using ObjCRuntime;

namespace NativeFrameworks
{
	[NativeClass ("DialogProvider")]
	public static class DialogProviderStandIn
	{
		[Export ("createWindow")]
		static NSWindow CreateWindow ()
		{
			return new NSWindow (new CGRect (0, 0, 520, 360), NSWindowStyle.Titled | NSWindowStyle.Closable, NSBackingStore.Buffered, false);
		}

		/// <summary>Fills the window from the adapter and shows it; waitUntilDone runs it modally until it closes.</summary>
		[Export ("showDialog::waitUntilDone:error:")]
		static bool ShowDialog (NSObject adapter, NSWindow window, bool waitUntilDone, IntPtr error)
		{
			var members = adapter.GetType ().GetInterfaces ()
				.SelectMany (type => type.GetCustomAttributes (typeof (ProtocolMemberAttribute), false).Cast<ProtocolMemberAttribute> ())
				.GroupBy (member => member.Selector).Select (group => group.First ()).ToList ();
			var items = new List<DialogItem> ();
			foreach (var member in members) {
				var item = DialogItem.For (adapter, member, members, () => Refresh (items));
				if (item is not null)
					items.Add (item);
			}
			var content = window.ContentView;
			nfloat y = content.Frame.Height - 40;
			foreach (var item in items) {
				item.Frame = new CGRect (20, y, content.Frame.Width - 40, 24);
				content.AddSubview (item);
				y -= 30;
			}
			Refresh (items);
			// A wizard's adapter is told of its interactor, which hears of changes the dialog did not make (a sign-in's answer).
			if (members.Any (member => member.Name == "Interactor" && member.PropertyType == typeof (IConnectionDialogInteractor)))
				Native.Send (adapter, "setInteractor:", new ConnectionDialogInteractorStandIn (() => Refresh (items)));
			var title = members.FirstOrDefault (member => member.Name is "Title" or "CaptionText" or "AppName");
			window.Title = title is null ? string.Empty : Native.Ask<string> (adapter, title.GetterSelector ?? title.Selector, null) ?? string.Empty;
			window.MakeKeyAndOrderFront (null);
			if (adapter is ISecretStepUpMfaAdapter)
				LoadStepUpPage (adapter, Native.Ask<string> (adapter, "stepUpMfaUrl", null));
			if (waitUntilDone) {
				var observer = NSNotificationCenter.DefaultCenter.AddObserver (new NSString ("NSWindowWillCloseNotification"), _ => NSApplication.SharedApplication.StopModal (), window);
				NSApplication.SharedApplication.RunModalForWindow (window);
				NSNotificationCenter.DefaultCenter.RemoveObserver (observer);
			}
			return true;
		}

		/// <summary>The step-up MFA web view: the page's answer (the platform token's JSON) goes to onTokenReceived:.</summary>
		static async void LoadStepUpPage (NSObject adapter, string url)
		{
			try {
				using var http = new System.Net.Http.HttpClient ();
				var page = await http.GetStringAsync (url);
				adapter.BeginInvokeOnMainThread (() => Native.Send (adapter, "onTokenReceived:", new NSString (page)));
			} catch (Exception exception) when (exception is System.Net.Http.HttpRequestException or System.Threading.Tasks.TaskCanceledException or UriFormatException) {
				Console.Error.WriteLine ("step-up page not loaded: " + exception.Message);
			}
		}

		/// <summary>Reads every value again (the adapter's view model may have changed them).</summary>
		static void Refresh (List<DialogItem> items)
		{
			foreach (var item in items)
				item.Read ();
		}
	}

	/// <summary>A group of the computers a launcher prompt offers: it keeps its name and computers.</summary>
	[NativeClass ("ComputerGroup")]
	public static class ComputerGroupStandIn
	{
		[Export ("initWithName:computers:")]
		static NSObject Init (ComputerGroup self, NSString name, NSArray computers)
		{
			// Copies: the caller releases what it passed.
			Runtime.SendVoid (self.Handle, Selector.GetHandle ("setName:"), new NSString (name?.ToString () ?? string.Empty));
			Runtime.SendVoid (self.Handle, Selector.GetHandle ("setComputers:"), NSArray.FromStrings (NSArray.StringArrayFromHandle (computers.GetHandle ())));
			return self;
		}
	}

	/// <summary>The native wizard's interactor: every change the adapter reports reads the dialog again.</summary>
	sealed class ConnectionDialogInteractorStandIn : NSObject, IConnectionDialogInteractor
	{
		readonly Action refresh;

		public ConnectionDialogInteractorStandIn (Action refresh)
		{
			this.refresh = refresh;
		}

		public void StepUpdated () => refresh ();

		public void ErrorsUpdated () => refresh ();

		public void TemplatesUpdated () => refresh ();
	}

	/// <summary>One member of an adapter's protocol as a control: label, link, textfield, secure, checkbox, button or list.</summary>
	public sealed class DialogItem : NSView, IConsoleControl
	{
		readonly NSObject adapter;
		readonly ProtocolMemberAttribute member;
		readonly Action changed;
		Func<string> title = () => string.Empty;
		Func<bool> visible = () => true;
		Func<bool> enabled = () => true;
		bool isEnabled = true;
		string value;
		bool on;
		string toggleSelector;

		DialogItem (NSObject adapter, ProtocolMemberAttribute member, string kind, Action changed) : base (new CGRect (0, 0, 480, 24))
		{
			this.adapter = adapter;
			this.member = member;
			this.changed = changed;
			Kind = kind;
		}

		public string Kind { get; }

		string Getter => member.GetterSelector ?? member.Selector;

		/// <summary>
		/// The control for a protocol member, or null for members the window does not show: a tag,
		/// values of other types, the captions of buttons and links (they title those), and a read-only flag.
		/// </summary>
		internal static DialogItem For (NSObject adapter, ProtocolMemberAttribute member, List<ProtocolMemberAttribute> members, Action changed)
		{
			string Text (string name)
			{
				var found = members.FirstOrDefault (other => other.IsProperty && other.Name == name);
				return found is null ? null : Native.Ask<string> (adapter, found.GetterSelector ?? found.Selector, null);
			}
			bool Has (string name) => members.Any (other => other.IsProperty && other.Name == name);

			if (!member.IsProperty) {
				var parameters = member.ParameterType ?? Array.Empty<Type> ();
				// A method that takes a list's item or a flag is the list's (below), not a field.
				if (parameters.Length == 1 && parameters [0] != typeof (string) && parameters [0] != typeof (SecStrHandle))
					return null;
				if (parameters.Length == 1)
					return new DialogItem (adapter, member, member.Name.Contains ("Password") ? "secure" : "textfield", changed) { title = () => Words (member.Name.StartsWith ("Set", StringComparison.Ordinal) ? member.Name.Substring (3) : member.Name) };
				// Only the "On…" methods are the user's actions; the others tell the adapter of changes.
				if (parameters.Length > 1 || !member.Name.StartsWith ("On", StringComparison.Ordinal))
					return null;
				// onConfirm is titled by ConfirmButtonName (onSave also by OkButtonText); a caption
				// that is there but empty hides the button.
				var verb = member.Name.StartsWith ("On", StringComparison.Ordinal) ? member.Name.Substring (2) : member.Name;
				var captions = new List<string> { verb + "ButtonName", verb + "ButtonText" };
				if (verb is "Save" or "Confirm")
					captions.Add ("OkButtonText");
				var caption = captions.FirstOrDefault (Has);
				var only = members.Count (other => !other.IsProperty && (other.ParameterType ?? Array.Empty<Type> ()).Length == 0) == 1;
				var fallback = verb == "Cancel" && only ? "Close" : Words (verb);
				// CanConnect, CanGoNext, CanFinish: the button is enabled while the adapter says so.
				var can = members.FirstOrDefault (other => other.IsProperty && other.PropertyType == typeof (bool) && (other.Name == "Can" + verb || other.Name == "CanGo" + verb));
				return new DialogItem (adapter, member, "button", changed) {
					title = () => caption is null ? fallback : Text (caption),
					visible = () => caption is null || !string.IsNullOrEmpty (Text (caption)),
					enabled = () => can is null || Native.Ask (adapter, can.GetterSelector, true),
				};
			}
			if (member.Name == "Tag" || member.Name.EndsWith ("ButtonName", StringComparison.Ordinal) || member.Name.EndsWith ("ButtonText", StringComparison.Ordinal) || member.Name is "LinkTitle" or "LinkText")
				return null;
			// Shown while ShowX (or XVisible) says so, where the adapter has one.
			var show = Has ("Show" + member.Name) ? "Show" + member.Name : member.Name + "Visible";
			Func<bool> shown = Has (show) ? () => Native.Ask (adapter, members.First (other => other.Name == show).GetterSelector, false) : () => true;
			// A flag the dialog keeps for itself (HasErrors, CreateButtonEnabled) is not shown.
			if (member.PropertyType == typeof (bool))
				return member.SetterSelector is null || member.Name.StartsWith ("Has", StringComparison.Ordinal) || member.Name.EndsWith ("Enabled", StringComparison.Ordinal) ? null : new DialogItem (adapter, member, "checkbox", changed) { title = () => Words (member.Name), visible = shown };
			// A step or kind shows as a label with its value's name.
			if (member.PropertyType.IsEnum)
				return new DialogItem (adapter, member, "label", changed) { title = () => Words (member.Name) + ": " + Words (Enum.GetName (member.PropertyType, Enum.ToObject (member.PropertyType, Native.Ask<long> (adapter, member.GetterSelector, 0))) ?? string.Empty) };
			// Checkable items (templates): a check box each, toggled through the method that takes one.
			var element = member.PropertyType.IsArray ? member.PropertyType.GetElementType () : null;
			var toggle = element is null ? null : members.FirstOrDefault (other => !other.IsProperty && other.ParameterType?.Length == 1 && other.ParameterType [0] == element);
			if (toggle is not null && element.GetProperty ("IsChecked") is not null)
				return new DialogItem (adapter, member, "list", changed) { title = () => Words (member.Name), toggleSelector = toggle.Selector };
			// Choices offered (sites, groups of computers): a label that lists them; the value chosen is typed into its field.
			if (element == typeof (string) || element == typeof (ComputerGroup))
				return new DialogItem (adapter, member, "label", changed) { title = () => Words (member.Name) + ": " + Choices (Native.Ask<object> (adapter, member.GetterSelector ?? member.Selector, null)) };
			if (member.PropertyType != typeof (string))
				return null;
			if (member.SetterSelector is not null && !member.Name.EndsWith ("Message", StringComparison.Ordinal))
				return new DialogItem (adapter, member, "textfield", changed) { title = () => Words (member.Name) };
			var linkTitle = member.Name switch { "LinkURL" => "LinkTitle", "Link" => "LinkText", _ => null };
			var item = new DialogItem (adapter, member, "label", changed) { visible = () => shown () && !string.IsNullOrEmpty (Native.Ask<string> (adapter, member.GetterSelector ?? member.Selector, null)) };
			item.title = () => item.IsLink ? (linkTitle is null ? Words (member.Name) : Text (linkTitle) ?? Words (member.Name)) : item.value;
			return item;
		}

		/// <summary>The items of an array: strings as they are, an object as its Name and its Computers ("Lab: a, b").</summary>
		static string Choices (object items)
		{
			string One (object item) => item is string text ? text : string.Join (": ", new [] {
				item?.GetType ().GetProperty ("Name")?.GetValue (item) as string,
				string.Join (", ", item?.GetType ().GetProperty ("Computers")?.GetValue (item) as string [] ?? Array.Empty<string> ()) }.Where (part => !string.IsNullOrEmpty (part)));
			return string.Join ("; ", (items as Array)?.Cast<object> ().Select (One) ?? Enumerable.Empty<string> ());
		}

		static string Words (string name) => Regex.Replace (name, "(?<=[a-z])(?=[A-Z])", " ");

		bool IsLink => Kind == "label" && Uri.TryCreate (value, UriKind.Absolute, out var uri) && (uri.Scheme == "http" || uri.Scheme == "https");

		/// <summary>Reads the member's value from the adapter and shows or hides the control.</summary>
		internal void Read ()
		{
			if (member.IsProperty && member.PropertyType == typeof (bool))
				on = Native.Ask (adapter, Getter, false);
			else if (member.IsProperty)
				value = Native.Ask<string> (adapter, Getter, null);
			Hidden = !visible ();
			isEnabled = enabled ();
		}

		public string ConsoleKind => IsLink ? "link" : Kind;

		public string ConsoleTitle => title () ?? string.Empty;

		public string ConsoleValue => Kind switch {
			"checkbox" => on ? "on" : "off",
			"textfield" => value ?? string.Empty,
			"secure" => new string ('•', value?.Length ?? 0),
			_ => string.Empty,
		};

		public bool ConsoleEnabled => isEnabled;

		/// <summary>A button sends its selector, a link opens its URL, a check box sends the other state.</summary>
		public void ConsoleClick ()
		{
			if (IsLink)
				NSWorkspace.SharedWorkspace.OpenUrl (new NSUrl (value));
			else if (Kind == "button")
				Native.Send (adapter, member.Selector);
			else if (Kind == "checkbox")
				Native.Send (adapter, member.SetterSelector, !on);
			else
				return;
			changed ();
		}

		/// <summary>A field hands the text to the adapter: a value through its setter, a method as its argument.</summary>
		public void ConsoleType (string text)
		{
			if (Kind is not ("textfield" or "secure"))
				throw new HeadlessConsole.ConsoleException ("a " + ConsoleKind + " takes no text");
			if (!member.IsProperty && member.ParameterType [0] == typeof (SecStrHandle))
				SendSecret (text);
			else
				Native.Send (adapter, member.IsProperty ? member.SetterSelector : member.Selector, new NSString (text));
			if (!member.IsProperty)
				value = text;
			// The dialog tells the adapter after every change of a field.
			Native.Send (adapter, "stateChanged");
			changed ();
		}

		/// <summary>A secret is handed over in unmanaged memory, wiped and freed once the adapter has it.</summary>
		void SendSecret (string text)
		{
			var bytes = Encoding.UTF8.GetBytes (text);
			var pointer = Marshal.AllocHGlobal (Math.Max (1, bytes.Length));
			try {
				Marshal.Copy (bytes, 0, pointer, bytes.Length);
				using var handle = new SecStrHandle (pointer, bytes.Length);
				Native.Send (adapter, member.Selector, handle);
			} finally {
				Marshal.Copy (new byte [bytes.Length], 0, pointer, bytes.Length);
				Marshal.FreeHGlobal (pointer);
			}
		}

		public IEnumerable<NSObject> ConsoleChildren => Kind == "list"
			? (Native.Ask<NSObject []> (adapter, Getter, null) ?? Array.Empty<NSObject> ()).Select (item => (NSObject) new CheckableItem (adapter, item, toggleSelector, changed))
			: Array.Empty<NSObject> ();
	}

	/// <summary>An item of a list of checkable items: a click sends a copy with the other state to the adapter's toggle method.</summary>
	sealed class CheckableItem : NSObject, IConsoleControl
	{
		readonly NSObject adapter;
		readonly NSObject item;
		readonly string toggleSelector;
		readonly Action changed;

		public CheckableItem (NSObject adapter, NSObject item, string toggleSelector, Action changed)
		{
			this.adapter = adapter;
			this.item = item;
			this.toggleSelector = toggleSelector;
			this.changed = changed;
		}

		bool IsChecked => (bool) item.GetType ().GetProperty ("IsChecked").GetValue (item);

		public string ConsoleKind => "checkbox";

		public string ConsoleTitle => item.GetType ().GetProperty ("Name")?.GetValue (item) as string ?? string.Empty;

		public string ConsoleValue => IsChecked ? "on" : "off";

		public bool ConsoleEnabled => true;

		public void ConsoleClick ()
		{
			var copy = (NSObject) Activator.CreateInstance (item.GetType ());
			foreach (var property in item.GetType ().GetProperties ().Where (property => property.CanWrite && property.DeclaringType == item.GetType ()))
				property.SetValue (copy, property.Name == "IsChecked" ? !IsChecked : property.GetValue (item));
			Native.Send (adapter, toggleSelector, copy);
			changed ();
		}

		public void ConsoleType (string text) => throw new HeadlessConsole.ConsoleException ("a checkbox takes no text");

		public IEnumerable<NSObject> ConsoleChildren => Array.Empty<NSObject> ();
	}
}
