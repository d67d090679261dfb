using System;
using System.IO;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Writes the selected folders and connections to a JSON file in the export and backup form,
    /// with their passwords only when asked.
    /// </summary>
    public class ExportEntityDialogViewModel : DialogViewModelBase<ExportEntityRequest, ExportEntityResponse>
    {
        private readonly ILocalRepositoryStore store;

        public ExportEntityDialogViewModel(ILocalRepositoryStore store)
        {
            this.store = store;
            ExportCommand = new MvxCommand(Export, () => !string.IsNullOrWhiteSpace(ExportPath));
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public string ExportPath { get; set; }

        public bool IsExportPassword { get; set; }

        public IMvxCommand ExportCommand { get; }

        public IMvxCommand CancelCommand { get; }

        private void Export()
        {
            try
            {
                LocalRepositoryBackup.Write(store, Request.EntityIds, ExportPath, IsExportPassword);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                SetError(nameof(ExportPath), exception.Message);
                return;
            }
            CloseWithResponse(new ExportEntityResponse(ExportPath));
        }
    }

    /// <summary>
    /// Collects the .rdp files to import.
    /// </summary>
    public class ImportRdpDialogViewModel : DialogViewModelBase<DummyRequest, ImportRdpResponse>
    {
        public ImportRdpDialogViewModel()
        {
            AddFilesCommand = new MvxCommand<System.Collections.Generic.List<string>>(files => RdpFiles.AddRange(files));
            RemoveCommand = new MvxCommand<string>(file => RdpFiles.Remove(file));
            FinishCommand = new MvxCommand(() => CloseWithResponse(new ImportRdpResponse(RdpFiles)), () => RdpFiles.Count > 0);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
            RdpFiles.CollectionChanged += (sender, e) => UpdateCommands();
        }

        public MvxObservableCollection<string> RdpFiles { get; } = new MvxObservableCollection<string>();

        public IMvxCommand<System.Collections.Generic.List<string>> AddFilesCommand { get; }

        public IMvxCommand<string> RemoveCommand { get; }

        public IMvxCommand FinishCommand { get; }

        public IMvxCommand CancelCommand { get; }
    }

    /// <summary>
    /// Tells how an import went.
    /// </summary>
    public class ImportNotifyDialogViewModel : DialogViewModelBase<ImportNotifyDialogRequest, BoolDialogResponse>
    {
        public ImportNotifyDialogViewModel()
        {
            OkCommand = new MvxCommand(() => CloseWithResponse(new BoolDialogResponse(true)));
        }

        public int SuccessCount => Request.SuccessCount;

        public int FailedCount => Request.FailedCount;

        public string PathToFailed => Request.PathToFailed;

        public string PathToDefaults => Request.PathToDefaults;

        public IMvxCommand OkCommand { get; }
    }
}
