// Stands in for the plumbing shared by the app's two native frameworks: sending a selector to an
// app object the way the frameworks call their delegates, per-object state kept beside bound
// objects, and the target that AppKit controls built by the frameworks send their actions to.
using System;
using System.Runtime.CompilerServices;
using AppKit;
using Foundation;
using ObjCRuntime;

namespace NativeFrameworks
{
	/// <summary>Messages from the frameworks to the app's objects, through the runtime stand-in.</summary>
	static class Native
	{
		public static bool Responds (NSObject target, string selector) => target is not null && Runtime.RespondsToSelector (target, selector);

		/// <summary>Sends selector to target when target implements it (a delegate's optional method).</summary>
		public static void Send (NSObject target, string selector, params object [] args)
		{
			if (Responds (target, selector))
				Runtime.SendVoid (target.Handle, Selector.GetHandle (selector), args);
		}

		/// <summary>Sends selector and reads its result; fallback when target does not implement it.</summary>
		public static T Ask<T> (NSObject target, string selector, T fallback, params object [] args)
		{
			if (!Responds (target, selector))
				return fallback;
			return Runtime.Send<T> (target.Handle, Selector.GetHandle (selector), args);
		}

		public static string Text (NSObject value) => value?.ToString ();

		/// <summary>State kept for a bound object (the object's own storage on the native side).</summary>
		public static T StateOf<T> (ConditionalWeakTable<NSObject, T> table, NSObject self) where T : class, new ()
		{
			return table.GetValue (self, _ => new T ());
		}

		/// <summary>Wires an AppKit control so that using it runs handler (a native control's internal action).</summary>
		public static void OnAction (NSControl control, Action<NSControl> handler)
		{
			ActionTarget.Shared.Handlers.AddOrUpdate (control, handler);
			control.Target = ActionTarget.Shared;
			control.Action = new Selector (ActionTarget.Selector);
		}

		public static NSImage Image (string name) => string.IsNullOrEmpty (name) ? null : NSImage.ImageNamed (name);

		public static NSNumber Number (NSObject value)
		{
			switch (value) {
			case NSNumber number:
				return number;
			case NSString text:
				return long.TryParse (text.ToString (), out var integer) ? NSNumber.FromInt64 (integer) : null;
			default:
				return null;
			}
		}
	}

	/// <summary>The target of every control the frameworks build; it runs the handler registered for the sender.</summary>
	sealed class ActionTarget : NSObject
	{
		public const string Selector = "nativeControlAction:";

		public static readonly ActionTarget Shared = new ActionTarget ();

		public readonly ConditionalWeakTable<NSControl, Action<NSControl>> Handlers = new ConditionalWeakTable<NSControl, Action<NSControl>> ();

		[Export (Selector)]
		public void ControlAction (NSObject sender)
		{
			if (sender is NSControl control && Handlers.TryGetValue (control, out var handler))
				handler (control);
		}
	}
}
