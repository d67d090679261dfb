using System;
using System.Reflection;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// The About box: product, version and copyright.
    /// </summary>
    public class AboutDialogViewModel : DialogViewModelBase<DummyRequest, BoolDialogResponse>
    {
        public AboutDialogViewModel()
        {
            ExitCommand = new MvxCommand(Exit);
            var assembly = typeof(AboutDialogViewModel).Assembly;
            Version = assembly.GetName().Version?.ToString();
            var copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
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
}
