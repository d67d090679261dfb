//
// CreateStorageDialogAdapter.cs: Handles the C# side of the binding for ICreateStorageDialogAdapter
//
using ObjCRuntime;
using Foundation;
using AppKit;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    /// <summary>
    /// With no Name given, the protocol takes its Objective-C name from this interface; every
    /// member below is [Abstract], so an implementer has to provide all of them.
    /// </summary>
    [Protocol]
    interface CreateStorageDialogAdapter {
        [Export ("onCancel")]
        [Abstract]
        void OnCancel ();

        [Export ("onCreateStorage")]
        [Abstract]
        void OnCreateStorage ();

        /// <summary>
        /// The trailing colon in setPassword: marks the single argument, and the password arrives
        /// as a SecStrHandle rather than a string.
        /// </summary>
        [Export ("setPassword:")]
        [Abstract]
        void SetPassword (SecStrHandle handle);

        [Export ("setConfirmPassword:")]
        [Abstract]
        void SetConfirmPassword (SecStrHandle handle);

        /// <summary>
        /// Only a getter selector is exported, so Objective-C can read this value but not set it.
        /// </summary>
        [Export ("CreateNew")]
        [Abstract]
        bool CreateNew { get; }

        [Export ("HasCancelButton")]
        [Abstract]
        bool HasCancelButton { get; }

        /// <summary>
        /// A get/set pair binds two selectors: ErrorMessage for reading and setErrorMessage: for
        /// writing.
        /// </summary>
        [Export ("ErrorMessage")]
        [Abstract]
        string ErrorMessage { get; set; }

        [Export ("HasErrors")]
        [Abstract]
        bool HasErrors { get; set; }

        [Export ("EditableFolderPath")]
        [Abstract]
        bool EditableFolderPath { get; }

        [Export ("DataFolder")]
        [Abstract]
        string DataFolder { get; set; }

        [Export ("BackUpFile")]
        [Abstract]
        string BackUpFile { get; set; }

        [Export ("stateChanged")]
        [Abstract]
        void StateChanged ();

        [Export ("CreateButtonEnabled")]
        [Abstract]
        bool CreateButtonEnabled { get; set; }

        /// <summary>
        /// ArgumentSemantic.Strong makes the property retain the assigned interactor, so it stays
        /// alive while the adapter holds it.
        /// </summary>
        [Export ("interactor", ArgumentSemantic.Strong)]
        [Abstract]
        ICreateStorageInteractor Interactor { get; set; }
    }
}
