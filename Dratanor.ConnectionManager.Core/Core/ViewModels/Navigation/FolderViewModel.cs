/*
 * A folder node in a repository tree; its subfolders and secrets sit in observable collections
 * that the tree code clears, refills or replaces as data changes.
 */
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    public class FolderViewModel : RepositoryEntityViewModel
    {
        public FolderViewModel(string id) : base(id)
        {
        }

        public MvxObservableCollection<FolderViewModel> Folders { get; } = new MvxObservableCollection<FolderViewModel>();

        public MvxObservableCollection<SecretViewModel> Secrets { get; } = new MvxObservableCollection<SecretViewModel>();
    }
}
