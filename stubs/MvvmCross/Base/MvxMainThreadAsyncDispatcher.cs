// Stands in for MvvmCross's main-thread dispatching: IMvxMainThreadAsyncDispatcher and the base that
// platform dispatchers derive from.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
        bool IsOnMainThread { get; }

        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);

        Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true);
    }

    /// <summary>
    /// A platform supplies RequestMainThreadAction (queue on the main loop) and IsOnMainThread. The
    /// most recently created dispatcher is Instance.
    /// </summary>
    public abstract class MvxMainThreadAsyncDispatcher : IMvxMainThreadAsyncDispatcher
    {
        protected MvxMainThreadAsyncDispatcher()
        {
            Instance = this;
        }

        public static IMvxMainThreadAsyncDispatcher Instance { get; set; }

        public abstract bool IsOnMainThread { get; }

        /// <summary>
        /// Runs action on the main thread, now when already there, otherwise queued.
        /// </summary>
        public abstract bool RequestMainThreadAction(Action action, bool maskExceptions = true);

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            return ExecuteOnMainThreadAsync(() =>
            {
                action();
                return Task.CompletedTask;
            }, maskExceptions);
        }

        public Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            RequestMainThreadAction(async () =>
            {
                try
                {
                    await action().ConfigureAwait(true);
                    completion.TrySetResult(true);
                }
                catch (Exception exception)
                {
                    if (maskExceptions)
                    {
                        Microsoft.Extensions.Logging.LoggerExtensions.LogError(Logging.MvxLogHost.Default, exception, "Exception masked on the main thread");
                        completion.TrySetResult(false);
                    }
                    else
                    {
                        completion.TrySetException(exception);
                    }
                }
            }, false);
            return completion.Task;
        }

        /// <summary>
        /// Runs an action where exceptions are either logged (masked) or passed on.
        /// </summary>
        protected static void ExceptionMaskedAction(Action action, bool maskExceptions)
        {
            try
            {
                action();
            }
            catch (Exception exception) when (maskExceptions)
            {
                Microsoft.Extensions.Logging.LoggerExtensions.LogError(Logging.MvxLogHost.Default, exception, "Exception masked on the main thread");
            }
        }
    }
}
