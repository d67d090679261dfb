/*
 * Shows the view model's secret servers as a table in a native alert and sends button clicks back
 * to view model commands. The binding context is given the secretServers field, the view model's
 * SecretServers list and ReloadSecretServers. ReloadSecretServers rebuilds every table row from
 * that field, and row clicks come back through StateWasChanged.
 */
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Foundation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [Register (nameof(SecretServersDialogController))]
    [MvxViewFor (typeof(ConfigurationSecretServersDialogViewModel))]
    public class SecretServersDialogController : DialogController<SecretServersDialogController, ConfigurationSecretServersDialogViewModel, DummyRequest, ConfigurationSecretServerResponse>
    {
        /// <summary>
        /// Row source for Content, read by index, so it has to be filled before the table is
        /// reloaded.
        /// </summary>
        public MvxObservableCollection<SecretServerRepositoryViewModel> secretServers;
        BindingContext<SecretServersDialogController, ConfigurationSecretServersDialogViewModel, SecretServerRepositoryViewModel> SecretServers;

        /// <summary>
        /// Unlike the Commands slots, these take the clicked server as their argument.
        /// </summary>
        protected ViewToModelCommandWithArgument<SecretServersDialogController, ConfigurationSecretServersDialogViewModel, SecretServerRepositoryViewModel> EditCommand;
        protected ViewToModelCommandWithArgument<SecretServersDialogController, ConfigurationSecretServersDialogViewModel, SecretServerRepositoryViewModel> RemoveCommand;

        public SecretServersDialogController() : base()
        {
            // Slot 0 closes the dialog and slot 1 adds a server.
            Commands[0] = new ViewToModelCommand<SecretServersDialogController, ConfigurationSecretServersDialogViewModel>(this, viewModel => viewModel.CloseCommand);
            Commands[1] = new ViewToModelCommand<SecretServersDialogController, ConfigurationSecretServersDialogViewModel>(this, viewModel => viewModel.AddCommand);
            EditCommand = new ViewToModelCommandWithArgument<SecretServersDialogController, ConfigurationSecretServersDialogViewModel, SecretServerRepositoryViewModel>(this, viewModel => viewModel.EditCommand);
            RemoveCommand = new ViewToModelCommandWithArgument<SecretServersDialogController, ConfigurationSecretServersDialogViewModel, SecretServerRepositoryViewModel>(this, viewModel => viewModel.RemoveCommand);

            Alert = new Native.IAlert(
                    Localize("TextBlock_Header"),
                    Utils.Objc(""),
                    null,
                    Localize("Button_Close"),
                    null, 7.0, 0, 0, this);
            Alert.AddTableView(2, 0, -79, 92);
            // Tag 0 is the same index the close command holds in Commands.
            Alert.ConfirmButton.Tag = 0;

            Alert.AddLink(Localize("Button_AddConnection"), null, 1, NSTextAlignment.Left, null, new CGRect(32, 538, 140, 18));

            // Links the secretServers field to the view model's SecretServers and hands over
            // ReloadSecretServers to refresh the table.
            SecretServers = new BindingContext<SecretServersDialogController, ConfigurationSecretServersDialogViewModel, SecretServerRepositoryViewModel>(this, v => v.secretServers, mv => mv.SecretServers, ReloadSecretServers);
        }

        NSArray Content()
        {
            var total = secretServers.Count;

            // One row per server, so an empty list gives an empty table.
            var cells = new NSArray[total];
            for (var i = 0; i < total; i++)
            {
                var server = secretServers[i];
                // Each row is six strings in a fixed order: lock icon, name, user name, edit
                // label, URL and remove label. A null user name becomes an empty string so that
                // later columns keep their positions.
                cells[i] = NSArray.FromStrings(server.IsLocked ? "DLocked72x72" : "DUnlocked72x72",
                                               server.Name,
                                               server.UserName ?? "",
                                               Localize("Button_Edit"),
                                               server.Url,
                                               Localize("Button_Remove"));
            }
            return NSArray.FromObjects(cells);
        }

        /// <summary>
        /// Replaces the whole table content rather than updating single rows.
        /// </summary>
        void ReloadSecretServers() => Alert.TableContent = Content();

        /// <summary>
        /// Type 2 runs Edit and any other type runs Remove, on the view model's server at idx; for
        /// example idx 0 with type 2 edits the first server.
        /// </summary>
        public override void StateWasChanged(int idx, int type)
             => (type == 2 ? EditCommand : RemoveCommand).Execute(ViewModel.SecretServers[idx]);
    }
}
