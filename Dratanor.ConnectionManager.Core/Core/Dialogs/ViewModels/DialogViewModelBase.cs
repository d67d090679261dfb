using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// A dialog that belongs to a session tab (shown over that tab's window).
    /// </summary>
    public interface ISessionDialogViewModel
    {
        string Tag { get; set; }
    }

    /// <summary>
    /// Base of modal dialogs: prepared with a request, closed with a response that completes the
    /// navigation that opened the dialog; keeps the validation errors of its members.
    /// </summary>
    public abstract class DialogViewModelBase<TRequest, TResponse> : ViewModelBase<TRequest>, IMvxViewModel<TRequest, TResponse>, INotifyDataErrorInfo
        where TResponse : class
    {
        private readonly MvxInteraction<UpdateCommandsRequest> updateCommandsInteraction = new MvxInteraction<UpdateCommandsRequest>();
        private bool closed;

        private readonly Dictionary<string, string> errors = new Dictionary<string, string>();

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => errors.Count > 0;

        /// <summary>
        /// The message of the first error found.
        /// </summary>
        public string ErrorMessage => errors.Values.FirstOrDefault();

        /// <summary>
        /// The error of a member (by name), none when it is valid.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return propertyName != null && errors.TryGetValue(propertyName, out var error) ? new[] { error } : Array.Empty<string>();
        }

        /// <summary>
        /// Records the error of a member (a null message clears it).
        /// </summary>
        protected void SetError(string propertyName, string message)
        {
            if (message == null ? errors.Remove(propertyName) : !errors.TryGetValue(propertyName, out var old) || old != message)
            {
                if (message != null)
                {
                    errors[propertyName] = message;
                }
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
                RaisePropertyChanged(nameof(HasErrors));
                RaisePropertyChanged(nameof(ErrorMessage));
            }
        }

        /// <summary>
        /// Asks the dialog's view to re-evaluate its buttons.
        /// </summary>
        public IMvxInteraction<UpdateCommandsRequest> UpdateCommandsInteraction => updateCommandsInteraction;

        /// <summary>
        /// True once the dialog was closed with a response.
        /// </summary>
        public bool IsClosed => closed;

        protected void UpdateCommands()
        {
            updateCommandsInteraction.Raise(new UpdateCommandsRequest());
        }

        /// <summary>
        /// Closes the dialog; the response goes to the navigation that opened it (only the first
        /// response counts).
        /// </summary>
        protected Task CloseWithResponse(TResponse response)
        {
            if (closed)
            {
                return Task.CompletedTask;
            }
            closed = true;
            return NavigationService.Close(this, response);
        }

        /// <summary>
        /// A dialog destroyed without a response answers its navigation with null.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted)
            {
                closed = true;
                CloseCompletionSource.TrySetResult(null);
            }
            base.ViewDestroy(viewFinishing);
        }
    }
}
