using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.Managers;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// The main window: decides whether a window may close (closing its sessions first) and opens
    /// the About box.
    /// </summary>
    public class MainViewModel : ViewModelBase<DummyRequest>
    {
        /// <summary>
        /// The navigation service; the main window uses it for its own dialogs.
        /// </summary>
        public readonly IMvxNavigationService navigationService;

        private readonly ISessionManager sessionManager;
        private readonly MvxInteraction<CloseWindowRequest> closeWindowInteraction = new MvxInteraction<CloseWindowRequest>();
        private readonly MvxInteraction<CloseWindowRequest> cancelCloseWindowInteraction = new MvxInteraction<CloseWindowRequest>();

        public MainViewModel(IMvxNavigationService navigationService, ISessionManager sessionManager)
        {
            this.navigationService = navigationService;
            this.sessionManager = sessionManager;
            CloseWindowCommand = new MvxAsyncCommand<bool>(CloseWindow);
            AboutScreenCommand = new MvxAsyncCommand(ShowAboutScreen);
        }

        public IMvxInteraction<CloseWindowRequest> CloseWindowInteraction => closeWindowInteraction;

        public IMvxInteraction<CloseWindowRequest> CancelCloseWindowInteraction => cancelCloseWindowInteraction;

        /// <summary>
        /// Parameter: whether the window closing is the main window. Completes after the view
        /// was told the decision.
        /// </summary>
        public IMvxAsyncCommand<bool> CloseWindowCommand { get; }

        public IMvxAsyncCommand AboutScreenCommand { get; }

        /// <summary>
        /// Closing a window with open sessions asks first; then its sessions (all of them for the
        /// main window; for another, those of the window the user acts in) are closed and the view
        /// closes the window.
        /// </summary>
        private async Task CloseWindow(bool isMainWindow)
        {
            var request = new CloseWindowRequest(isMainWindow);
            var sessions = isMainWindow
                ? sessionManager.Sessions
                : sessionManager.GetSessionsInWindow(DetailViewModel.ActiveWindowId);
            if (sessions.Count > 0)
            {
                var response = await navigationService.Navigate<NotifyDialogViewModel, NotificationRequest, NotificationResponse>(
                    new NotificationRequest("close_sessions_title", "close_sessions_message", confirmButtonCaption: "close_button", abortButtonCaption: "cancel_button", icon: NotifyDialogIcon.Warning));
                if (response?.ConfirmButtonSelected != true)
                {
                    cancelCloseWindowInteraction.Raise(request);
                    return;
                }
                foreach (var session in sessions)
                {
                    await navigationService.Close(session);
                }
            }
            closeWindowInteraction.Raise(request);
        }

        private Task ShowAboutScreen()
        {
            return navigationService.Navigate<AboutDialogViewModel, DummyRequest, BoolDialogResponse>(new DummyRequest());
        }
    }
}
