using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Shows an error; OK closes it (and the application, for a fatal error, through the error
    /// processing manager that opened it).
    /// </summary>
    public class ErrorDialogViewModel : DialogViewModelBase<ErrorDialogRequest, BoolDialogResponse>
    {
        public ErrorDialogViewModel()
        {
            OkCommand = new MvxCommand(Ok);
        }

        public string Message { get; private set; }

        public bool IsUnhandledException { get; private set; }

        public IMvxCommand OkCommand { get; }

        public override void Prepare(ErrorDialogRequest parameter)
        {
            base.Prepare(parameter);
            Message = string.IsNullOrEmpty(parameter.Message) ? GetText("UnknownError_Message") : parameter.Message;
            IsUnhandledException = parameter.IsUnhandledException;
        }

        private void Ok()
        {
            CloseWithResponse(new BoolDialogResponse(true));
        }
    }
}
