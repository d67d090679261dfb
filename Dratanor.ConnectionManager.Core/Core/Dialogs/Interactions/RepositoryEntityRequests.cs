using System.Collections.Generic;
using System.Linq;

namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    /// <summary>
    /// Input of the dialogs that create or edit entries of the local repository.
    /// </summary>
    public class RepositoryEntityRequest
    {
        public RepositoryEntityRequest(string parentFolderId = null, IEnumerable<string> entityIds = null)
        {
            ParentFolderId = parentFolderId;
            EntityIds = entityIds?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Folder that receives a new entry; null for the root of the local repository.
        /// </summary>
        public string ParentFolderId { get; }

        /// <summary>
        /// The entries edited (none when one is created).
        /// </summary>
        public IReadOnlyList<string> EntityIds { get; }
    }

    public class CreateFolderRequest : RepositoryEntityRequest
    {
        public CreateFolderRequest(string parentFolderId) : base(parentFolderId)
        {
        }
    }

    public class EditFolderRequest : RepositoryEntityRequest
    {
        public EditFolderRequest(IEnumerable<string> folderIds) : base(null, folderIds)
        {
        }
    }

    public class RdpSecretRequest : RepositoryEntityRequest
    {
        public RdpSecretRequest(string parentFolderId, IEnumerable<string> secretIds = null) : base(parentFolderId, secretIds)
        {
        }
    }

    public class SshSecretRequest : RepositoryEntityRequest
    {
        public SshSecretRequest(string parentFolderId, IEnumerable<string> secretIds = null) : base(parentFolderId, secretIds)
        {
        }
    }

    /// <summary>
    /// The entries a dialog saved.
    /// </summary>
    public class RepositoryEntityResponse
    {
        public RepositoryEntityResponse(IEnumerable<string> entityIds)
        {
            EntityIds = entityIds.ToList();
        }

        public IReadOnlyList<string> EntityIds { get; }
    }

    public class FolderDialogResponse : RepositoryEntityResponse
    {
        public FolderDialogResponse(IEnumerable<string> entityIds) : base(entityIds)
        {
        }
    }

    public class RdpSecretResponse : RepositoryEntityResponse
    {
        public RdpSecretResponse(IEnumerable<string> entityIds) : base(entityIds)
        {
        }
    }

    public class SshSecretResponse : RepositoryEntityResponse
    {
        public SshSecretResponse(IEnumerable<string> entityIds) : base(entityIds)
        {
        }
    }

    /// <summary>
    /// Input of the local drives dialog: the drives an RDP connection shares now.
    /// </summary>
    public class LocalDrivesRequest
    {
        public LocalDrivesRequest(IEnumerable<string> drives)
        {
            Drives = drives.ToList();
        }

        public IReadOnlyList<string> Drives { get; }
    }

    /// <summary>
    /// The drives chosen in the local drives dialog.
    /// </summary>
    public class LocalDrivesResponse
    {
        public LocalDrivesResponse(IEnumerable<string> drives)
        {
            Drives = drives.ToList();
        }

        public IReadOnlyList<string> Drives { get; }
    }
}
