using Dratanor.ConnectionManager.Common.Constants;

namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    /// <summary>
    /// Input of the dialog that turns the encrypted local vault off: asked for by the user, or
    /// required by the application (for example after a policy change).
    /// </summary>
    public class DisableEncryptedModeRequest
    {
        public DisableEncryptedModeRequest(bool isRequestedByUser)
        {
            IsRequestedByUser = isRequestedByUser;
        }

        public bool IsRequestedByUser { get; }
    }

    /// <summary>
    /// The chosen application mode, storage format and data folder, and whether the existing data
    /// is copied to a new folder.
    /// </summary>
    public class SelectApplicationModeResponse
    {
        public ApplicationMode ApplicationMode { get; set; }

        public DataFormatType StorageMode { get; set; }

        public string DataFolder { get; set; }

        public bool Copy { get; set; }
    }
}
