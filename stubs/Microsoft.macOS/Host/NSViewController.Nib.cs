// Stands in for the nib loading of AppKit's NSViewController (loadView): the .xib named by the
// controller's nib name, or else by its registered class name, is read from beside the program
// (or its Resources folder); its objects are built and the File's Owner outlets set on the controller.
using ObjCRuntime;

namespace AppKit
{
    public partial class NSViewController
    {
        string requestedNibName;

        /// <summary>Loads the controller's .xib when there is one; without one the view stays unset (a plain NSView follows).</summary>
        void LoadNib ()
        {
            var path = InterfaceBuilder.FindResource (NibName, "xib") ?? (NibName is null ? InterfaceBuilder.FindResource (Runtime.GetRegisteredName (GetType ()), "xib") : null);
            if (path is null)
                return;
            new InterfaceBuilder (this).LoadNib (InterfaceBuilder.Read (path));
        }
    }
}
