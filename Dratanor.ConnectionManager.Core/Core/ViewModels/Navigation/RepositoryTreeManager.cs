/*
 * Keeps the navigation tree's view models: the local repository, rebuilt from
 * ILocalRepositoryStore each time the store raises Changed, alongside the server repositories
 * handled by SynchronizeServers. Synchronize reuses the view model of every entity whose id still
 * exists, swaps in a new entities map for Find, prunes the clipboard and moves the open node to a
 * surviving ancestor. Open tracks the node the explorer shows. Paste and Move check that sources
 * and target are local and unlocked before handing ids to the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dratanor.ConnectionManager.Core.Constants;
using Dratanor.ConnectionManager.Interfaces;
using Dratanor.ConnectionManager.LocalStorage;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    public partial class RepositoryTreeManager : IRepositoryTreeManager
    {
        /// <summary>
        /// Id of the local repository; Find returns it from Repositories, as repositories are not
        /// kept in entities.
        /// </summary>
        public const string LocalRepositoryId = "LocalRepository";

        private readonly ILocalRepositoryStore store;
        private readonly ILogger logger = MvxLogHost.GetLog<RepositoryTreeManager>();
        /// <summary>
        /// Maps ids to local folders and secrets and to server folders; Synchronize replaces the
        /// whole dictionary instead of editing it.
        /// </summary>
        private Dictionary<string, RepositoryEntityViewModel> entities = new Dictionary<string, RepositoryEntityViewModel>();
        private List<RepositoryEntityViewModel> clipboard = new List<RepositoryEntityViewModel>();

        public RepositoryTreeManager(ILocalRepositoryStore store)
        {
            this.store = store;
            // The local repository is created and listed first, before any server repository.
            LocalRepository = new RepositoryViewModel(LocalRepositoryId, LocalRepositoryName(), true);
            Repositories.Add(LocalRepository);
            store.Changed += (sender, e) => Synchronize();
        }

        public event EventHandler TreeChanged;

        public event EventHandler<RepositoryEntityViewModel> CurrentNodeChanged;

        public event EventHandler<RepositoryEntityViewModel> TreeNodeSelected;

        public MvxObservableCollection<RepositoryViewModel> Repositories { get; } = new MvxObservableCollection<RepositoryViewModel>();

        public RepositoryViewModel LocalRepository { get; }

        public RepositoryEntityViewModel CurrentNode { get; private set; }

        public int OpenExplorers { get; private set; }

        public IReadOnlyList<RepositoryEntityViewModel> Clipboard => clipboard;

        public bool IsCopying { get; private set; }

        public void Load()
        {
            // Load raises the store's Changed, which brings the entities in step.
            store.Load();
            // Runs after the local data is loaded and brings the server repositories in line with
            // the configured servers.
            SynchronizeServers();
        }

        public void Refresh()
        {
            TreeChanged?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyTreeNodeSelected(RepositoryEntityViewModel node)
        {
            TreeNodeSelected?.Invoke(this, node);
        }

        /// <summary>
        /// Looks in entities first, then among the repositories; a null id returns early because a
        /// Dictionary lookup throws on a null key.
        /// </summary>
        public RepositoryEntityViewModel Find(string id)
        {
            if (id == null)
            {
                return null;
            }
            return entities.TryGetValue(id, out var entity) ? entity : Repositories.FirstOrDefault(repository => repository.Id == id);
        }

        public IEnumerable<RepositoryEntityViewModel> GetChildren(RepositoryEntityViewModel node)
        {
            // Returns snapshots with folders before secrets: null gives the repositories, a locked
            // repository gives nothing, and secrets or other nodes have no children.
            switch (node)
            {
                case null:
                    return Repositories.ToList();
                case RepositoryViewModel repository:
                    return repository.IsLocked ? Enumerable.Empty<RepositoryEntityViewModel>() : repository.Folders.Cast<RepositoryEntityViewModel>().Concat(repository.Secrets).ToList();
                case FolderViewModel folder:
                    return folder.Folders.Cast<RepositoryEntityViewModel>().Concat(folder.Secrets).ToList();
                default:
                    return Enumerable.Empty<RepositoryEntityViewModel>();
            }
        }

        public IEnumerable<RepositoryEntityViewModel> GetAllEntities()
        {
            // Depth-first pre-order walk without recursion: repositories and children are pushed
            // last to first so they pop in list order, and repositories themselves are not
            // yielded. A repository holding folder A (with s1) and secret s2 yields A, s1, s2.
            var pending = new Stack<RepositoryEntityViewModel>(Repositories.Reverse());
            while (pending.Count > 0)
            {
                var node = pending.Pop();
                var children = GetChildren(node).ToList();
                for (var i = children.Count - 1; i >= 0; i--)
                {
                    pending.Push(children[i]);
                }
                if (node is not RepositoryViewModel)
                {
                    yield return node;
                }
            }
        }

        public void Open(RepositoryEntityViewModel node)
        {
            // A connection is shown inside the folder holding it.
            if (node is SecretViewModel)
            {
                node = node.Parent;
            }
            // Reopening the node that is already open raises no event and loads nothing.
            if (ReferenceEquals(CurrentNode, node))
            {
                return;
            }
            CurrentNode = node;
            CurrentNodeChanged?.Invoke(this, node);
            // Server folders and repositories load their first page in the background; local nodes
            // have no server place.
            if (SecretServerNode(node) != null)
            {
                _ = LoadSecretsQuietly(node);
            }
        }

        public void ExplorerOpened()
        {
            OpenExplorers++;
        }

        public void ExplorerClosed()
        {
            // Never drops below zero, even when closes outnumber opens.
            OpenExplorers = Math.Max(0, OpenExplorers - 1);
        }

        public void SetClipboard(IEnumerable<RepositoryEntityViewModel> entities, bool isCopying)
        {
            // Repositories and other node kinds are dropped and duplicates removed; the previous
            // clipboard is replaced.
            clipboard = entities.Where(entity => entity is FolderViewModel || entity is SecretViewModel).Distinct().ToList();
            IsCopying = isCopying;
        }

        public void ClearClipboard()
        {
            clipboard = new List<RepositoryEntityViewModel>();
        }

        public bool CanPaste(RepositoryEntityViewModel target)
        {
            // A connection target becomes the folder holding it; for a cut, pasting folder A into
            // A or into A\B fails because the target lies within A, while a copy is allowed.
            target = PasteTarget(target);
            if (clipboard.Count == 0 || target == null || !IsLocalEntity(target) || target.Repository.IsLocked)
            {
                return false;
            }
            // Only entities of the local repository can be pasted; a cut one cannot go below itself.
            return clipboard.All(IsLocalEntity) && (IsCopying || clipboard.All(entity => entity is not FolderViewModel || !target.IsWithin(entity)));
        }

        public int Paste(RepositoryEntityViewModel target)
        {
            if (!CanPaste(target))
            {
                return 0;
            }
            var folderId = FolderId(PasteTarget(target));
            var ids = clipboard.Select(entity => entity.Id).ToList();
            if (IsCopying)
            {
                // A copy keeps the clipboard so it can be pasted again and returns how many items
                // Copy reported.
                return store.Copy(ids, folderId).Count;
            }
            // A cut empties the clipboard before moving, so the moved entities cannot be pasted a
            // second time.
            ClearClipboard();
            return store.Move(ids, folderId);
        }

        public bool CanMove(IEnumerable<RepositoryEntityViewModel> entities, RepositoryEntityViewModel target)
        {
            target = PasteTarget(target);
            // Null entries are ignored; a null or empty list, or a target that is not local or is
            // locked, refuses the move.
            var list = entities?.Where(entity => entity != null).ToList();
            if (list == null || list.Count == 0 || target == null || !IsLocalEntity(target) || target.Repository.IsLocked)
            {
                return false;
            }
            var folderId = FolderId(target);
            // Every entity must be local, but the store has to accept just one of them for the
            // move to be offered.
            return list.All(IsLocalEntity) && list.Any(entity => store.CanMove(entity.Id, folderId));
        }

        public int Move(IEnumerable<RepositoryEntityViewModel> entities, RepositoryEntityViewModel target)
        {
            if (!CanMove(entities, target))
            {
                return 0;
            }
            // The store gets every non-null id and decides for each one; its count is returned.
            return store.Move(entities.Where(entity => entity != null).Select(entity => entity.Id).ToList(), FolderId(PasteTarget(target)));
        }

        public bool IsLocalEntity(RepositoryEntityViewModel entity)
        {
            // Walks the parent chain through Repository, so a node with no repository above it is
            // not local.
            return entity?.Repository != null && entity.Repository.IsLocalRepository;
        }

        /// <summary>
        /// Folder or repository that receives pasted or moved entities: a connection passes them to
        /// the folder holding it.
        /// </summary>
        private static RepositoryEntityViewModel PasteTarget(RepositoryEntityViewModel target)
        {
            return target is SecretViewModel ? target.Parent : target;
        }

        private static string FolderId(RepositoryEntityViewModel target)
        {
            // Only a folder has an id to pass; a repository target gives null.
            return target is FolderViewModel folder ? folder.Id : null;
        }

        /// <summary>
        /// The tree's header text for the local repository; its key while no texts are loaded.
        /// </summary>
        private static string LocalRepositoryName()
        {
            // Any failure of the language binder, or a missing text, yields the key itself.
            const string key = "TreeViewHeader_Secrets";
            try
            {
                return new MvvmCross.Localization.MvxLanguageBinder(App.TextNamespace, "RepositoriesViewModel").GetText(key) ?? key;
            }
            catch (Exception)
            {
                return key;
            }
        }

        /// <summary>
        /// Brings the entities of the local repository in step with the store, keeping the view
        /// model of every entity that still exists.
        /// </summary>
        private void Synchronize()
        {
            var previous = entities;
            // The entities of the other repositories (Secret Server folders) stay as they are.
            var current = previous.Where(pair => !IsLocalEntity(pair.Value)).ToDictionary(pair => pair.Key, pair => pair.Value);
            // The lock state is taken from the store on every change.
            LocalRepository.IsLocked = store.IsLocked;
            var data = store.Data;
            // previous supplies view models to reuse by id while current collects the rebuilt
            // ones, and entities switches to the new map in one step once the tree is done.
            SynchronizeChildren(LocalRepository, data.Folders, data.Secrets, LocalRepository.Folders, LocalRepository.Secrets, previous, current);
            entities = current;

            // Entities that are gone leave the clipboard, and the open node falls back to the
            // nearest remaining ancestor.
            clipboard = clipboard.Where(entity => current.ContainsKey(entity.Id)).Select(entity => current[entity.Id]).ToList();
            // A removed open node falls back to the nearest ancestor still present, found through
            // its old Parent links, and repositories always count as present; with A\B open and B
            // deleted, A becomes current, or the repository if A is gone too.
            if (CurrentNode != null && CurrentNode is not RepositoryViewModel && !current.ContainsKey(CurrentNode.Id))
            {
                var fallback = CurrentNode.Ancestors().FirstOrDefault(ancestor => ancestor is RepositoryViewModel || current.ContainsKey(ancestor.Id));
                logger.LogDebug("Open folder {Id} was removed", CurrentNode.Id);
                CurrentNode = fallback;
                CurrentNodeChanged?.Invoke(this, fallback);
            }
            // TreeChanged is raised after every synchronization, whether or not anything changed.
            TreeChanged?.Invoke(this, EventArgs.Empty);
        }

        private void SynchronizeChildren(RepositoryEntityViewModel parent, List<LocalFolder> folders, List<LocalSecret> secrets, MvxObservableCollection<FolderViewModel> folderViewModels, MvxObservableCollection<SecretViewModel> secretViewModels, Dictionary<string, RepositoryEntityViewModel> previous, Dictionary<string, RepositoryEntityViewModel> current)
        {
            // A renamed or (un)starred entity is shown again by replacing its list, as the views
            // read names and stars when a list changes.
            var shownChanged = false;
            // Siblings are ordered by name, ignoring case under the current culture.
            var newFolders = folders.OrderBy(folder => folder.Name, StringComparer.CurrentCultureIgnoreCase).Select(folder =>
            {
                // The previous view model is reused only when the id belonged to one of the same
                // kind; otherwise a new one is made.
                var viewModel = previous.TryGetValue(folder.Id, out var existing) && existing is FolderViewModel existingFolder ? existingFolder : new FolderViewModel(folder.Id);
                // Compared before Fill overwrites Name and IsFavorite; a single change at this
                // level sets the flag, which replaces both lists.
                shownChanged |= viewModel.Name != folder.Name || viewModel.IsFavorite != folder.IsFavorite;
                Fill(viewModel, folder, parent);
                current[folder.Id] = viewModel;
                // Children are synchronized depth first, so current holds the whole subtree before
                // this folder is returned.
                SynchronizeChildren(viewModel, folder.Folders, folder.Secrets, viewModel.Folders, viewModel.Secrets, previous, current);
                return viewModel;
            }).ToList();
            var newSecrets = secrets.OrderBy(secret => secret.Name, StringComparer.CurrentCultureIgnoreCase).Select(secret =>
            {
                var viewModel = previous.TryGetValue(secret.Id, out var existing) && existing is SecretViewModel existingSecret ? existingSecret : new SecretViewModel(secret.Id);
                shownChanged |= viewModel.Name != secret.Name || viewModel.IsFavorite != secret.IsFavorite;
                Fill(viewModel, secret, parent);
                current[secret.Id] = viewModel;
                return viewModel;
            }).ToList();
            // A list that already holds the same view models in the same order is left untouched
            // unless something shown changed.
            if (shownChanged || !folderViewModels.SequenceEqual(newFolders))
            {
                folderViewModels.ReplaceWith(newFolders);
            }
            if (shownChanged || !secretViewModels.SequenceEqual(newSecrets))
            {
                secretViewModels.ReplaceWith(newSecrets);
            }
        }

        private static void Fill(FolderViewModel viewModel, LocalFolder folder, RepositoryEntityViewModel parent)
        {
            // Parent is set on every pass, so a reused view model that moved to another folder
            // gets its new parent.
            viewModel.Parent = parent;
            viewModel.Name = folder.Name;
            viewModel.IsFavorite = folder.IsFavorite;
            SecretColumns.Fill(viewModel, folder);
        }

        private static void Fill(SecretViewModel viewModel, LocalSecret secret, RepositoryEntityViewModel parent)
        {
            viewModel.Parent = parent;
            viewModel.Name = secret.Name;
            viewModel.IsFavorite = secret.IsFavorite;
            viewModel.Type = secret.Type;
            viewModel.Secret = secret.Secret;
            viewModel.LastAccessed = secret.LastAccessed;
            SecretColumns.Fill(viewModel, secret);
        }
    }
}
