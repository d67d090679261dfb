using System;
using System.Collections.Generic;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Interfaces
{
    /// <summary>
    /// The repositories as entity view models, shared by the sidebar tree and the explorer panes:
    /// keeps them in step with the stores, holds the node the panes are showing and the entities
    /// that were cut or copied.
    /// </summary>
    public interface IRepositoryTreeManager
    {
        /// <summary>
        /// Raised after the entities were brought in step with the stores.
        /// </summary>
        event EventHandler TreeChanged;

        /// <summary>
        /// Raised when another node is opened; the argument is the new node (null: all repositories).
        /// </summary>
        event EventHandler<RepositoryEntityViewModel> CurrentNodeChanged;

        /// <summary>
        /// Raised when a node was selected in the sidebar tree.
        /// </summary>
        event EventHandler<RepositoryEntityViewModel> TreeNodeSelected;

        MvxObservableCollection<RepositoryViewModel> Repositories { get; }

        RepositoryViewModel LocalRepository { get; }

        /// <summary>
        /// Node the explorer shows: a repository or a folder, or null for the list of repositories.
        /// </summary>
        RepositoryEntityViewModel CurrentNode { get; }

        /// <summary>
        /// Number of explorer panes that are showing CurrentNode.
        /// </summary>
        int OpenExplorers { get; }

        IReadOnlyList<RepositoryEntityViewModel> Clipboard { get; }

        bool IsCopying { get; }

        void Load();

        /// <summary>
        /// Asks the panes to show the entities again (for example to redraw cut marks).
        /// </summary>
        void Refresh();

        void NotifyTreeNodeSelected(RepositoryEntityViewModel node);

        RepositoryEntityViewModel Find(string id);

        IEnumerable<RepositoryEntityViewModel> GetChildren(RepositoryEntityViewModel node);

        IEnumerable<RepositoryEntityViewModel> GetAllEntities();

        void Open(RepositoryEntityViewModel node);

        void ExplorerOpened();

        void ExplorerClosed();

        void SetClipboard(IEnumerable<RepositoryEntityViewModel> entities, bool isCopying);

        void ClearClipboard();

        bool CanPaste(RepositoryEntityViewModel target);

        /// <summary>
        /// Copies or moves the clipboard into the target folder or repository; a cut clipboard is
        /// emptied by pasting.
        /// </summary>
        int Paste(RepositoryEntityViewModel target);

        bool CanMove(IEnumerable<RepositoryEntityViewModel> entities, RepositoryEntityViewModel target);

        int Move(IEnumerable<RepositoryEntityViewModel> entities, RepositoryEntityViewModel target);

        bool IsLocalEntity(RepositoryEntityViewModel entity);

        /// <summary>
        /// The server and folder (null: the repository) of a Secret Server node; null for others.
        /// </summary>
        (string ServerId, int? FolderId)? SecretServerNode(RepositoryEntityViewModel node);

        int SecretsTotal(RepositoryEntityViewModel node);

        void SynchronizeServers();

        System.Threading.Tasks.Task LoadServer(string serverId);

        System.Threading.Tasks.Task LoadSecrets(RepositoryEntityViewModel node, string search, int skip);

        SecretServerSecretViewModel SecretViewModel(string serverId, SecretServer.Models.SecretServerSecret secret, IEnumerable<SecretServer.Models.SecretServerTemplate> templates, RepositoryEntityViewModel parent);
    }
}
