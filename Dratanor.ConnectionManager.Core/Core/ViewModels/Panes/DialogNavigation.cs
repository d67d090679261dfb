using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// Opens the dialog view model of a command by its type name, when that dialog is part of the
    /// application (declared and not abstract). Commands whose dialog is not there cannot execute.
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
            return Find(dialogViewModelName) is { IsAbstract: false };
        }

        /// <summary>
        /// A command that opens a dialog with the request it builds when it runs.
        /// </summary>
        public static IMvxCommand Command(Func<string> dialogViewModelName, Func<object> request, Func<bool> canExecute)
        {
            return new MvxAsyncCommand(
                () => Navigate(Mvx.IoCProvider.Resolve<IMvxNavigationService>(), dialogViewModelName(), request()),
                () => canExecute() && dialogViewModelName() != null && IsAvailable(dialogViewModelName()));
        }

        /// <summary>
        /// Opens the dialog with its request and answers its response (null when it was cancelled).
        /// </summary>
        public static async Task<object> Navigate(IMvxNavigationService navigationService, string dialogViewModelName, object request)
        {
            var type = Find(dialogViewModelName);
            var dialog = type;
            while (!dialog.IsGenericType || dialog.GetGenericTypeDefinition() != typeof(DialogViewModelBase<,>))
            {
                dialog = dialog.BaseType;
            }
            var navigate = typeof(IMvxNavigationService).GetMethods().Single(method => method.Name == nameof(IMvxNavigationService.Navigate) && method.GetGenericArguments().Length == 3);
            var task = (Task)navigate.MakeGenericMethod(type, dialog.GetGenericArguments()[0], dialog.GetGenericArguments()[1]).Invoke(navigationService, new[] { request, CancellationToken.None });
            await task.ConfigureAwait(true);
            return task.GetType().GetProperty(nameof(Task<object>.Result)).GetValue(task);
        }

        /// <summary>
        /// A command that opens a dialog without a request: it opens the dialog view model when the
        /// application has it, and cannot execute otherwise.
        /// </summary>
        public static IMvxCommand Command(Func<string> dialogViewModelName, Func<bool> canExecute)
        {
            return new MvxAsyncCommand(
                () => Navigate(Mvx.IoCProvider.Resolve<IMvxNavigationService>(), dialogViewModelName()),
                () => canExecute() && dialogViewModelName() != null && IsAvailable(dialogViewModelName()));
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
