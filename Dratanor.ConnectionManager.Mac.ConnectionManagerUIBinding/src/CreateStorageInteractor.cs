//
// CreateStorageInteractor.cs: Handles the C# side of the binding for ICreateStorageInteractor
//
using ObjCRuntime;
using Foundation;


namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    /// <summary>
    /// Empty interface so bindings can type members as ICreateStorageInteractor, as the adapter's
    /// Interactor property does.
    /// </summary>
    interface ICreateStorageInteractor {}

    /// <summary>
    /// Native name c_CreateStorageInteractor must match the Objective-C protocol.
    /// </summary>
    [Protocol (Name = "c_CreateStorageInteractor")]
    interface CreateStorageInteractor
    {
        [Export ("update")]
        [Abstract]
        void Update ();
    }
}
