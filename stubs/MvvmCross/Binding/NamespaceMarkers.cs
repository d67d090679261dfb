// Stands in for the MvvmCross.Binding.Binders namespace: the app imports it (ExplorerViewController{T}.cs)
// without naming a type from it, so it holds only this marker.
namespace MvvmCross.Binding.Binders
{
    public static class MvxBindersNamespace
    {
    }
}
