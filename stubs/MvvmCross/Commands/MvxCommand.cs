// Stands in for MvvmCross.Commands: IMvxCommand(<T>), IMvxAsyncCommand(<T>), MvxCommand(<T>) and
// MvxAsyncCommand(<T>).
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();

        void Execute();

        bool CanExecute();
    }

    public interface IMvxCommand<T> : IMvxCommand
    {
        void Execute(T parameter);

        bool CanExecute(T parameter);
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        bool IsRunning { get; }

        Task ExecuteAsync(object parameter = null);

        void Cancel();
    }

    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        bool IsRunning { get; }

        Task ExecuteAsync(T parameter);

        void Cancel();
    }

    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            // In this stub, handlers are held strongly and run at once on the calling thread.
            // MvvmCross's command helper holds them weakly by default and raises the event on the
            // main thread.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// An ICommand parameter becomes T; null (or a value of another type) becomes default(T).
        /// </summary>
        protected static T ToParameter<T>(object parameter)
        {
            // A parameter of any other type silently becomes default(T). MvvmCross's generic
            // commands try to convert the parameter to T first.
            return parameter is T typed ? typed : default;
        }
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public bool CanExecute()
        {
            return canExecute == null || canExecute();
        }

        public bool CanExecute(object parameter)
        {
            return CanExecute();
        }

        /// <summary>
        /// Runs only when CanExecute is true.
        /// </summary>
        public void Execute()
        {
            if (CanExecute())
            {
                execute();
            }
        }

        public void Execute(object parameter)
        {
            Execute();
        }
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public bool CanExecute(T parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public bool CanExecute()
        {
            return CanExecute(default(T));
        }

        public bool CanExecute(object parameter)
        {
            return CanExecute(ToParameter<T>(parameter));
        }

        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
            {
                execute(parameter);
            }
        }

        public void Execute()
        {
            Execute(default(T));
        }

        public void Execute(object parameter)
        {
            Execute(ToParameter<T>(parameter));
        }
    }

    /// <summary>
    /// Shared running/cancel logic. Unless concurrent executions are allowed, the command cannot
    /// execute while a run is in progress.
    /// </summary>
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly bool allowConcurrentExecutions;
        private readonly object sync = new object();
        private CancellationTokenSource cancellationTokenSource;
        private int runningCount;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            this.allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => runningCount > 0;

        public void Cancel()
        {
            lock (sync)
            {
                cancellationTokenSource?.Cancel();
            }
        }

        protected bool CanExecuteWhileRunning()
        {
            return allowConcurrentExecutions || runningCount == 0;
        }

        protected async Task Run(Func<CancellationToken, Task> action)
        {
            CancellationToken token;
            lock (sync)
            {
                if (runningCount == 0)
                {
                    cancellationTokenSource = new CancellationTokenSource();
                }
                runningCount++;
                token = cancellationTokenSource.Token;
            }
            RaiseCanExecuteChanged();
            try
            {
                await action(token).ConfigureAwait(true);
            }
            catch (OperationCanceledException) when (token.IsCancellationRequested)
            {
            }
            finally
            {
                lock (sync)
                {
                    runningCount--;
                    if (runningCount == 0)
                    {
                        cancellationTokenSource.Dispose();
                        cancellationTokenSource = null;
                    }
                }
                RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Synchronous Execute starts the run without waiting; a failure is logged and thrown again,
        /// so that it escapes to the caller's run loop.
        /// </summary>
        protected static async void Forget(Task task)
        {
            try
            {
                await task.ConfigureAwait(true);
            }
            catch (Exception exception)
            {
                MvxLogHost.Default.LogError(exception, "Async command failed");
                throw;
            }
        }
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        private readonly Func<CancellationToken, Task> execute;
        private readonly Func<bool> canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(execute == null ? null : (Func<CancellationToken, Task>)(_ => execute()), canExecute, allowConcurrentExecutions)
        {
        }

        public MvxAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public bool CanExecute()
        {
            return CanExecuteWhileRunning() && (canExecute == null || canExecute());
        }

        public bool CanExecute(object parameter)
        {
            return CanExecute();
        }

        public Task ExecuteAsync(object parameter = null)
        {
            return CanExecute() ? Run(execute) : Task.CompletedTask;
        }

        public void Execute()
        {
            Forget(ExecuteAsync());
        }

        public void Execute(object parameter)
        {
            Forget(ExecuteAsync(parameter));
        }
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>
    {
        private readonly Func<T, CancellationToken, Task> execute;
        private readonly Func<T, bool> canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(execute == null ? null : (Func<T, CancellationToken, Task>)((parameter, _) => execute(parameter)), canExecute, allowConcurrentExecutions)
        {
        }

        public MvxAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public bool CanExecute(T parameter)
        {
            return CanExecuteWhileRunning() && (canExecute == null || canExecute(parameter));
        }

        public bool CanExecute()
        {
            return CanExecute(default(T));
        }

        public bool CanExecute(object parameter)
        {
            return CanExecute(ToParameter<T>(parameter));
        }

        public Task ExecuteAsync(T parameter)
        {
            return CanExecute(parameter) ? Run(token => execute(parameter, token)) : Task.CompletedTask;
        }

        public void Execute(T parameter)
        {
            Forget(ExecuteAsync(parameter));
        }

        public void Execute()
        {
            Execute(default(T));
        }

        public void Execute(object parameter)
        {
            Execute(ToParameter<T>(parameter));
        }
    }
}
