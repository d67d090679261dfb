using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Models.Session;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// A pane of the main window's detail area (Connections, favourites, shared secrets, recent
    /// connections, active sessions): the single untagged tab of the main window. It is not a
    /// session, so it has no full screen, reconnect or close.
    /// </summary>
    public abstract class PaneViewModelBase : ViewModelBase<DummyRequest>, ITabViewModel
    {
        public const string MainWindowId = "MainWindow";

        private bool selected;
        private bool isInFullScreen;

        protected PaneViewModelBase()
        {
            ToggleFullScreenCommand = new MvxCommand(() => { }, () => false);
            ReconnectCommand = new MvxCommand(() => { }, () => false);
            CloseCommand = new MvxCommand(() => { }, () => false);
        }

        public string Tag => string.Empty;

        /// <summary>
        /// Tab title, from the "TabName" text of the pane's table.
        /// </summary>
        public virtual string Text => GetText("TabName");

        public abstract TabImage? Image { get; }

        public TabColor Color => TabColor.First;

        public TabGroup Group => null;

        public bool IsInWaitState => false;

        /// <summary>
        /// A pane does not go full screen; the flag only keeps what the view sets.
        /// </summary>
        public bool IsInFullScreen
        {
            get => isInFullScreen;
            set => SetProperty(ref isInFullScreen, value);
        }

        public string WindowId { get; set; } = MainWindowId;

        public bool Selected
        {
            get => selected;
            set => SetProperty(ref selected, value);
        }

        public IMvxCommand ToggleFullScreenCommand { get; }

        public IMvxCommand ReconnectCommand { get; }

        public IMvxCommand CloseCommand { get; }

        /// <summary>
        /// Called when the pane's tab is replaced by another pane.
        /// </summary>
        public virtual void Close()
        {
        }
    }
}
