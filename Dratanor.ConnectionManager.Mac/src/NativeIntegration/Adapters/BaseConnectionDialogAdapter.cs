/*
 * Adapts a connection-dialog view model to a platform-facing interface, with most properties
 * reading and writing straight through to the view model. Enums cross between the two sides by
 * integer value, and the password crosses as a pointer-and-length handle instead of a plain
 * string. The constructor subscribes to the view model's PropertyChanged, and chosen property
 * names are relayed to Interactor as step or error updates. Wizard and template members default to
 * inert values and empty bodies for subclasses to override.
 */
using System;
using System.ComponentModel;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.SecureStrings;
using Foundation;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public abstract class BaseConnectionDialogAdapter<TViewModel, TRequest> : NSObject, IConnectionDialogAdapter where TViewModel : ConnectSecretServerDialogViewModel<TRequest>
{
    protected readonly TViewModel vm;

    public IConnectionDialogInteractor Interactor { get; set; }

    protected BaseConnectionDialogAdapter(TViewModel vm)
    {
        this.vm = vm;
        // From here on every view-model property change passes through VmOnPropertyChanged; while
        // Interactor is null those notifications are dropped.
        this.vm.PropertyChanged += VmOnPropertyChanged;
    }

    public abstract string Title { get; }
    public virtual VaultCreatingStep CurrentStep { get; set; }
    public virtual NSNumber[] AuthTypes => Array.Empty<NSNumber>();
    public virtual bool SelectAllTemplates { get; set; } = false;
    public virtual string TemplateFilter { get; set; } = "";
    public virtual SecretTemplate[] FilteredTemplates { get; protected set; }

    public virtual bool ShowBackButton => false;

    public bool IsLoading
    {
        get => vm.Connecting;
        set => vm.Connecting = value;
    }

    public string ErrorMessage => vm.ErrorMessage;

    public bool HasErrors => vm.HasErrors;

    public bool IsPlatformLogin => vm.IsPlatformLogin;

    public string ConnectionName
    {
        get => vm.SSName;
        set => vm.SSName = value;
    }

    public string ConnectionUrl
    {
        get => vm.SSUrl;
        set => vm.SSUrl = value;
    }

    public VaultType AuthType
    {
        // Both directions cast through int, so a value maps to whichever member of the other enum
        // has the same number.
        get => (VaultType)(int)vm.AuthType;
        set => vm.AuthType = (SecretServerAuthType)(int)value;
    }

    public string Username
    {
        get => vm.Username;
        set => vm.Username = value;
    }

    public SecStrHandle PasswordHandle
    {
        get
        {
            var secureString = vm.SecurePassword;

		    // A null or empty password yields a null handle, which SetPassword in turn treats as
		    // an empty password.
		    if (secureString == null || secureString.Length == 0)
			    return null;

		    // The SecStr is disposed when the getter returns; its pointer is widened to Int64 to
		    // fit the handle.
		    using var secStr = secureString.ToSecStr();

		    var (pointer, length) = secStr.GetHandle();

		    return new SecStrHandle(pointer.ToInt64(), length);
        }
    }

    public void SetPassword(SecStrHandle handle)
    {
        // A null handle clears the password to string.Empty instead of leaving the old value in
        // place.
        if (handle == null)
        {
            vm.Password = string.Empty;

            return;
        }

        using var secStr = SecStr.FromHandle(new IntPtr(handle.Pointer), handle.Length);

        // The plain string is only reachable inside the UseString callback, where it is copied
        // into the view model.
        secStr.UseString(s => vm.Password = s);
    }

    public string Domain
    {
        get => vm.Domain;
        set => vm.Domain = value;
    }

    public TwoFactorAuthType TwoFactorAuthType
    {
        get => (TwoFactorAuthType)(int)vm.TwoFactorAuthType;
        set => vm.TwoFactorAuthType = (SecretServerTwoFactorAuthType)(int)value;
    }

    public string PinCode
    {
        // A null PIN is reported as an empty string, so callers never receive null.
        get => vm.PinCode ?? string.Empty;
        set => vm.PinCode = value;
    }

    public bool StoreCredentials
    {
        get => vm.StoreCredentials;
        set => vm.StoreCredentials = value;
    }
    
    public bool DisableStoreCredentials => vm.DisableStoreCredentials;

    public bool IsLaunchAutomatically
    {
        get => vm.IsLaunchAutomatically;
        set => vm.IsLaunchAutomatically = value;
    }

    public bool CorrectSecretServerVersion => vm.IsExternalBrowserCorrectVersion;

    public virtual bool IsAutoCloseBrowserLogin { get; set; } = false;

    /// <summary>
    /// CanExecute is evaluated again on every read, so the value is never cached.
    /// </summary>
    public bool CanConnect => vm.ConnectCommand.CanExecute(null);

    public void OnCancel()
    {
        vm.CancelCommand.Execute(null);
    }

    public void OnConnect()
    {
        vm.ConnectCommand.Execute(null);
    }

    public virtual bool CanGoNext => false;

    public virtual bool CanFinish => false;

    public virtual void OnNext()
    {
    }

    public virtual void OnBack()
    {
    }

    public virtual void OnFinish()
    {
    }

    public virtual void ToggleTemplate(SecretTemplate template)
    {
    }

    public virtual void ToggleAllFilteredTemplates(bool isSelected)
    {
    }

    protected virtual void VmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(vm.IsPlatformLogin):
            case nameof(vm.TwoFactorAuthType):
            // This matches the adapter's own property name, so it fires only if the view model
            // raises a change under that same name.
            case nameof(IsAutoCloseBrowserLogin):
                Interactor?.StepUpdated();

                break;
            // Changes to Connecting are sent through ErrorsUpdated, so the loading state refreshes
            // on the same path as errors.
            case nameof(vm.Connecting):
            case nameof(vm.HasErrors):
            case nameof(vm.ErrorMessage):
                Interactor?.ErrorsUpdated();

                break;
        }
    }

    protected string Localize(string text)
    {
        // Returns an empty string if the view model, its TextSource or the lookup result is null.
        return vm?.TextSource?.GetText(text) ?? "";
    }
}
