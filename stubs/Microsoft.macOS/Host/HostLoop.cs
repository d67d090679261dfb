// Stands in for AppKit's main run loop (the event loop NSApplication runs on the main thread) and
// for the main-queue synchronization context of Apple's platform assembly: a queue of work run in
// order on the thread that called NSApplication.Main, nested for modal sessions.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using Foundation;

namespace AppKit
{
    /// <summary>The main-thread loop: work posted from any thread runs here, one item at a time.</summary>
    static class HostLoop
    {
        static readonly object sync = new object ();
        static readonly Queue<Action> queue = new Queue<Action> ();
        static readonly List<Exception> errors = new List<Exception> ();
        static readonly ManualResetEventSlim stopped = new ManualResetEventSlim (true);
        static readonly HostSynchronizationContext context = new HostSynchronizationContext ();
        static int ownerThreadId = -1;
        static int depth;
        static bool waiting;

        internal static bool IsRunning => Volatile.Read (ref ownerThreadId) >= 0;

        internal static bool IsOnLoopThread => Environment.CurrentManagedThreadId == Volatile.Read (ref ownerThreadId);

        /// <summary>Makes the calling thread the main thread: work for the main thread queues here from now on.</summary>
        internal static void Attach ()
        {
            lock (sync) {
                queue.Clear ();
                ownerThreadId = Environment.CurrentManagedThreadId;
            }
            stopped.Reset ();
            NSThread.MarkMainThread ();
            SynchronizationContext.SetSynchronizationContext (context);
            MainThread.Install (Post, Send);
        }

        /// <summary>The outermost loop has ended: work for the main thread runs on the calling thread again.</summary>
        internal static void Detach ()
        {
            MainThread.Install (null, null);
            lock (sync) {
                ownerThreadId = -1;
                queue.Clear ();
                Monitor.PulseAll (sync);
            }
            stopped.Set ();
        }

        internal static void Post (Action action)
        {
            if (action is null)
                return;
            lock (sync) {
                queue.Enqueue (action);
                Monitor.PulseAll (sync);
            }
        }

        /// <summary>Runs the action on the main thread and waits for it (at once when already there).</summary>
        internal static void Send (Action action)
        {
            if (action is null)
                return;
            if (!IsRunning || IsOnLoopThread) {
                action ();
                return;
            }
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim ();
            Post (() => {
                try {
                    action ();
                } catch (Exception e) {
                    error = ExceptionDispatchInfo.Capture (e);
                } finally {
                    done.Set ();
                }
            });
            WaitHandle.WaitAny (new [] { done.WaitHandle, stopped.WaitHandle });
            error?.Throw ();
        }

        /// <summary>Wakes the loop so that it checks whether it should end.</summary>
        internal static void Wake ()
        {
            lock (sync)
                Monitor.PulseAll (sync);
        }

        /// <summary>Runs queued work until <paramref name="done"/> says so; loops nest (modal sessions).</summary>
        internal static void Run (Func<bool> done)
        {
            depth++;
            try {
                while (!done ()) {
                    Action next = null;
                    lock (sync) {
                        if (queue.Count > 0) {
                            next = queue.Dequeue ();
                        } else {
                            waiting = true;
                            Monitor.Wait (sync, 250);
                            waiting = false;
                        }
                    }
                    if (next is not null)
                        RunOne (next);
                }
            } finally {
                depth--;
            }
        }

        static void RunOne (Action action)
        {
            if (SynchronizationContext.Current != context)
                SynchronizationContext.SetSynchronizationContext (context);
            try {
                action ();
            } catch (Exception e) {
                Report (e);
            }
        }

        /// <summary>An exception escaped work on the main loop: it is written to standard error, kept for tests and,
        /// as on a Mac where it goes back to native code, comes back as an Objective-C exception.</summary>
        internal static void Report (Exception e)
        {
            lock (errors)
                errors.Add (e);
            Console.Error.WriteLine ("unhandled exception on the main thread: " + e);
            ObjCRuntime.Runtime.RaiseObjectiveCException (e);
        }

        internal static Exception [] TakeErrors ()
        {
            lock (errors) {
                var result = errors.ToArray ();
                errors.Clear ();
                return result;
            }
        }

        /// <summary>True once the loop waits with nothing queued (checked from another thread).</summary>
        internal static bool IsIdle {
            get {
                lock (sync)
                    return !IsRunning || (waiting && queue.Count == 0);
            }
        }

        internal static int Depth => depth;
    }

    /// <summary>Continuations of awaits made on the main thread come back to the main loop.</summary>
    sealed class HostSynchronizationContext : SynchronizationContext
    {
        public override void Post (SendOrPostCallback d, object state) => HostLoop.Post (() => d (state));

        public override void Send (SendOrPostCallback d, object state) => HostLoop.Send (() => d (state));

        public override SynchronizationContext CreateCopy () => this;
    }
}
