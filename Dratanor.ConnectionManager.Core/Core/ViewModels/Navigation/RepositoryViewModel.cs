/*
 * Holds a repository node's lock state and its root folders and secrets as observable collections.
 * Setting IsLocked or IsUnlocking raises change notices through SetProperty, and Repository
 * returns the node itself.
 */
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    /// <summary>
    /// A repository: the local repository or a Secret Server. Folders are the top-level folders,
    /// Secrets the connections at its root.
    /// </summary>
    public class RepositoryViewModel : RepositoryEntityViewModel
    {
        private bool isLocked;
        private bool isUnlocking;

        public RepositoryViewModel(string id, string name, bool isLocalRepository) : base(id)
        {
            Name = name;
            IsLocalRepository = isLocalRepository;
        }

        /// <summary>
        /// A repository has no Parent, so the base walk up Parent stops here: a descendant whose
        /// chain reaches this node resolves Repository to this instance.
        /// </summary>
        public override RepositoryViewModel Repository => this;

        public bool IsLocalRepository { get; }

        public bool IsLocked
        {
            get => isLocked;
            set => SetProperty(ref isLocked, value);
        }

        /// <summary>
        /// The explorer checks this before IsLocked, so a repository that is still locked while
        /// unlocking shows as loading.
        /// </summary>
        public bool IsUnlocking
        {
            get => isUnlocking;
            set => SetProperty(ref isUnlocking, value);
        }

        public MvxObservableCollection<FolderViewModel> Folders { get; } = new MvxObservableCollection<FolderViewModel>();

        public MvxObservableCollection<SecretViewModel> Secrets { get; } = new MvxObservableCollection<SecretViewModel>();
    }
}
