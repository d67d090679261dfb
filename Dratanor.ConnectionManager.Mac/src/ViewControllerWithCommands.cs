/*
 * Base for view controllers that expose a shared set of MVVM commands and a context menu to native
 * menus and copy/paste handling. Most commands are ViewToModelCommand wrappers, and the public
 * properties unwrap them to their IMvxCommand, giving null while a wrapper is unset. Edit and
 * Connect choose between two wrappers, Connect by the type of selectedItem. Cut, copy, paste and
 * select-all are plain IMvxCommand fields exposed only through the explicit ICopyPasteController
 * members. No field is assigned here.
 */
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.Utils;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Mac.Binding;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// TViewController is the derived type itself, so each ViewToModelCommand is typed to the
    /// concrete controller and view model.
    /// </summary>
    public abstract class ViewControllerWithCommands<TViewController, TViewModel> :
        ViewController<TViewModel>, IViewControllerWithCommands, ICopyPasteController
        where TViewController : ViewControllerWithCommands<TViewController, TViewModel>
        where TViewModel : ViewModelBase<DummyRequest>
    {
        /// <summary>
        /// The only field initialised here, so it is never null, unlike the menu item fields below.
        /// </summary>
        protected readonly NSMenu menu = new NSMenu();

        /// <summary>
        /// Raw commands returned as they are by the ICopyPasteController members at the end.
        /// </summary>
        public IMvxCommand cutCommand;
        public IMvxCommand copyCommand;
        public IMvxCommand pasteCommand;
        public IMvxCommand selectAllCommand;

        /// <summary>
        /// Wrappers whose Command is unwrapped by the matching properties below, so a null wrapper
        /// yields a null command rather than an exception.
        /// </summary>
        public ViewToModelCommand<TViewController, TViewModel> editCommand;
        public ViewToModelCommand<TViewController, TViewModel> deleteCommand;
        public ViewToModelCommand<TViewController, TViewModel> duplicateCommand;
        public ViewToModelCommand<TViewController, TViewModel> createRdpSecretCommand;
        public ViewToModelCommand<TViewController, TViewModel> createSshSecretCommand;
        public ViewToModelCommand<TViewController, TViewModel> connectSecretsCommand;
        public ViewToModelCommand<TViewController, TViewModel> connectRepositoryCommand;
        public ViewToModelCommand<TViewController, TViewModel> createSshGroupCommand;
        public ViewToModelCommand<TViewController, TViewModel> createFolderCommand;
        public ViewToModelCommand<TViewController, TViewModel> createSecretCommand;
        public ViewToModelCommand<TViewController, TViewModel> editSecretCommand;
        public ViewToModelCommand<TViewController, TViewModel> exportSelectedItemCommand;
        public ViewToModelCommand<TViewController, TViewModel> importFromJsonCommand;
        public ViewToModelCommand<TViewController, TViewModel> importFromCsvCommand;
        public ViewToModelCommand<TViewController, TViewModel> importFromRdpCommand;
        public ViewToModelCommand<TViewController, TViewModel> importFromRdcManCommand;
        public ViewToModelCommand<TViewController, TViewModel> importFromDevolutionsCommand;

        /// <summary>
        /// Menu item handles kept for derived classes. Nothing here creates or updates them.
        /// </summary>
        protected NSMenuItem createConnectionMenuItem;
        protected NSMenuItem createRDPMenuItem;
        protected NSMenuItem createSSHMenuItem;
        protected NSMenuItem createSshGroupMenuItem;
        protected NSMenuItem createFolderMenuItem;
        protected NSMenuItem createSecretMenuItem;
        protected NSMenuItem connectRepositoryMenuItem;
        protected NSMenuItem refreshMenuItem;
        protected NSMenuItem importFromJsonMenuItem;
        protected NSMenuItem importFromCsvMenuItem;
        protected NSMenuItem importFromDevolutionsMenuItem;

        protected NSMenuItem connectMenuItem;
        protected NSMenuItem editMenuItem;
        protected NSMenuItem exportMenuItem;
        protected NSMenuItem importMenuItem;
        protected NSMenuItem importFromRdpMenuItem;
        protected NSMenuItem importFromRdcManMenuItem;

        protected NSMenuItem cutMenuItem;
        protected NSMenuItem copyMenuItem;
        protected NSMenuItem pasteMenuItem;
        protected NSMenuItem expandMenuItem;
        protected NSMenuItem deleteMenuItem;

        /// <summary>
        /// Selection state read by ConnectCommand. They are public, so callers outside the class
        /// may set them directly.
        /// </summary>
        public RepositoriesPresenter selectedPresenter;

        public RepositoryEntityViewModel selectedItem;

        public IMvxCommand EditCommand
        {
            // editCommand wins when both are set. editSecretCommand is used only when editCommand
            // is null.
            get => (editCommand ?? editSecretCommand)?.Command;
        }

        public IMvxCommand DeleteCommand => deleteCommand?.Command;

        public IMvxCommand DuplicateCommand => duplicateCommand?.Command;

        public IMvxCommand CreateRdpSecretCommand => createRdpSecretCommand?.Command;

        public IMvxCommand CreateSshSecretCommand => createSshSecretCommand?.Command;

        public IMvxCommand CreateFolderCommand => createFolderCommand?.Command;

        public IMvxCommand CreateSecretCommand => createSecretCommand?.Command;

        public IMvxCommand CreateSshGroupCommand => createSshGroupCommand?.Command;

        public IMvxCommand ExportSelectedItemCommand => exportSelectedItemCommand?.Command;

        public IMvxCommand ImportFromJsonCommand => importFromJsonCommand?.Command;

        public IMvxCommand ImportFromCsvCommand => importFromCsvCommand?.Command;

        public IMvxCommand ImportFromRdpCommand => importFromRdpCommand?.Command;

        public IMvxCommand ImportFromRdcManCommand => importFromRdcManCommand?.Command;

        public IMvxCommand ImportFromDevolutionsCommand => importFromDevolutionsCommand?.Command;

        public IMvxCommand ConnectCommand
        {
            // A selectedItem that is a RepositoryViewModel uses connectRepositoryCommand. Any
            // other item, including null, uses connectSecretsCommand.
            get => ((selectedItem as RepositoryViewModel != null ? connectRepositoryCommand : connectSecretsCommand)?.Command);
        }

        /// <summary>
        /// Explicit implementations, so these commands are reachable only through an
        /// ICopyPasteController reference.
        /// </summary>
        IMvxCommand ICopyPasteController.PasteCommand { get => pasteCommand; }

        IMvxCommand ICopyPasteController.CopyCommand { get => copyCommand; }

        IMvxCommand ICopyPasteController.CutCommand { get => cutCommand; }

        IMvxCommand ICopyPasteController.SelectAllCommand { get => selectAllCommand; }
    }
}
