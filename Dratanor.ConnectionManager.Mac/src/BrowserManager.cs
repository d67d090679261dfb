/*
 * Opens URLs in the system's default handler through NSWorkspace, on the main thread; login URLs
 * take the same path and the isPHCall flag has no effect.
 */
using System.ComponentModel.Design.Serialization;
using AppKit;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using MvvmCross;
using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.Logger;
using System.Threading.Tasks;

namespace Dratanor.ConnectionManager.Mac
{
        internal sealed class BrowserManager : Foundation.NSObject, Dratanor.ConnectionManager.Common.Interfaces.IBrowserManager
    {
        public void OpenUrl(string url)
        {
            InvokeOnMainThread(() =>
            {
                NSError ex;
                // Any launch error is written to ex and then dropped, so callers get no signal
                // that the open failed.
                NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl(url), NSWorkspaceLaunchOptions.Default, new NSDictionary(), out ex);
            });
        }

        public void OpenLoginUrl(string url, bool isPHCall = false)
        {
            OpenUrl(url);
        }

        public async Task RunExternalApplication(string app, string args)
        {
        }
    }
}
