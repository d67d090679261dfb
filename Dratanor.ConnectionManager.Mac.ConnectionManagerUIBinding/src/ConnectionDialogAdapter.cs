/*
 * Binds an Objective-C protocol so that C# code can read and write a dialog's state through the
 * exported property selectors and call its actions through the exported method selectors. Every
 * member is marked Abstract, so a conforming native class must implement all of them. Properties
 * declared with only a getter map to read-only selectors, so flags such as CanGoNext, CanConnect
 * and CanFinish can be read but not assigned from this side.
 */
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
  /// <summary>
  /// Protocol on an interface makes the binding treat it as an Objective-C protocol, not as a class
  /// with a base type.
  /// </summary>
  [Protocol]
  interface ConnectionDialogAdapter {
    /// <summary>
    /// Retain declares a strong reference to the assigned interactor.
    /// </summary>
    [Abstract]
    [Export ("interactor", ArgumentSemantic.Retain)]
    IConnectionDialogInteractor Interactor { get; set; }

    [Abstract]
    [Export ("title")]
    string Title { get; }

    /// <summary>
    /// Assign declares that the enum value is stored plainly, with no ownership.
    /// </summary>
    [Abstract]
    [Export ("currentStep", ArgumentSemantic.Assign)]
    VaultCreatingStep CurrentStep { get; set; }

    [Abstract]
    [Export ("connectionName")]
    string ConnectionName { get; set; }

    [Abstract]
    [Export ("connectionUrl")]
    string ConnectionUrl { get; set; }

    [Abstract]
    [Export ("authType", ArgumentSemantic.Assign)]
    VaultType AuthType { get; set; }

    /// <summary>
    /// Copy declares that the setter keeps its own copy of the array, not the caller's instance.
    /// </summary>
    [Abstract]
    [Export ("authTypes", ArgumentSemantic.Copy)]
    NSNumber [] AuthTypes { get; set; }

    [Abstract]
    [Export ("username")]
    string Username { get; set; }

    /// <summary>
    /// This handle has no setter, so a new handle is supplied through SetPassword instead.
    /// </summary>
    [Abstract]
    [Export ("passwordHandle", ArgumentSemantic.Retain)]
    SecStrHandle PasswordHandle { get; }

    [Abstract]
    [Export ("domain")]
    string Domain { get; set; }

    [Abstract]
    [Export ("twoFactorAuthType", ArgumentSemantic.Assign)]
    TwoFactorAuthType TwoFactorAuthType { get; set; }

    [Abstract]
    [Export ("pinCode")]
    string PinCode { get; set; }

    [Abstract]
    [Export ("storeCredentials")]
    bool StoreCredentials { get; set; }

    [Abstract]
    [Export ("disableStoreCredentials")]
    bool DisableStoreCredentials { get; }

    [Abstract]
    [Export ("isLaunchAutomatically")]
    bool IsLaunchAutomatically { get; set; }

    [Abstract]
    [Export ("correctSecretServerVersion")]
    bool CorrectSecretServerVersion { get; }

    [Abstract]
    [Export ("isLoading")]
    bool IsLoading { get; }

    [Abstract]
    [Export ("errorMessage")]
    string ErrorMessage { get; }

    [Abstract]
    [Export ("hasErrors")]
    bool HasErrors { get; }

    [Abstract]
    [Export ("isPlatformLogin")]
    bool IsPlatformLogin { get; }

    [Abstract]
    [Export ("selectAllTemplates")]
    bool SelectAllTemplates { get; set; }

    [Abstract]
    [Export ("templateFilter")]
    string TemplateFilter { get; set; }

    [Abstract]
    [Export ("filteredTemplates", ArgumentSemantic.Copy)]
    SecretTemplate [] FilteredTemplates { get; }

    [Abstract]
    [Export ("showBackButton")]
    bool ShowBackButton { get; }

    [Abstract]
    [Export ("canGoNext")]
    bool CanGoNext { get; }

    [Abstract]
    [Export ("canConnect")]
    bool CanConnect { get; }

    [Abstract]
    [Export ("canFinish")]
    bool CanFinish { get; }

    [Abstract]
    [Export ("isAutoCloseBrowserLogin")]
    bool IsAutoCloseBrowserLogin { get; set; }

    /// <summary>
    /// The trailing colon marks one argument in the selector, while selectors without a colon, such
    /// as onCancel, take none.
    /// </summary>
    [Abstract]
    [Export ("setPassword:")]
    void SetPassword (SecStrHandle handle);

    [Abstract]
    [Export ("toggleTemplate:")]
    void ToggleTemplate (SecretTemplate template_);

    [Abstract]
    [Export ("toggleAllFilteredTemplates:")]
    void ToggleAllFilteredTemplates (bool isSelected);

    [Abstract]
    [Export ("onCancel")]
    void OnCancel ();

    [Abstract]
    [Export ("onNext")]
    void OnNext ();

    [Abstract]
    [Export ("onBack")]
    void OnBack ();

    [Abstract]
    [Export ("onFinish")]
    void OnFinish ();

    [Abstract]
    [Export ("onConnect")]
    void OnConnect ();
  }
}
