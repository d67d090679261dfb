// Stands in for Foundation.NSObject of Apple's platform assembly: the root of every bound and
// managed Objective-C object. Each instance gets an opaque handle from the runtime stand-in's
// handle table at construction.
using System;
using System.Collections.Generic;
using System.Threading;
using ObjCRuntime;

namespace Foundation
{
    public enum NSObjectFlag
    {
        Empty,
    }

    /// <summary>Implemented by generated classes; the factory members of the real interface are not needed here.</summary>
    public interface INSObjectFactory
    {
    }

    public interface INSObjectProtocol : INativeObject
    {
    }

    [Register ("NSObject", true)]
    public class NSObject : INativeObject, INSObjectProtocol, IDisposable, IEquatable<NSObject>
    {
        NativeHandle handle;
        readonly Dictionary<string, Timer> pendingPerforms = new Dictionary<string, Timer> ();
        readonly int mainThreadRun = MainThread.Run;

        public NSObject ()
        {
            handle = Runtime.AllocateHandle (this);
        }

        protected NSObject (NSObjectFlag x)
        {
            handle = Runtime.AllocateHandle (this);
        }

        protected internal NSObject (NativeHandle handle)
        {
            this.handle = handle;
            Runtime.RegisterHandle (handle, this);
        }

        protected NSObject (NativeHandle handle, bool alloced) : this (handle)
        {
        }

        public NativeHandle Handle {
            get => handle;
            protected set => handle = value;
        }

        /// <summary>The send-super path is chosen by the Messaging entry point, so this is the object's own handle.</summary>
        public NativeHandle SuperHandle => handle;

        public virtual NativeHandle ClassHandle => Class.GetHandle (Runtime.GetRegisteredName (GetType ()));

        public bool IsDirectBinding { get; protected set; }

        /// <summary>Adopts the handle an init method returned; a nil result means the init failed.</summary>
        protected void InitializeHandle (NativeHandle handle, string initSelector)
        {
            if (handle == IntPtr.Zero)
                throw new Exception ($"Could not initialize an instance of the type '{GetType ().FullName}': the native '{initSelector}' method returned nil.");
            if (handle != this.handle) {
                Runtime.UnregisterHandle (this.handle, this);
                this.handle = handle;
                Runtime.RegisterHandle (handle, this);
            }
        }

        protected void InitializeHandle (NativeHandle handle)
        {
            InitializeHandle (handle, "init*");
        }

        protected void MarkDirty ()
        {
        }

        public virtual string Description => GetType ().Name;

        public virtual string DebugDescription => Description;

        public override string ToString () => Description;

        public virtual bool RespondsToSelector (Selector sel) => Runtime.RespondsToSelector (this, sel?.Name);

        public virtual NSObject ValueForKey (NSString key)
        {
            if (key is null)
                return null;
            var name = key.ToString ();
            var property = GetType ().GetProperty (name) ?? GetType ().GetProperty (char.ToUpperInvariant (name [0]) + name.Substring (1));
            if (property is not null) {
                var value = property.GetValue (this);
                return value as NSObject ?? (value is string s ? new NSString (s) : value is null ? null : NSObject.FromObject (value));
            }
            return Runtime.TryGetProperty (this, name, out var stored) ? Runtime.Lookup (Runtime.ToIntPtr (stored)) : null;
        }

        public virtual void SetValueForKey (NSObject value, NSString key)
        {
            Runtime.SetProperty (this, key.ToString (), value?.Handle ?? NativeHandle.Zero);
        }

        /// <summary>Wraps a managed value in the Foundation object that carries it (NSString, NSNumber, NSArray ...).</summary>
        public static NSObject FromObject (object obj)
        {
            switch (obj) {
            case null: return null;
            case NSObject nsobj: return nsobj;
            case string s: return new NSString (s);
            case bool b: return NSNumber.FromBoolean (b);
            case int i: return NSNumber.FromInt32 (i);
            case long l: return NSNumber.FromInt64 (l);
            case double d: return NSNumber.FromDouble (d);
            case float f: return NSNumber.FromFloat (f);
            case IntPtr p: return NSNumber.FromNInt (p);
            case Enum e: return NSNumber.FromInt64 (Convert.ToInt64 (e));
            case byte [] bytes: return NSData.FromArray (bytes);
            case System.Collections.IEnumerable items: {
                var list = new List<NSObject> ();
                foreach (var item in items)
                    list.Add (FromObject (item));
                return NSArray.FromNSObjects (list.ToArray ());
            }
            default: return new NSString (obj.ToString ());
            }
        }

        // ---- main thread --------------------------------------------------------------------

        public void InvokeOnMainThread (Action action)
        {
            if (!MainThread.IsStale (mainThreadRun))
                MainThread.Invoke (action);
        }

        public void BeginInvokeOnMainThread (Action action)
        {
            if (!MainThread.IsStale (mainThreadRun))
                MainThread.BeginInvoke (action);
        }

        public void InvokeOnMainThread (Selector sel, NSObject obj) => MainThread.Invoke (() => Runtime.SendVoid (Handle, sel.Handle, obj));

        public void BeginInvokeOnMainThread (Selector sel, NSObject obj) => MainThread.BeginInvoke (() => Runtime.SendVoid (Handle, sel.Handle, obj));

        // ---- perform selector ---------------------------------------------------------------

        public virtual NSObject PerformSelector (Selector sel) => Runtime.GetNSObject (Runtime.Send<NativeHandle> (Handle, sel.Handle));

        public virtual NSObject PerformSelector (Selector sel, NSObject obj) => Runtime.GetNSObject (Runtime.Send<NativeHandle> (Handle, sel.Handle, obj.GetHandle ()));

        /// <summary>Sends the selector with the argument after the delay, on the main thread.</summary>
        public virtual void PerformSelector (Selector sel, NSObject obj, double delay)
        {
            var key = sel.Name + "|" + obj.GetHandle ().ToString ();
            Timer timer = null;
            timer = new Timer (_ => {
                lock (pendingPerforms) {
                    if (!pendingPerforms.TryGetValue (key, out var current) || current != timer)
                        return;
                    pendingPerforms.Remove (key);
                }
                timer.Dispose ();
                MainThread.BeginInvoke (() => Runtime.SendVoid (Handle, sel.Handle, obj.GetHandle ()));
            });
            lock (pendingPerforms) {
                if (pendingPerforms.TryGetValue (key, out var previous))
                    previous.Dispose ();
                pendingPerforms [key] = timer;
            }
            timer.Change (TimeSpan.FromSeconds (Math.Max (0, delay)), Timeout.InfiniteTimeSpan);
        }

        public static void CancelPreviousPerformRequest (NSObject aTarget, Selector selector, NSObject argument)
        {
            if (aTarget is null)
                return;
            var key = selector?.Name + "|" + argument.GetHandle ().ToString ();
            lock (aTarget.pendingPerforms) {
                if (aTarget.pendingPerforms.TryGetValue (key, out var timer)) {
                    timer.Dispose ();
                    aTarget.pendingPerforms.Remove (key);
                }
            }
        }

        // ---- equality and disposal ----------------------------------------------------------

        public bool Equals (NSObject obj) => obj is not null && obj.handle == handle;

        public override bool Equals (object obj) => obj is NSObject other && Equals (other);

        public override int GetHashCode () => handle.GetHashCode ();

        public void Dispose ()
        {
            Dispose (true);
            GC.SuppressFinalize (this);
        }

        protected virtual void Dispose (bool disposing)
        {
            if (handle != IntPtr.Zero) {
                Runtime.UnregisterHandle (handle, this);
                handle = NativeHandle.Zero;
            }
        }
    }

    /// <summary>
    /// The main thread of the stand-in: the thread that first touches it. Until a run loop owns it,
    /// work sent to the main thread runs at once on the calling thread.
    /// </summary>
    public static class MainThread
    {
        static Action<Action> post;
        static Action<Action> send;

        /// <summary>Counts the run loops installed and removed: odd while a run loop runs, even between runs.</summary>
        public static int Run { get; private set; }

        /// <summary>
        /// An object made while an earlier run loop ran belongs to an application that has ended:
        /// what it sends to the main thread is dropped (a later Main in the process starts afresh).
        /// </summary>
        public static bool IsStale (int run) => (run & 1) == 1 && run != Run;

        /// <summary>Installed by the run loop: how to queue work on the main thread, and how to run it there and wait.</summary>
        public static void Install (Action<Action> postAction, Action<Action> sendAction)
        {
            post = postAction;
            send = sendAction;
            if ((Run & 1) == (postAction is null ? 1 : 0))
                Run++;
        }

        public static void Invoke (Action action)
        {
            if (action is null)
                return;
            if (send is not null)
                send (action);
            else
                action ();
        }

        public static void BeginInvoke (Action action)
        {
            if (action is null)
                return;
            if (post is not null)
                post (action);
            else
                action ();
        }
    }
}
