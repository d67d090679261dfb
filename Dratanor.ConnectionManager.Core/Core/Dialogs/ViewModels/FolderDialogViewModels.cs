/*
 * Three folder dialogs share one pattern: Prepare reads the request (and, for an edit, the folder
 * and its parent from the store), the view edits Name and the credentials, and Confirm or Save
 * writes the folders back through Store.Update and closes with the ids of the folders touched.
 * Cancel closes with a null response instead, so nothing is written. Confirm relies on Prepare
 * having run first, because it uses the ParentFolderId or folder that Prepare set.
 */
using System.Linq;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Creates a folder with its credentials in the folder of the request.
    /// </summary>
    public class CreateFolderDialogViewModel : RepositoryEntityDialogViewModel<CreateFolderRequest, FolderDialogResponse>
    {
        public CreateFolderDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
            ConfirmCommand = new MvxCommand(Confirm);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public string Name { get; set; }

        /// <summary>
        /// Path of the folder that receives the new one.
        /// </summary>
        public string TargetPath { get; private set; }

        public IMvxCommand ConfirmCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(CreateFolderRequest parameter)
        {
            base.Prepare(parameter);
            ParentFolderId = parameter.ParentFolderId;
            TargetPath = FolderPath(ParentFolderId);
            LoadParentCredentials();
        }

        /// <summary>
        /// When Require reports Name as missing, Confirm returns at once: nothing is added and the
        /// dialog stays open.
        /// </summary>
        private void Confirm()
        {
            if (!Require(nameof(Name), Name, "NameRequired"))
            {
                return;
            }
            // The name is trimmed before storing, so " Ops " becomes a folder named "Ops".
            var folder = Store.AddFolder(ParentFolderId, Name.Trim());
            // The credentials go onto the folder the store returned, and Update then writes them.
            ApplyCredentials(folder);
            Store.Update(folder);
            // The response lists only the id of the new folder.
            CloseWithResponse(new FolderDialogResponse(new[] { folder.Id }));
        }
    }

    /// <summary>
    /// Renames a folder and changes its credentials.
    /// </summary>
    public class EditFolderDialogViewModel : RepositoryEntityDialogViewModel<EditFolderRequest, FolderDialogResponse>
    {
        private LocalFolder folder;

        public EditFolderDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
            ConfirmCommand = new MvxCommand(Confirm);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public string Name { get; set; }

        /// <summary>
        /// Path of the folder holding the one edited.
        /// </summary>
        public string ParentFolder { get; private set; }

        public IMvxCommand ConfirmCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(EditFolderRequest parameter)
        {
            base.Prepare(parameter);
            // The request must hold exactly one id, and it must be a folder's: Single throws for
            // zero or several ids, and the cast fails for any other entity.
            folder = (LocalFolder)Store.Find(parameter.EntityIds.Single());
            // The parent's id is null when FindParent finds none.
            ParentFolderId = Store.FindParent(folder.Id)?.Id;
            ParentFolder = FolderPath(ParentFolderId);
            Name = folder.Name;
            LoadCredentials(folder);
            LoadParentCredentials();
        }

        private void Confirm()
        {
            if (!Require(nameof(Name), Name, "NameRequired"))
            {
                return;
            }
            // The folder loaded in Prepare is changed in place and then written by Update.
            folder.Name = Name.Trim();
            ApplyCredentials(folder);
            Store.Update(folder);
            CloseWithResponse(new FolderDialogResponse(new[] { folder.Id }));
        }
    }

    /// <summary>
    /// Changes the credentials of several folders at once.
    /// </summary>
    public class BulkEditFoldersDialogViewModel : BulkItemsDialogViewModel<EditFolderRequest, FolderDialogResponse>
    {
        public BulkEditFoldersDialogViewModel(ILocalRepositoryStore store, IAppSettings appSettings) : base(store, appSettings)
        {
            SaveCommand = new MvxCommand(Save);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public int FoldersCount => Entities.Count;

        public IMvxCommand SaveCommand { get; }

        public IMvxCommand CancelCommand { get; }

        private void Save()
        {
            // Every folder gets the same credentials from the dialog and is written one at a time;
            // the response then lists all their ids.
            foreach (var folder in Entities)
            {
                ApplyCredentials(folder);
                Store.Update(folder);
            }
            CloseWithResponse(new FolderDialogResponse(Entities.Select(folder => folder.Id)));
        }
    }
}
