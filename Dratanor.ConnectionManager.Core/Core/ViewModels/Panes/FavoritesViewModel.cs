using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Interfaces;
using Dratanor.ConnectionManager.LocalStorage;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// The favourites pane: the folders and connections marked as favourite in every repository.
    /// </summary>
    public class FavoritesViewModel : ExplorerViewModelBase
    {
        public FavoritesViewModel(IRepositoryTreeManager treeManager, ILocalRepositoryStore store) : base(treeManager, store)
        {
        }

        public override TabImage? Image => TabImage.FavoritesTab;

        public override async Task Initialize()
        {
            // The pane's view is built right after Initialize starts; the content is read once the
            // view is up, so the view sees it arrive.
            await Task.Yield();
            if (!TreeManager.LocalRepository.IsLocked && !Store.IsLoaded)
            {
                TreeManager.Load();
            }
            Reload();
            await base.Initialize();
        }

        /// <summary>
        /// Pasting into the favourites marks the copied entities (by id) as favourite.
        /// </summary>
        public void MoveToSelectedAction(List<string> ids)
        {
            var entities = (ids ?? new List<string>()).Select(TreeManager.Find).Where(entity => entity != null && (entity is FolderViewModel || entity is SecretViewModel)).ToList();
            if (entities.Count > 0)
            {
                Store.SetFavorite(entities.Select(entity => entity.Id), true);
            }
            TreeManager.ClearClipboard();
        }

        protected override IEnumerable<RepositoryEntityViewModel> LoadItems()
        {
            return TreeManager.GetAllEntities().Where(entity => entity.IsFavorite);
        }

        protected override ExplorerContentType GetContentType()
        {
            return ExplorerContentType.Favorites;
        }

        /// <summary>
        /// A favourite folder opens in the Connections pane.
        /// </summary>
        protected override void OpenSelectedItem()
        {
            if (SelectedItem is FolderViewModel folder)
            {
                TreeManager.Open(folder);
                NavigationService.Navigate<ExplorerViewModel, DummyRequest>(new DummyRequest());
                return;
            }
            base.OpenSelectedItem();
        }
    }
}
