using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation.Activity;
using Dratanor.ConnectionManager.Interfaces;
using Dratanor.ConnectionManager.LocalStorage;
using DryIoc;

namespace Dratanor.ConnectionManager.Core.DependencyInjection
{
    public static class LocalStorageRegistration
    {
        /// <summary>
        /// Registers the local repository store, the repository tree shared by the panes and the
        /// tracker of open sessions.
        /// </summary>
        public static void RegisterLocalStorage(this Container container)
        {
            container.Register<ILocalRepositoryStore, LocalRepositoryStore>(Reuse.Singleton);
            container.Register<IRepositoryTreeManager, RepositoryTreeManager>(Reuse.Singleton);
            container.Register<IActiveSessionsTracker, ActiveSessionsTracker>(Reuse.Singleton);
        }
    }
}
