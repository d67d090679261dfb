// Stands in for the MvvmCross.Platforms.Mac.Binding and .Binding.Views namespaces: the app imports them
// (ViewControllerWithCommands.cs, BulkEditRdpDialogController.cs, SharedSecretsViewController.cs) without
// naming a type from them, so each holds only this marker.
namespace MvvmCross.Platforms.Mac.Binding
{
    public static class MvxMacBindingNamespace
    {
    }
}

namespace MvvmCross.Platforms.Mac.Binding.Views
{
    public static class MvxMacBindingViewsNamespace
    {
    }
}
