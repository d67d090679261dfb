using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    /// The two steps of a CSV import: the file, the type of its connections, the delimiter; then
    /// which CSV field each parameter of the connections reads, with the rows' values as examples.
    /// Finish reads the rows as connections (in folders where a Folder field names them).
    /// </summary>
    public class ImportCsvDialogViewModel : DialogViewModelBase<DummyRequest, ImportCsvResponse>
    {
        private static readonly string[] RequiredParameters = { "Name", "Host" };

        private string file;
        private bool hasHeaders = true;
        private int sampleRow;
        private List<(int Line, List<string> Fields, string Error)> records;

        public ImportCsvDialogViewModel()
        {
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
            NextCommand = new MvxCommand(Next, () => !string.IsNullOrWhiteSpace(File));
            FinishCommand = new MvxCommand(Finish, () => Mappings != null);
            BackCommand = new MvxCommand(() =>
            {
                SetError(nameof(Mappings), null);
                CurrentStep = 1;
            });
            PreviousValueCommand = new MvxCommand(() => sampleRow = Math.Max(0, sampleRow - 1));
            NextValueCommand = new MvxCommand(() => sampleRow = Math.Max(0, Math.Min(DataRows.Count() - 1, sampleRow + 1)));
        }

        public SecretType[] SecretTypes { get; } = { SecretType.RDP, SecretType.SSH };

        public SecretType SecretType { get; set; } = SecretType.RDP;

        public string File
        {
            get => file;
            set
            {
                file = value;
                UpdateCommands();
            }
        }

        /// <summary>
        /// "," or ";", or "\t" (a backslash and a t) for a tab.
        /// </summary>
        public string Delimeter { get; set; } = ",";

        public bool HasHeaders
        {
            get => hasHeaders;
            set
            {
                hasHeaders = value;
                if (records != null)
                {
                    Map();
                }
            }
        }

        private int currentStep = 1;

        public int CurrentStep
        {
            get => currentStep;
            set => SetProperty(ref currentStep, value);
        }

        /// <summary>
        /// The CSV fields a parameter can read; the first is "not imported".
        /// </summary>
        public List<CsvColumnViewModel> TargetColumns { get; private set; } = new List<CsvColumnViewModel>();

        public List<CsvPropertyMappingViewModel> Mappings { get; private set; }

        public IMvxCommand CancelCommand { get; }

        public IMvxCommand NextCommand { get; }

        public IMvxCommand FinishCommand { get; }

        public IMvxCommand BackCommand { get; }

        public IMvxCommand PreviousValueCommand { get; }

        public IMvxCommand NextValueCommand { get; }

        private IEnumerable<(int Line, List<string> Fields, string Error)> DataRows => records.Skip(HasHeaders ? 1 : 0);

        private void Next()
        {
            try
            {
                records = ConnectionFiles.ReadCsv(System.IO.File.ReadAllText(File), Delimeter == "\\t" ? '\t' : Delimeter[0]);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is ArgumentException)
            {
                SetError(nameof(File), exception.Message);
                return;
            }
            if (records.Count == 0)
            {
                SetError(nameof(File), ErrorText("CsvNoRows"));
                return;
            }
            SetError(nameof(File), null);
            Map();
            CurrentStep = 2;
        }

        /// <summary>
        /// The fields of the first row become the columns (its texts are their names when it is a
        /// header); each parameter reads the column of its name, if there is one.
        /// </summary>
        private void Map()
        {
            sampleRow = 0;
            TargetColumns = records[0].Fields
                .Select((name, index) => new CsvColumnViewModel(HasHeaders ? name.Trim() : string.Format(TextSource.GetText("Column_Number"), index + 1), index))
                .Prepend(new CsvColumnViewModel(TextSource.GetText("Column_None"), -1)).ToList();
            var parameters = new[] { "Name", "Host", "Port", "Domain", "UserName", "Password", "Folder" }.Where(parameter => SecretType == SecretType.RDP || parameter != "Domain");
            Mappings = parameters.Select(parameter =>
            {
                var displayName = TextSource.GetText("Parameter_" + parameter);
                var column = TargetColumns.Skip(1).FirstOrDefault(candidate => HasHeaders && (Same(candidate.Name, parameter) || Same(candidate.Name, displayName)));
                return new CsvPropertyMappingViewModel(parameter, displayName, RequiredParameters.Contains(parameter), column ?? TargetColumns[0], Sample);
            }).ToList();
            SetError(nameof(Mappings), null);
            RaisePropertyChanged(nameof(TargetColumns));
            RaisePropertyChanged(nameof(Mappings));
            UpdateCommands();
        }

        private static bool Same(string a, string b) => string.Equals(a.Replace(" ", string.Empty), b.Replace(" ", string.Empty), StringComparison.OrdinalIgnoreCase);

        private string Sample(int column)
        {
            var row = DataRows.ElementAtOrDefault(sampleRow).Fields;
            return row != null && column >= 0 && column < row.Count ? row[column] : string.Empty;
        }

        private void Finish()
        {
            foreach (var mapping in Mappings)
            {
                mapping.IsValidationError = mapping.IsError;
            }
            if (Mappings.Any(mapping => mapping.IsError))
            {
                SetError(nameof(Mappings), ErrorText("CsvMappingRequired"));
                RaisePropertyChanged(nameof(Mappings));
                return;
            }
            var failures = new List<string>();
            var document = ConnectionFiles.ReadCsv(DataRows, TargetColumns.Count - 1, SecretType, Mappings.ToDictionary(mapping => mapping.SourceProperty, mapping => mapping.TargetProperty.Index), failures);
            CloseWithResponse(new ImportCsvResponse(document, failures));
        }

        private static string ErrorText(string key) => MvvmCross.Mvx.IoCProvider.Resolve<Localization.ILocalization>().GetErrorMessageText(key);
    }

    /// <summary>
    /// A field of the CSV file; Index -1 is "not imported".
    /// </summary>
    public class CsvColumnViewModel
    {
        public CsvColumnViewModel(string name, int index)
        {
            Name = name;
            Index = index;
        }

        public string Name { get; }

        public int Index { get; }
    }

    /// <summary>
    /// A parameter of the imported connections and the CSV field it reads.
    /// </summary>
    public class CsvPropertyMappingViewModel
    {
        private readonly Func<int, string> sample;
        private CsvColumnViewModel targetProperty;

        public CsvPropertyMappingViewModel(string sourceProperty, string displayName, bool isRequired, CsvColumnViewModel targetProperty, Func<int, string> sample)
        {
            SourceProperty = sourceProperty;
            SourcePropertyDisplayName = displayName;
            IsRequired = isRequired;
            TargetProperty = targetProperty;
            this.sample = sample;
        }

        public string SourceProperty { get; }

        public string SourcePropertyDisplayName { get; }

        public bool IsRequired { get; }

        /// <summary>
        /// The field the parameter reads; choosing one clears the mark of a refused Finish.
        /// </summary>
        public CsvColumnViewModel TargetProperty
        {
            get => targetProperty;
            set
            {
                targetProperty = value;
                IsValidationError = false;
            }
        }

        /// <summary>
        /// A required parameter that reads no field.
        /// </summary>
        public bool IsError => IsRequired && TargetProperty.Index < 0;

        /// <summary>
        /// Set when Finish was refused for this parameter.
        /// </summary>
        public bool IsValidationError { get; set; }

        /// <summary>
        /// The value of the field in the row shown as the example.
        /// </summary>
        public string SampleValue => sample(TargetProperty.Index);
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
