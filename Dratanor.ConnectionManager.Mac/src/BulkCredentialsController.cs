/*
 * Wires a bulk-edit credentials section of a native alert to a BulkItemsDialogViewModel, keeping
 * ten alert fields starting at BaseIndex in step with it. The constructor adds the credential
 * controls, fills them through Update and binds SecretName. Afterwards StateWasChanged and
 * ControlTextDidClear push user edits into the view model and refresh the fields. Each "+n" offset
 * must match the layout that AddCredentials creates.
 */
using AppKit;
using Dratanor.ConnectionManager.Common;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.Utils;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.SecureStrings;
using Foundation;
using MvvmCross.Binding.BindingContext;

namespace Dratanor.ConnectionManager.Mac
{
    public class BulkCredentialsController<TRequest, TResponse> : DialogController<BulkCredentialsController<TRequest, TResponse>, BulkItemsDialogViewModel<TRequest, TResponse>, TRequest, TResponse>
        where TRequest : RepositoryEntityRequest
        where TResponse : class
    {
        /// <summary>
        /// First alert field of this section. +0 is the type popup, +1/+3 username/password, +5
        /// secret name, +2/+4/+6 the fields shown only when the matching value has changes, and
        /// +7..+9 the parent folder credential text.
        /// </summary>
        private readonly int BaseIndex;
        /// <summary>
        /// Is 1 when the view model starts with a credential type (popup uses Utils.Credentials),
        /// else 0 (Utils.BulkCredentials). It shifts popup indexes in StateWasChanged.
        /// </summary>
        private readonly int popupOffset;

        public BulkCredentialsController(IAlert alert, BulkItemsDialogViewModel<TRequest, TResponse> viewModel, int baseIndex, int bottom, bool disabled)
        {
            Alert = alert;

            ViewModel = viewModel;

            BaseIndex = baseIndex;

            popupOffset = (ViewModel.CredentialType.Value != null ? 1 : 0);

            var index = popupOffset > 0 ? (int)ViewModel.CredentialType.Value.Value : -1;

            // Type values above 1 are mirrored: type 3 selects popup item 5-3=2, while types 0 and
            // 1 pass through unchanged and -1 selects nothing.
            Alert.AddCredentials(popupOffset > 0 ? Utils.Credentials : Utils.BulkCredentials, index > 1 ? 5 - index : index, true, disabled, bottom);

            // Placeholders are written only when the lowest bit of AppSettings.BulkEditType is
            // set.
            if ((AppSettings.BulkEditType & 0b0001) != 0)
            {
                ((NSTextField)Alert.FieldAtIndex(BaseIndex + 1)).PlaceholderString = ViewModel.UserName.PlaceHolder;
                ((NSTextField)Alert.FieldAtIndex(BaseIndex + 3)).PlaceholderString = ViewModel.Password.PlaceHolder;
            }

            Update();

            var bindingSet = this.CreateBindingSet<BulkCredentialsController<TRequest, TResponse>, BulkItemsDialogViewModel<TRequest, TResponse>>();
            {
                // Any change to the view model's SecretName calls the SecretName setter below.
                bindingSet.Bind<BulkCredentialsController<TRequest, TResponse>>(this).For(v => v.SecretName).To(v => v.SecretName);
                bindingSet.Apply();
            }
        }

        public string SecretName
        {
            get { return null; }
            // The bound value is ignored. The setter rereads the view model, showing the value,
            // else its placeholder, else the "select secret" text.
            set
            {
                value = ViewModel.SecretName.Value ?? ViewModel.SecretName.PlaceHolder;

                Alert.SetValue(string.IsNullOrEmpty(value) ? ViewModel.TextSource.GetText("Button_SelectSecret").Objc() : value.Objc(), BaseIndex + 5);
                Alert.FieldAtIndex(BaseIndex + 6).Hidden = !ViewModel.SecretName.HasChanges;
            }
        }

        private void Update()
        {
            SecretName = ViewModel.SecretName.Value;

            Alert.SetValue((ViewModel.UserName.Value ?? "").Objc(), BaseIndex + 1);
            Alert.FieldAtIndex(BaseIndex + 2).Hidden = !ViewModel.UserName.HasChanges;
            Alert.SetValue((ViewModel.Password.Value?.GetPlainText() ?? "").Objc(), BaseIndex + 3);
            Alert.FieldAtIndex(BaseIndex + 4).Hidden = !ViewModel.Password.HasChanges;
            Alert.SetValue(ViewModel.ParentFolderCredentialsPath.Objc(), BaseIndex + 7);
            Alert.SetValue((ViewModel.ParentFolderCredentialsValue != null ? ViewModel.TextSource.GetText("TextBlock_Credential") : "").Objc(), BaseIndex + 8);
            Alert.SetValue((ViewModel.ParentFolderCredentialsValue ?? "").Objc(), BaseIndex + 9);
        }

        public override void StateWasChanged(int idx, int type)
        {
            if (idx == BaseIndex)
            {
                // Undoes the constructor's mapping. With popupOffset 1, popup item 2 gives value 3
                // and type 6-3=3. With offset 0, item 0 gives value 0 and a null type.
                int value = (int)(NSNumber)Alert.ValueAtIndex(BaseIndex) + popupOffset;
                ViewModel.CredentialType.Value = value <= 0 ? (CredentialsType?)null : (CredentialsType?)((value > 2 ? 6 - value : value - 1));
                Update();
                return;
            }

            // Any other control change rereads both text fields, so username and password are
            // always saved together.
            ViewModel.UserName.Value = Alert.ValueAtIndex(BaseIndex + 1).ToString();
            ViewModel.Password.Value = Alert.ValueAtIndex(BaseIndex + 3).ToString()?.ToSecStr();

            Alert.FieldAtIndex(BaseIndex + 2).Hidden = !ViewModel.UserName.HasChanges;
            Alert.FieldAtIndex(BaseIndex + 4).Hidden = !ViewModel.Password.HasChanges;
        }

        public void ControlTextDidClear(int tag)
        {
            if (tag == BaseIndex + 1) ViewModel.UserName.Value = null;
            if (tag == BaseIndex + 3) ViewModel.Password.Value = null;
            // Clearing the secret field opens secret selection instead of setting the value to
            // null.
            if (tag == BaseIndex + 5)
            {
                ViewModel.SelectSecretCommand.Execute(true);
            }

            Update();
        }
    }
}
