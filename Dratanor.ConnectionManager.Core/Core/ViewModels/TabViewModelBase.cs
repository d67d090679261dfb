using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.Models.Session;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// Base of the panes shown in the detail area (the single "" tab): they have no session, so
    /// full screen and reconnect are not available, and closing the tab closes the view model.
    /// </summary>
    public abstract class TabViewModelBase<TRequest> : ViewModelBase<TRequest>, ITabViewModel
    {
        private string text;
        private string windowId = DetailViewModel.MainWindowId;
        private bool selected;
        private bool isInWaitState;
        private bool isInFullScreen;

        protected TabViewModelBase()
        {
            ToggleFullScreenCommand = new MvxCommand(ToggleFullScreen, () => false);
            ReconnectCommand = new MvxCommand(Reconnect, () => false);
            CloseCommand = new MvxCommand(CloseTab);
        }

        public virtual string Tag => string.Empty;

        public string Text
        {
            get => text;
            protected set => SetProperty(ref text, value);
        }

        public virtual TabImage? Image => null;

        public virtual TabColor Color => TabColor.First;

        public virtual TabGroup Group => null;

        public bool IsInWaitState
        {
            get => isInWaitState;
            protected set => SetProperty(ref isInWaitState, value);
        }

        public string WindowId
        {
            get => windowId;
            set => SetProperty(ref windowId, value ?? DetailViewModel.MainWindowId);
        }

        public bool Selected
        {
            get => selected;
            set => SetProperty(ref selected, value);
        }

        public bool IsInFullScreen
        {
            get => isInFullScreen;
            set => SetProperty(ref isInFullScreen, value);
        }

        public IMvxCommand ToggleFullScreenCommand { get; }

        public IMvxCommand ReconnectCommand { get; }

        public IMvxCommand CloseCommand { get; }

        /// <summary>
        /// The view removed the tab: the pane stops its work.
        /// </summary>
        public virtual void Close()
        {
        }

        private void ToggleFullScreen()
        {
            IsInFullScreen = false;
        }

        private void Reconnect()
        {
        }

        private void CloseTab()
        {
            NavigationService.Close(this);
        }
    }
}
