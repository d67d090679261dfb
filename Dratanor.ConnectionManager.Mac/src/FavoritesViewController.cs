/*
 * Shows favorites as an explorer view in the detail window with a clipboard-style empty panel. It
 * pastes the elements held in AppDelegate.CurrentElements by handing them to the view model's move
 * action.
 */
using System;
using AppKit;
using System.Linq;
using Foundation;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.Links;
using Dratanor.ConnectionManager.Common;
using Dratanor.ConnectionManager.Common.Models;
using MvvmCross;
using MvvmCross.Platforms.Mac.Presenters.Attributes;

using CoreGraphics;
using ObjCRuntime;
using System.Dynamic;
using Dratanor.ConnectionManager.Interfaces;
using System.Security.AccessControl;
using MvvmCross.Base;
using System.Security.Cryptography.X509Certificates;

namespace Dratanor.ConnectionManager.Mac
{
	[Register("FavoritesViewController")]
	[MvxViewFor(typeof(FavoritesViewModel))]
	[MvxWindowPresentation("DetailViewController")]
	public class FavoritesViewController : ExplorerViewController<FavoritesViewModel>, IRepositoriesController
	{
		public FavoritesViewController ()
            : base (ConnectionManagerUIBinding.EmptyPanelType.Clipboard, default)
        {
			// The command is enabled only while the shared list has at least one element. A null
			// list makes the comparison false, so paste stays disabled.
			pasteCommand = new MvxCommand(PasteAction, () => AppDelegate.CurrentElements?.Count() > 0);
		}
		void PasteAction()
		{
			var copiedElementIds = AppDelegate.CurrentElements;
			// The shared list is cleared before the move, so the can-execute check turns false and
			// a second paste finds nothing.
			AppDelegate.CurrentElements = null;
			ViewModel.MoveToSelectedAction(copiedElementIds);


		}
	}
}
