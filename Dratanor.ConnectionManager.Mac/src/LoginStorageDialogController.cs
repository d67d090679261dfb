/*
 * Connects a login dialog view model to a native alert. A binding pushes the view model's
 * ErrorMessage into this controller, and three commands plus a command-update interaction link the
 * alert's controls to the view model. Text typed into the alert comes back through StateWasChanged
 * into ViewModel.Password. Errors reach the alert in two ways: through the bound ErrorMessage
 * setter and through the ErrorsChanged handler.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
	[Register ("LoginLocalStorageDialogController"), MvxViewFor (typeof (LoginLocalStorageDialogViewModel))]
	public class LoginStorageDialogController : DialogController<LoginStorageDialogController, LoginLocalStorageDialogViewModel, LoginLocalStorageDialogRequest, LoginLocalStorageDialogResponse>
	{
		/// <summary>
		/// Holds the last IsLoginDisabled value the ErrorMessage setter saw, so the second
		/// ShowError argument is built only when that state changes.
		/// </summary>
		bool isLoginDisabled;
		string errorMessage;

		public LoginStorageDialogController ()
		{
			var set = this.CreateBindingSet<LoginStorageDialogController, LoginLocalStorageDialogViewModel> ();
			set.Bind (this).For (v => v.ErrorMessage).To (mv => mv.ErrorMessage);
			set.Apply ();
			Commands = new ViewToModelCommand<LoginStorageDialogController, LoginLocalStorageDialogViewModel> [] {
				new (this, viewModel => viewModel.ExitCommand),
				new (this, viewModel => viewModel.StartCommand),
				new (this, viewModel => viewModel.CreateNewLocalStorageCommand),
			};
			UpdateControlsInteraction = new ModelToViewInteraction<LoginStorageDialogController, LoginLocalStorageDialogViewModel, UpdateCommandsRequest> (this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);
			ViewModel.ErrorsChanged += ShowError;
			// The button labels depend on HasCancelButton: Ok/Cancel when it is true, Start/Exit
			// when it is false.
			Alert = new IAlert (Localize ("TextBlock_Title"), Localize ("TextBlock_Text"), null, Localize (ViewModel.HasCancelButton ? "Button_Ok" : "Button_Start"), Localize (ViewModel.HasCancelButton ? "Button_Cancel" : "Button_Exit"), 1, 3, 2, this);
			Alert.AddTextField (Localize ("TextBlock_Password"), new NSDictionary ("secure", new NSNumber (true), "required", new NSNumber (true)));
			Alert.AddLink (Localize ("Link_CreateNewLocalStorage"), Localize ("TextBlock_Warning"), 2, NSTextAlignment.Left, null, new CGRect (32, 45, 177, 18));
		}

		public string ErrorMessage {
			get {
				return errorMessage;
			}
			set {
				// Setting the same message again does nothing, so the alert is not refreshed twice
				// for one message.
				if (errorMessage != value) {
					errorMessage = value;
					// With no errors the message argument is null. If the cached state is false
					// and IsLoginDisabled turns true, a dictionary keyed "r" is passed; a later
					// call in the same state passes null.
					Alert.ShowError (ViewModel.HasErrors ? Utils.Objc (ViewModel.ErrorMessage) : null, ViewModel.IsLoginDisabled == isLoginDisabled ? null : new NSDictionary (isLoginDisabled ? "" : "r", ""));
					isLoginDisabled = ViewModel.IsLoginDisabled;
				}
			}
		}

		/// <summary>
		/// Both arguments are ignored, and the whole field value is read again on every change.
		/// </summary>
		public override void StateWasChanged (int idx, int type)
		{
			var password = Alert.ValueAtIndex (1).ToString ();
			// A single-character entry is replaced by AppSettings.PasswordSkipByOneLetter when that is
			// set.
			if (password.Length == 1 && AppSettings.PasswordSkipByOneLetter != null)
				password = AppSettings.PasswordSkipByOneLetter;
			ViewModel.Password = password;
		}

		/// <summary>
		/// Only acts while HasErrors is true; clearing the message is left to the ErrorMessage
		/// setter.
		/// </summary>
		protected void ShowError (object sender, DataErrorsChangedEventArgs e)
		{
			if (ViewModel.HasErrors) {
				Utils.ShowError (Alert, ViewModel.ErrorMessage, "*");
			}
		}
	}
}
