/*
 * Only read-only IMvxCommand getters are declared, so an implementer can return its view model's
 * commands as they are.
 */
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// A controller that supplies the File menu commands of its view model while it is active.
    /// </summary>
    public interface IViewControllerWithCommands
    {
        IMvxCommand EditCommand { get; }

        IMvxCommand DeleteCommand { get; }

        IMvxCommand DuplicateCommand { get; }

        /// <summary>
        /// The create commands come as five separate getters, one per kind of new item.
        /// </summary>
        IMvxCommand CreateRdpSecretCommand { get; }

        IMvxCommand CreateSshSecretCommand { get; }

        IMvxCommand CreateFolderCommand { get; }

        IMvxCommand CreateSecretCommand { get; }

        IMvxCommand CreateSshGroupCommand { get; }

        IMvxCommand ExportSelectedItemCommand { get; }

        /// <summary>
        /// Import is likewise split into five getters, one per import source, rather than one
        /// command with a format argument.
        /// </summary>
        IMvxCommand ImportFromJsonCommand { get; }

        IMvxCommand ImportFromCsvCommand { get; }

        IMvxCommand ImportFromRdpCommand { get; }

        IMvxCommand ImportFromRdcManCommand { get; }

        IMvxCommand ImportFromDevolutionsCommand { get; }

        IMvxCommand ConnectCommand { get; }
    }
}
