/*
 * Adds and manages credential controls inside an alert owned by another dialog controller and
 * shares that controller's view model. Controls sit at fixed offsets from BaseIndex: the
 * credential-type selector at the base, then user name, password, secret name and three
 * parent-folder credential fields at +1 to +6. The constructor adds the controls, fills them
 * through Update and binds SecretName one way from the view model. The owning dialog forwards each
 * state change to StateWasChanged.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac
{
    public class CredentialsController<TRequest, TResponse> : DialogController<CredentialsController<TRequest, TResponse>,
        RepositoryEntityDialogViewModel<TRequest, TResponse>, TRequest, TResponse>
        where TRequest : RepositoryEntityRequest
        where TResponse : class
    {
		/// <summary>
		/// Alert index of the credential-type selector; every other credential control is an offset
		/// from it.
		/// </summary>
		private int BaseIndex;

        public CredentialsController(IAlert alert, RepositoryEntityDialogViewModel<TRequest, TResponse> viewModel, int baseIndex, int bottom, bool disabled)
        {
            Alert = alert;
            this.ViewModel = viewModel;
            BaseIndex = baseIndex;

            int selectedCredential = (int)ViewModel.SelectedCredential;
            // The enum value becomes a selector position. 0 and 1 stay as they are, and 2 and 3
            // swap (2 becomes 3, 3 becomes 2). The same expression converts back in
            // StateWasChanged.
            Alert.AddCredentials(Utils.Credentials, selectedCredential > 1 ? 5 - selectedCredential : selectedCredential, false, disabled, bottom);
            Update();

            // One-way binding: when the view model's SecretName changes, the setter below writes
            // it into the alert.
            var set = this.CreateBindingSet<CredentialsController<TRequest, TResponse>, RepositoryEntityDialogViewModel<TRequest, TResponse>>();
            set.Bind<CredentialsController<TRequest, TResponse>>(this)
                .For(v => v.SecretName).To(mv => mv.SecretName);
            set.Apply();
        }

        public string SecretName
        {
            // An empty name shows the localized select-secret text instead.
            set => Alert.SetValue(Utils.Objc(value != "" ? value : ViewModel.TextSource.GetText("Button_SelectSecret")), BaseIndex + 3);
            // Returns null because the property only serves as a binding target.
            get => null;
        }

        void Update()
        {
            // Runs the setter so the secret label matches the view model.
            SecretName = ViewModel.SecretName;

            // A null user name is written as an empty string.
            Alert.SetValue(Utils.Objc(ViewModel.UserName ?? ""), BaseIndex + 1);
            // The stored secure password is decrypted before it is placed in the password field.
            Alert.SetValue(Utils.Objc(Utils.Decrypt(ViewModel.SecurePassword)), BaseIndex + 2);

			Alert.SetValue(Utils.Objc(ViewModel.ParentFolderCredentialsPath), BaseIndex + 4);
			Alert.SetValue(Utils.Objc(ViewModel.ParentFolderCredentialsHeader), BaseIndex + 5);
			Alert.SetValue(Utils.Objc(ViewModel.ParentFolderCredentialsValue ?? ""), BaseIndex + 6);
		}

        public override void StateWasChanged(int idx, int type)
        {
			// A change at BaseIndex means the user switched credential type.
			if (idx == BaseIndex)
			{
				int selectedCredential = (int)(NSNumber)Alert.ValueAtIndex(BaseIndex);
                ViewModel.SelectedCredential = (Common.Models.Security.CredentialsType)(selectedCredential > 1 ? 5 - selectedCredential : selectedCredential);
                // Clearing user name and password keeps values from the previous type from
                // carrying over. Update then rewrites every credential field.
                ViewModel.UserName = ViewModel.Password = null;
				Update();
            }
			else
			{
				// Any other change re-reads both user name and password from their fields.
				ViewModel.UserName = Alert.ValueAtIndex(BaseIndex + 1).ToString();
				ViewModel.Password = Alert.ValueAtIndex(BaseIndex + 2).ToString();
			}
		}
    }
}
