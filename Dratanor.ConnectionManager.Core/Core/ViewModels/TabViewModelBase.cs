using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.Models.Session;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// Base of the tabs of the detail area: the panes (the single "" tab), which have no session,
    /// so full screen and reconnect are not available, and the sessions; closing the tab closes
    /// the view model.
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
            ToggleFullScreenCommand = new MvxCommand(ToggleFullScreen, () => CanToggleFullScreen);
            ReconnectCommand = new MvxCommand(Reconnect, () => CanReconnect);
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

        /// <summary>
        /// Sessions can show full screen and reconnect; panes cannot.
        /// </summary>
        protected virtual bool CanToggleFullScreen => false;

        protected virtual bool CanReconnect => false;

        protected virtual void ToggleFullScreen()
        {
            IsInFullScreen = false;
        }

        protected virtual void Reconnect()
        {
        }

        private void CloseTab()
        {
            NavigationService.Close(this);
        }
    }
}
