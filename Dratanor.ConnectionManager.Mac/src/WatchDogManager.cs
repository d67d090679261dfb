/*
 * Implements IWatchDogManager by handing start and stop to the IProcessLauncher watchdog calls.
 */
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Mac.Native;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Localization;
using NLog;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Managers.Config;

namespace Dratanor.ConnectionManager.Mac
{
    public class WatchDogManager : IWatchDogManager
    {
        public Task Start()
        {
            IProcessLauncher.StartWatchDog();
            // Both methods do their work synchronously and return an already completed task.
            return Task.FromResult(true);
        }

        public Task Stop(bool stopWatchDogProcess)
        {
            IProcessLauncher.StopWatchDog();
            return Task.FromResult(true);
        }
    }
}
