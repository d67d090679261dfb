//
// ConnectionDialogInteractor.cs: Handles the C# side of the binding for IConnectionDialogInteractor
//
using ObjCRuntime;
using Foundation;


namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    /// <summary>
    /// Binds the Objective-C protocol named c_ConnectionDialogInteractor; every member is
    /// [Abstract], so an implementer must answer all three selectors, and none of them takes an
    /// argument.
    /// </summary>
    [Protocol (Name = "c_ConnectionDialogInteractor")]
    interface ConnectionDialogInteractor
    {
        [Export ("stepUpdated")]
        [Abstract]
        void StepUpdated ();

        [Export ("errorsUpdated")]
        [Abstract]
        void ErrorsUpdated ();

        [Export ("templatesUpdated")]
        [Abstract]
        void TemplatesUpdated ();
    }
}
