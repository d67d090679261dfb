using CoreFoundation;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;
using ObjCRuntime;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
    [Register("AboutDialogAdapter")]
    [RequiresUnreferencedCode("Trimming is not supported, app will fail at runtime.")]
    public class AboutDialogAdapter : NSObject, IAboutDialogAdapter
    {
        private readonly AboutDialogViewModel viewModel;
        private string appName;
        private string version;

        public string AppName => appName;

        public string Version => version;

        /// <summary>
        /// Puts each sentence on its own line: "A. B." becomes "A.\nB.".
        /// </summary>
        public string Copyright => viewModel.Copyright.Replace(". ", ".\n");

        public string Eula => "https://www.vendor.example/msla";

        public string UserGuide => "https://docs.vendor.example/online-help/connection-manager/start.htm";

        public string ReleaseNotes => $"https://docs.vendor.example/online-help/connection-manager/release-notes/index.htm";

        [RequiresUnreferencedCode("Trimming is not supported, app will fail at runtime.")]
        public AboutDialogAdapter(AboutDialogViewModel viewModel)
        {
            this.viewModel = viewModel;

            var info = NSBundle.MainBundle.InfoDictionary;
            appName = info["CFBundleName"].ToString();
            var rawVersion = AppDelegate.AppVersion;
            // Wraps everything after the first hyphen in parentheses: "1.2.3-beta-2" becomes
            // "1.2.3 (beta-2)". A version with no hyphen stays unchanged.
            version = Regex.Replace(rawVersion, "-(.*)", " ($1)");
        }

        [RequiresUnreferencedCode("Trimming is not supported, app will fail at runtime.")]
        [Export("OnCancel")]
        public void OnCancel()
        {
            // If ExitCommand is null, cancelling does nothing.
            viewModel.ExitCommand?.Execute();
        }
    }
}
