using System.Collections.Generic;
using System.Linq;
using Dratanor.ConnectionManager.Common.Models;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    /// <summary>
    /// A node of a repository: the repository itself, a folder or a connection (secret). Shown as a
    /// tree node in the sidebar and as a row in the explorer grid.
    /// </summary>
    public abstract class RepositoryEntityViewModel : MvxViewModel
    {
        private string name;
        private bool isFavorite;

        protected RepositoryEntityViewModel(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public bool IsFavorite
        {
            get => isFavorite;
            set => SetProperty(ref isFavorite, value);
        }

        /// <summary>
        /// Repository this entity belongs to (the repository itself for a repository).
        /// </summary>
        public virtual RepositoryViewModel Repository => Parent?.Repository;

        /// <summary>
        /// Folder or repository holding this entity; null for a repository.
        /// </summary>
        public RepositoryEntityViewModel Parent { get; set; }

        /// <summary>
        /// Values of the grid columns, keyed by ColumnDefinition.UnequalName.
        /// </summary>
        public ColumnValueCollection ColumnValues { get; } = new ColumnValueCollection();

        /// <summary>
        /// Ways this entity can be launched; empty for entities that are not launched through a
        /// launcher.
        /// </summary>
        public virtual IEnumerable<SecretLauncher> Launchers => Enumerable.Empty<SecretLauncher>();

        /// <summary>
        /// Folder path below the repository, folder names joined with "\".
        /// </summary>
        public string FolderPath => string.Join("\\", Ancestors().OfType<FolderViewModel>().Reverse().Select(folder => folder.Name));

        /// <summary>
        /// Ancestors from the parent up to the repository.
        /// </summary>
        public IEnumerable<RepositoryEntityViewModel> Ancestors()
        {
            for (var parent = Parent; parent != null; parent = parent.Parent)
            {
                yield return parent;
            }
        }

        /// <summary>
        /// Ancestors as the tree view walks them: the repository on top, the parent at the bottom.
        /// </summary>
        public Stack<object> GetParentModels()
        {
            var stack = new Stack<object>();
            foreach (var ancestor in Ancestors())
            {
                stack.Push(ancestor);
            }
            return stack;
        }

        /// <summary>
        /// True when this entity is the given one or lies below it.
        /// </summary>
        public bool IsWithin(RepositoryEntityViewModel entity)
        {
            return entity != null && (ReferenceEquals(this, entity) || Ancestors().Contains(entity));
        }
    }
}
