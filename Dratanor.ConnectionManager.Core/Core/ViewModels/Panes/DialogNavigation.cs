using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// Opens the dialog view model of a command by its type name, when that dialog is part of the
    /// application. Commands whose dialog is not there cannot execute.
    /// </summary>
    public static class DialogNavigation
    {
        public const string DialogNamespace = "Dratanor.ConnectionManager.Core.Dialogs.ViewModels.";

        public static Type Find(string dialogViewModelName)
        {
            return typeof(DialogNavigation).Assembly.GetType(DialogNamespace + dialogViewModelName);
        }

        public static bool IsAvailable(string dialogViewModelName)
        {
            return Find(dialogViewModelName) != null;
        }

        /// <summary>
        /// A command of a later part that opens a dialog: it opens the dialog view model when the
        /// application has it, and cannot execute otherwise.
        /// </summary>
        public static IMvxCommand Command(Func<string> dialogViewModelName, Func<bool> canExecute)
        {
            return new MvxAsyncCommand(
                () => Navigate(Mvx.IoCProvider.Resolve<IMvxNavigationService>(), dialogViewModelName()),
                () => canExecute() && dialogViewModelName() != null && IsAvailable(dialogViewModelName()));
        }

        /// <summary>
        /// A command of a later part that opens no dialog (launching, Secret Server access): it
        /// cannot execute until that part is there.
        /// </summary>
        public static IMvxCommand Unavailable(string feature)
        {
            return new MvxCommand(() => MvxLogHost.Default.LogWarning("{Feature} is not available", feature), () => false);
        }

        public static Task<bool> Navigate(IMvxNavigationService navigationService, string dialogViewModelName)
        {
            var type = Find(dialogViewModelName);
            if (type == null)
            {
                MvxLogHost.Default.LogWarning("Dialog {Dialog} is not available", dialogViewModelName);
                return Task.FromResult(false);
            }
            return navigationService.Navigate(type);
        }
    }
}
