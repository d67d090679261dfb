/*
 * Bridges a create-storage dialog view model to a native macOS dialog. Folder and backup paths
 * pass straight through to the view model, password handles are unpacked into secure strings for
 * the password commands, and cancel and create calls run the matching commands. The constructor
 * subscribes to PropertyChanged; when HasErrors changes, error state is copied here and the
 * Interactor is asked to update. StateChanged recomputes whether create is enabled, and UI
 * refreshes are skipped while Interactor is null.
 */
using System;
using System.ComponentModel;
using Foundation;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Utils;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.SecureStrings;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public class CreateStorageDialogAdapter : NSObject, ICreateStorageDialogAdapter
{
    private readonly CreateStorageDialogViewModel viewModel;

    public CreateStorageDialogAdapter(CreateStorageDialogViewModel viewModel)
    {
        this.viewModel = viewModel;
        this.viewModel.PropertyChanged += ViewModelOnPropertyChanged;
    }

    public ICreateStorageInteractor? Interactor { get; set; }

    public bool CreateNew => viewModel.CreateNew;

    public bool HasCancelButton => viewModel.HasCancelButton;

    public bool CreateButtonEnabled { get; set; }

    /// <summary>
    /// Copied from the view model only when a HasErrors change is reported, so it can lag other
    /// view model changes.
    /// </summary>
    public string ErrorMessage { get; set; }

    public bool HasErrors { get; set; }

    public bool EditableFolderPath => viewModel.EditableFolderPath;
    public string DataFolder
    {
        get => viewModel.DataFolder;
        set => viewModel.DataFolder = value;
    }

    public string BackUpFile
    {
        get => viewModel.BackupFile;
        set => viewModel.BackupFile = value;
    }

    public void SetPassword(SecStrHandle handle)
    {
        // A null handle leaves the stored password unchanged.
        if (handle == null)
        {
            return;
        }

        // The SecStr is disposed when the method returns, after the command has received its
        // converted secure string.
        using var secureString = SecStr.FromHandle(new IntPtr(handle.Pointer), handle.Length);
        secureString.UseString(s => viewModel.SetPasswordCommand.Execute(s.ToSecureString()));
    }

    public void SetConfirmPassword(SecStrHandle handle)
    {
        if (handle == null)
        {
            return;
        }

        using var secureString = SecStr.FromHandle(new IntPtr(handle.Pointer), handle.Length);
        secureString.UseString(s => viewModel.SetConfirmPasswordCommand.Execute(s.ToSecureString()));
    }

    public void OnCancel()
    {
        viewModel.CancelCommand?.Execute();
    }

    public void OnCreateStorage()
    {
        viewModel.CreateStorageCommand?.Execute();
    }

    public void StateChanged()
    {
        // If there is no create command, the button is enabled.
        CreateButtonEnabled = viewModel.CreateStorageCommand?.CanExecute() ?? true;
        Interactor?.Update();
    }

    private void ViewModelOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only HasErrors changes are relayed here; other changes reach the UI through
        // StateChanged.
        if (e.PropertyName == nameof(CreateStorageDialogViewModel.HasErrors))
        {
            HasErrors = viewModel.HasErrors;
            ErrorMessage = viewModel.ErrorMessage;

            Interactor?.Update();
        }
    }
}
