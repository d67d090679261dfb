/*
 * Brings the current application to the front even when another app is active. SetForegroundWindow
 * has an empty body, so it has no effect for any process name.
 */
using AppKit;
using Dratanor.ConnectionManager.Common.Interfaces;

namespace Dratanor.ConnectionManager.Mac.Services
{
    public class ForegroundWindowManager : IForegroundWindowManager
    {
        public void SetForegroundMainWindow()
        {
            NSRunningApplication.CurrentApplication.Activate(NSApplicationActivationOptions.ActivateIgnoringOtherApps);
        }

        public void SetForegroundWindow(string processName)
        {
        }
    }
}
