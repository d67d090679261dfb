using System.Threading;
using System.Threading.Tasks;

namespace Dratanor.ConnectionManager.Core.Managers
{
    /// <summary>
    /// The application's busy state, shown while core works.
    /// </summary>
    public interface IAppWaitStateManager
    {
        bool IsInWaitState { get; }

        /// <summary>
        /// Enters the wait state (nested requests are counted).
        /// </summary>
        Task ActivateAppWaitState();

        /// <summary>
        /// Leaves one level of the wait state; the application is active again after the last.
        /// </summary>
        Task DeactivateAppWaitState();
    }

    /// <summary>
    /// Counts nested wait requests and calls the platform only when the state really changes: on
    /// the first activation and on the last deactivation.
    /// </summary>
    public abstract class AppWaitStateManagerBase : IAppWaitStateManager
    {
        private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);
        private int level;

        public bool IsInWaitState => Volatile.Read(ref level) > 0;

        public async Task ActivateAppWaitState()
        {
            await gate.WaitAsync().ConfigureAwait(false);
            try
            {
                level++;
                if (level == 1)
                {
                    await ActivateAppWaitStateOnTargetPlatform().ConfigureAwait(false);
                }
            }
            finally
            {
                gate.Release();
            }
        }

        public async Task DeactivateAppWaitState()
        {
            await gate.WaitAsync().ConfigureAwait(false);
            try
            {
                if (level == 0)
                {
                    return;
                }
                level--;
                if (level == 0)
                {
                    await DeactivateAppWaitStateOnTargetPlatform().ConfigureAwait(false);
                }
            }
            finally
            {
                gate.Release();
            }
        }

        protected abstract Task ActivateAppWaitStateOnTargetPlatform();

        protected abstract Task DeactivateAppWaitStateOnTargetPlatform();
    }
}
