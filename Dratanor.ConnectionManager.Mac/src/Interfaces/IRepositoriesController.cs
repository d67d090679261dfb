using System.Collections.Generic;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Foundation;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// A controller that shows repository entities through RepositoriesPresenter rows.
    /// </summary>
    public interface IRepositoriesController
    {
        /// <summary>
        /// Row presenters, reused per entity key
        /// </summary>
        Dictionary<object, RepositoriesPresenter> Cache { get; }

        RepositoryEntityViewModel SelectedItem { get; }

        List<RepositoryEntityViewModel> SelectedItems { get; }

        /// <summary>
        /// Reload the shown rows
        /// </summary>
        void Reload();

        /// <summary>
        /// Column values of a row
        /// </summary>
        NSArray Info(RepositoriesPresenter item);
    }
}
