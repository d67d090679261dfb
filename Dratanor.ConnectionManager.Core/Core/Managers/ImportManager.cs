/*
 * Imports connection files into a folder of the local repository. Import gets a finished document
 * and its failures from the CSV wizard, or file paths from a picker, and sends each path through
 * ImportFile, which parses it by kind and passes the document to the store. Failures from every
 * path go into one shared list; when it is not empty, it is written to a text file in the app data
 * folder. The summary dialog then gets the imported count, the failure count and that file's path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross.Navigation;
using Newtonsoft.Json;

namespace Dratanor.ConnectionManager.Core.Managers
{
    /// <summary>
    /// Imports connection files into a folder of the local repository and shows how it went.
    /// </summary>
    public interface IImportManager
    {
        /// <summary>
        /// Asks for the files of a kind ("json", "rdp", "rdg" or "rdm"; "csv" opens its wizard), imports them into the folder
        /// (null: the root) and shows the summary.
        /// </summary>
        Task Import(string fileType, string targetFolderId);
    }

    public class ImportManager : IImportManager
    {
        /// <summary>
        /// This file is written again on each import that has failures, and File.WriteAllLines
        /// replaces what an earlier import left.
        /// </summary>
        public const string FailedFileName = "ImportFailed.txt";

        private readonly ILocalRepositoryStore store;
        private readonly IAppSettings appSettings;
        private readonly IMvxNavigationService navigationService;

        public ImportManager(ILocalRepositoryStore store, IAppSettings appSettings, IMvxNavigationService navigationService)
        {
            this.store = store;
            this.appSettings = appSettings;
            this.navigationService = navigationService;
        }

        public async Task Import(string fileType, string targetFolderId)
        {
            var failures = new List<string>();
            int imported;
            if (fileType == "csv")
            {
                var csv = await navigationService.Navigate<ImportCsvDialogViewModel, DummyRequest, ImportCsvResponse>(new DummyRequest()).ConfigureAwait(true);
                // A null response means the wizard was closed, so nothing is imported and no
                // summary is shown.
                if (csv == null)
                {
                    return;
                }
                failures.AddRange(csv.Failures);
                imported = store.Import(csv.Document, targetFolderId);
            }
            else
            {
                // For kinds other than "rdp", the picker is filtered by the kind's extension plus
                // "*".
                var files = fileType == "rdp"
                    ? (await navigationService.Navigate<ImportRdpDialogViewModel, DummyRequest, ImportRdpResponse>(new DummyRequest()).ConfigureAwait(true))?.Files
                    : (await navigationService.Navigate<SelectFileDialogViewModel, SelectFileRequest, SelectFileResponse>(new SelectFileRequest(new[] { fileType, "*" })).ConfigureAwait(true))?.Paths;
                // A cancelled or empty selection ends the import without a summary.
                if (files == null || files.Count == 0)
                {
                    return;
                }
                // Files that add 3 and 0 entries give a total of 3, and the file that failed adds
                // its own failure lines.
                imported = files.Sum(file => ImportFile(fileType, file, targetFolderId, failures));
            }
            string failedPath = null;
            // failedPath stays null when nothing failed, and the summary gets null.
            if (failures.Count > 0)
            {
                failedPath = Path.Combine(appSettings.AppDataFolder, FailedFileName);
                File.WriteAllLines(failedPath, failures);
            }
            await navigationService.Navigate<ImportNotifyDialogViewModel, ImportNotifyDialogRequest, BoolDialogResponse>(new ImportNotifyDialogRequest(imported, failures.Count, failedPath)).ConfigureAwait(true);
        }

        /// <summary>
        /// Reads one file and adds what it holds; a file that cannot be read is one failure.
        /// </summary>
        private int ImportFile(string fileType, string file, string targetFolderId, List<string> failures)
        {
            try
            {
                // Any kind not matched above, including "json", is read as JSON. The readers also
                // add failures for single entries, so one file can add several lines.
                var document = fileType switch
                {
                    "rdp" => new LocalRepositoryData { Secrets = { ConnectionFiles.ReadRdp(file) } },
                    "rdg" => ConnectionFiles.ReadRdcMan(File.ReadAllText(file), failures),
                    "rdm" => ConnectionFiles.ReadDevolutions(File.ReadAllText(file), failures),
                    _ => ConnectionFiles.ReadJson(File.ReadAllText(file), store.CreateSerializerSettings(plainPasswords: true), failures)
                };
                return store.Import(document, targetFolderId);
            }
            catch (Exception exception) when (exception is IOException || exception is InvalidDataException || exception is XmlException || exception is JsonException || exception is UnauthorizedAccessException)
            {
                failures.Add($"{Path.GetFileName(file)}: {exception.Message}");
                return 0;
            }
        }
    }
}
