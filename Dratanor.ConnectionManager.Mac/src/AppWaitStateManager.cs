/*
 * Puts the app into or out of a waiting state on the Cocoa main thread. ChangeState sets the
 * waiting flag on the main window and on each alert in AppPresenter.ActiveAlerts, and passes the
 * opposite flag to the app's active state. The two overrides call it directly when already on the
 * main thread, and otherwise hand it to the main thread.
 */
using AppKit;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using System.Threading.Tasks;

namespace Dratanor.ConnectionManager.Mac
{
    public class AppWaitStateManager : AppWaitStateManagerBase
    {
        public static void ChangeState(bool active)
        {
            AppDelegate.App.UpdateActiveState(!active);
            AppPresenter.MainWindow.Waiting = active;
            AppPresenter.ActiveAlerts.ForEach(alert => ((IWindow)alert.Alert).Waiting = active);
        }

        protected override async Task ActivateAppWaitStateOnTargetPlatform()
        {
            // Off the main thread, a pool task blocks in InvokeOnMainThread until ChangeState
            // finishes, so awaiting it returns only once the UI has changed.
            if (!NSThread.Current.IsMainThread)
            {
                await Task.Run(() =>
                {
                    NSRunLoop.Main.InvokeOnMainThread(() =>
                    {
                        ChangeState(true);
                    });
                });
            }
            else
            {
                ChangeState(true);
            }
        }

        protected override async Task DeactivateAppWaitStateOnTargetPlatform()
        {
            if (!NSThread.Current.IsMainThread)
            {
                await Task.Run(() =>
                {
                    NSRunLoop.Main.InvokeOnMainThread(() =>
                    {
                        ChangeState(false);
                    });
                });
            }
            else
            {
                ChangeState(false);
            }
        }
    }
}
