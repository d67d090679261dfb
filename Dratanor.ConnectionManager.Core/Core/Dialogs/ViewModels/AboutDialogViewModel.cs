using System;
using System.Reflection;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// The About box: product, version (the application bundle's) and copyright.
    /// </summary>
    public class AboutDialogViewModel : DialogViewModelBase<DummyRequest, BoolDialogResponse>
    {
        public AboutDialogViewModel(IAppSettings appSettings)
        {
            ExitCommand = new MvxCommand(Exit);
            Version = appSettings.AppVersion;
            var copyright = typeof(AboutDialogViewModel).Assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
            Copyright = string.IsNullOrEmpty(copyright) ? $"Copyright © {DateTime.Now.Year} Dratanor. All rights reserved." : copyright;
        }

        public string Version { get; }

        public string Copyright { get; }

        public IMvxCommand ExitCommand { get; }

        private void Exit()
        {
            CloseWithResponse(new BoolDialogResponse(true));
        }
    }

    /// <summary>
    /// "What's new", shown once at the first start of a new version; the request says whether the
    /// application was upgraded.
    /// </summary>
    public class AboutUpgradeDialogViewModel : DialogViewModelBase<bool, BoolDialogResponse>
    {
        public AboutUpgradeDialogViewModel()
        {
            ContinueCommand = new MvxCommand(() => CloseWithResponse(new BoolDialogResponse(true)));
        }

        public IMvxCommand ContinueCommand { get; }
    }
}
