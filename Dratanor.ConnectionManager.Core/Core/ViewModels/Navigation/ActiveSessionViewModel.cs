using Dratanor.ConnectionManager.Core.Dialogs.Interactions;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    /// <summary>
    /// Thumbnail of an open session tab in the active sessions overview. Tag is the tag of the
    /// session tab it stands for; navigating this view model brings that tab forward.
    /// </summary>
    public class ActiveSessionViewModel : ViewModelBase<DummyRequest>
    {
        private object screenShot;
        private string text;

        public string SessionId { get; set; }

        public string Tag { get; set; }

        public string Text
        {
            get => text;
            set => SetProperty(ref text, value);
        }

        /// <summary>
        /// Last screenshot of the session, as the session view delivered it.
        /// </summary>
        public object ScreenShot
        {
            get => screenShot;
            set => SetProperty(ref screenShot, value);
        }
    }
}
