using System.Collections.Generic;
using System.Linq;

namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    /// <summary>
    /// The folders and connections to export.
    /// </summary>
    public class ExportEntityRequest
    {
        public ExportEntityRequest(IEnumerable<string> entityIds)
        {
            EntityIds = entityIds.ToList();
        }

        public IReadOnlyList<string> EntityIds { get; }
    }

    /// <summary>
    /// The file the export was written to.
    /// </summary>
    public class ExportEntityResponse
    {
        public ExportEntityResponse(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    /// <summary>
    /// The .rdp files chosen for import.
    /// </summary>
    public class ImportRdpResponse
    {
        public ImportRdpResponse(IEnumerable<string> files)
        {
            Files = files.ToList();
        }

        public IReadOnlyList<string> Files { get; }
    }

    /// <summary>
    /// The connections read from a CSV file, and the rows that could not be read.
    /// </summary>
    public class ImportCsvResponse
    {
        public ImportCsvResponse(LocalStorage.LocalRepositoryData document, IEnumerable<string> failures)
        {
            Document = document;
            Failures = failures.ToList();
        }

        public LocalStorage.LocalRepositoryData Document { get; }

        public IReadOnlyList<string> Failures { get; }
    }

    /// <summary>
    /// The summary of an import: how many entries came in and failed, and the file that tells why.
    /// </summary>
    public class ImportNotifyDialogRequest
    {
        public ImportNotifyDialogRequest(int successCount, int failedCount, string pathToFailed = null, string pathToDefaults = null)
        {
            SuccessCount = successCount;
            FailedCount = failedCount;
            PathToFailed = pathToFailed;
            PathToDefaults = pathToDefaults;
        }

        public int SuccessCount { get; }

        public int FailedCount { get; }

        public string PathToFailed { get; }

        public string PathToDefaults { get; }
    }
}
