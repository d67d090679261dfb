using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Session;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.Models.Session;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels.Sessions
{
    // Session view models of the sessions job (and of the Secret Server job for the Secret Server
    // sessions). They are declared with the members that the session presenters and adapters use;
    // the classes are abstract, so nothing registers, navigates or shows them until those jobs
    // implement them (see /work/plan/core-A-deferred.md).

    /// <summary>
    /// What every session tab offers to its native view.
    /// </summary>
    public interface ISessionTabViewModel : ISessionViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Identifies the running session (screenshots, active sessions pane)
        /// </summary>
        string SessionId { get; }

        bool IsReconnecting { get; }

        /// <summary>
        /// Raised when the view must close the running session
        /// </summary>
        IMvxInteraction CloseSessionInteraction { get; }

        IMvxInteraction<TakeScreenshotRequest> TakeScreenshotInteraction { get; }

        /// <summary>
        /// Parameter: bool, the session view is busy
        /// </summary>
        IMvxCommand SetWaitStateCommand { get; }

        IMvxCommand ConnectionSuccededCommand { get; }

        IMvxCommand ConnectionLostCommand { get; }

        /// <summary>
        /// Parameter: string, the error the client reported
        /// </summary>
        IMvxCommand ConnectionErrorCommand { get; }
    }

    /// <summary>
    /// A session opened from a Secret Server secret, which the server may record.
    /// </summary>
    public interface ISecretSessionViewModel
    {
        bool IsVideoRecording { get; }
    }

    public interface IRdpSessionViewModel : ISessionTabViewModel
    {
        RdpSecret RdpSecret { get; }
    }

    public interface ISshSessionViewModel : ISessionTabViewModel
    {
        SshSecret SshSecret { get; }
    }

    /// <summary>
    /// The members every session tab declares for its native view.
    /// </summary>
    public abstract class SessionTabViewModelBase : TabViewModelBase<DummyRequest>, ISessionTabViewModel
    {
        public abstract string SessionId { get; }
        public abstract bool IsReconnecting { get; }
        public abstract IMvxInteraction CloseSessionInteraction { get; }
        public abstract IMvxInteraction<TakeScreenshotRequest> TakeScreenshotInteraction { get; }
        public abstract IMvxCommand SetWaitStateCommand { get; }
        public abstract IMvxCommand ConnectionSuccededCommand { get; }
        public abstract IMvxCommand ConnectionLostCommand { get; }
        public abstract IMvxCommand ConnectionErrorCommand { get; }
        public abstract ISessionSecret Secret { get; }
        public abstract bool RemovedFromView { get; set; }
        public abstract bool IsClientEnabled { get; set; }
    }

    public abstract class RdpSessionViewModel : SessionTabViewModelBase, IRdpSessionViewModel
    {
        public abstract RdpSecret RdpSecret { get; }

        /// <summary>
        /// Raised with the connection's secret when the session must be created again
        /// </summary>
        public abstract IMvxInteraction<RdpSecret> RecreateSessionInteraction { get; }
    }

    public abstract class SecretServerRdpSessionViewModel : SessionTabViewModelBase, IRdpSessionViewModel, ISecretSessionViewModel
    {
        public abstract RdpSecret RdpSecret { get; }

        public abstract SecretSession SecretSession { get; }

        public abstract bool IsVideoRecording { get; }

        /// <summary>
        /// Raised with a freshly fetched secret when the session must be created again
        /// </summary>
        public abstract IMvxInteraction<RdpSecret> RecreateSecretSessionInteraction { get; }
    }

    public abstract class SshSessionViewModel : SessionTabViewModelBase, ISshSessionViewModel
    {
        public abstract SshSecret SshSecret { get; }

        public abstract IMvxInteraction<SshSecret> RecreateSessionInteraction { get; }

        /// <summary>
        /// Raised with command lines to send to the terminal
        /// </summary>
        public abstract IMvxInteraction<string[]> ExecuteCommandInteraction { get; }

        /// <summary>
        /// Raised with a console key to send to the terminal as a Ctrl shortcut
        /// </summary>
        public abstract IMvxInteraction<ConsoleKey> ExecuteConsoleKeyInteraction { get; }
    }

    public abstract class SecretServerSshSessionViewModel : SessionTabViewModelBase, ISshSessionViewModel, ISecretSessionViewModel
    {
        public abstract SshSecret SshSecret { get; }

        public abstract bool IsVideoRecording { get; }

        public abstract IMvxInteraction<SshSecret> RecreateSecretSessionInteraction { get; }

        public abstract IMvxInteraction<string[]> ExecuteCommandInteraction { get; }

        public abstract IMvxInteraction<ConsoleKey> ExecuteConsoleKeyInteraction { get; }
    }

    /// <summary>
    /// A web launcher session of a Secret Server secret.
    /// </summary>
    public abstract class SecretServerWebSessionViewModel : TabViewModelBase<DummyRequest>, ISessionViewModel, ISecretSessionViewModel
    {
        public abstract bool IsVideoRecording { get; }
        public abstract ISessionSecret Secret { get; }
        public abstract bool RemovedFromView { get; set; }
        public abstract bool IsClientEnabled { get; set; }
    }

    /// <summary>
    /// An external application session of a Secret Server secret.
    /// </summary>
    public abstract class SecretServerExternalAppSessionViewModel : TabViewModelBase<DummyRequest>, ISessionViewModel, ISecretSessionViewModel
    {
        /// <summary>
        /// Bring the external application to the front when its tab is selected
        /// </summary>
        public abstract bool OpenInForeground { get; set; }

        public abstract bool IsVideoRecording { get; }
        public abstract ISessionSecret Secret { get; }
        public abstract bool RemovedFromView { get; set; }
        public abstract bool IsClientEnabled { get; set; }
    }

    /// <summary>
    /// A tab that shows the SSH sessions of a group side by side and sends input to all of them.
    /// </summary>
    public abstract class SshGroupViewModel : TabViewModelBase<DummyRequest>
    {
        /// <summary>
        /// The group's tab title; the user may rename it
        /// </summary>
        public new string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        public abstract MvxObservableCollection<ActiveSessionViewModel> Sessions { get; }

        public abstract int SessionsCount { get; }

        public abstract string SessionsCountText { get; }

        public abstract IMvxInteraction UpdateScreenShotsInteraction { get; }

        /// <summary>
        /// Parameter: string[], command lines to send to every session of the group
        /// </summary>
        public abstract IMvxCommand ExecuteCommandsCommand { get; }

        /// <summary>
        /// Parameter: (ConsoleKey, string), a console key to send to every session of the group
        /// </summary>
        public abstract IMvxCommand SendConsoleKeyCommand { get; }

        /// <summary>
        /// Parameter: ActiveSessionViewModel, the session to bring forward
        /// </summary>
        public abstract IMvxCommand OpenSessionCommand { get; }

        public abstract void UpdateObservingSessions(List<string> sessionIds);
    }
}
