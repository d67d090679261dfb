/*
 * Lets the user choose which mounted volumes to share, shown as a warning alert with a table of
 * checkable rows. Entries under /Volumes/ are read once in the constructor into drives and handed
 * to the view model. The shared subset arrives through the bound sharedDrives collection.
 * ReloadDrives redraws every row's checked state from that subset, and a row toggle is sent back
 * as CheckCommand with the drive name.
 */
using System.Collections.Generic;
using System.Linq;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using ObjCRuntime;
using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac
{
    [Register("LocalDrivesDialogController")]
    [MvxViewFor(typeof(LocalDrivesDialogViewModel))]
    public class LocalDrivesDialogController : DialogController<LocalDrivesDialogController, LocalDrivesDialogViewModel, LocalDrivesRequest, LocalDrivesResponse>
    {
        /// <summary>
        /// Fixed list read at construction; it defines the table rows and their order, unlike
        /// sharedDrives.
        /// </summary>
        List<string> drives;
        public MvxObservableCollection<string> sharedDrives;
        BindingContext<LocalDrivesDialogController, LocalDrivesDialogViewModel, string> SharedDrives;

        public LocalDrivesDialogController()
        {
            this.CreateBindingSet<LocalDrivesDialogController, LocalDrivesDialogViewModel>().Bind<LocalDrivesDialogController>(this).For(v => v.SharedDrives).To(mv => mv.SharedDrives).Apply();

            // The events must match the order of the buttons in the Storyboard
            Commands[0] = new ViewToModelCommand<LocalDrivesDialogController, LocalDrivesDialogViewModel>(this, viewModel => viewModel.CancelCommand);
            Commands[1] = new ViewToModelCommand<LocalDrivesDialogController, LocalDrivesDialogViewModel>(this, viewModel => viewModel.FinishCommand);
            UpdateControlsInteraction = new ModelToViewInteraction<LocalDrivesDialogController, LocalDrivesDialogViewModel, Core.Interactions.UpdateCommandsRequest>(this, model => model.UpdateCommandsInteraction, UpdateCommandsAction);

            Alert = new IAlert(
                Localize("TextBlock_Title"),
                Localize("TextBlock_Message"),
                Localize("Button_Ok"),
                Localize("Button_Cancel"), 
                3f,
                (int)NSAlertStyle.Warning,
                this);

            Alert.AddTableView(0, 30, -40, 92);

            // The error out value is discarded. ViewModel.Drives and drives hold the same list,
            // and it is filled before the binding context is created because ReloadDrives reads
            // it.
            ViewModel.Drives = drives = NSFileManager.DefaultManager.GetDirectoryContent("/Volumes/", out _).ToList();

            SharedDrives = new BindingContext<
LocalDrivesDialogController, LocalDrivesDialogViewModel, string>(this, v => v.sharedDrives, mv => mv.SharedDrives, ReloadDrives, null, null);

        }

        /// <summary>
        /// Builds one row per volume from its name and an NSNumber flag that is true when the name
        /// is in sharedDrives. For example, with drives [A, B] and sharedDrives [B], the rows are
        /// (A, false) and (B, true).
        /// </summary>
        void ReloadDrives()
        {
            var count = drives.Count;
            var rows = new NSArray[count];

            for (var i = 0; i < count; i++)
            {
                var disk = drives[i];

                rows[i] = NSArray.FromNSObjects(disk.Objc(), new NSNumber(sharedDrives.Contains(disk)));
            }

            Alert.TableContent = NSArray.FromObjects(rows);
        }

        /// <summary>
        /// Indexes drives rather than sharedDrives, since rows follow the order of drives; the view
        /// model handles the change.
        /// </summary>
        public override void StateWasChanged(int idx, int type)
        {
            ViewModel.CheckCommand.Execute(drives[idx]);
        }
    }
}
