/*
 * Mac explorer view controller for ExplorerViewModel. The constructor binds ConnectionTypes, which
 * fills the panel's popup with type names and selects the view model's current type. SendAction
 * routes panel clicks: Primary runs PanelClicked, and Secondary first picks a connection type,
 * then does the same. Paste clears AppDelegate.CurrentElements before running the view model's
 * command.
 */
using AppKit;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.Binding.BindingContext;
using Dratanor.ConnectionManager.Common.Models;

namespace Dratanor.ConnectionManager.Mac
{
	[Register("ExplorerViewController")]
	[MvxViewFor(typeof(ExplorerViewModel))]
	[MvxWindowPresentation("DetailViewController")]
	public class ExplorerViewController : ExplorerViewController<ExplorerViewModel>
	{
		// Panel actions after the panel's eight items (NSEventActions), one per PanelPartType.
		const int TargetPanelAction = 8;
		public ExplorerViewController()
			: base(EmptyPanelType.Mixed, "Button_Connect")
		{

			this.CreateBindingSet<ExplorerViewController, ExplorerViewModel>()
				.Bind<ExplorerViewController>(this)
				.For(v => v.ConnectionTypes)
				.To(mv => mv.ConnectionTypes)
				.Apply();

			// The command is enabled only while the view model's PasteCommand can execute.
			pasteCommand = new MvxCommand(PasteAction, () => ViewModel.PasteCommand.CanExecute());
			createSecretCommand = new ViewToModelCommand<ExplorerViewController<ExplorerViewModel>, ExplorerViewModel>(this, viewModel => viewModel.CreateSecretCommand);
		}
		public List<SecretRepositoryEntityConnectionType> ConnectionTypes
		{
			get
			{
				return connectionTypes;
			}
			set
			{
				connectionTypes = value;;
				// Names and index come from ViewModel.ConnectionTypes; a null list gives no items
				// and index 0.
				var ss = ViewModel.ConnectionTypes?.Select(s => s.Name).ToArray();
				currentTemplate = ss != null?
					ViewModel.ConnectionTypes.IndexOf(ViewModel.CurrentConnectionType): 0;
				// IndexOf returns -1 when the current type is not in the list, so this falls back
				// to the first entry.
				if (currentTemplate < 0)
					currentTemplate = 0;

				panel.Items = ss != null ? NSArray.FromStrings(ss) : null;
				UpdatePanel();
			}
		}
		private void PasteAction()
		{
			AppDelegate.CurrentElements = null;
			ViewModel.PasteCommand.Execute();
		}
		[Export("sendAction:")]
		public void SendAction(int action) {
			switch(action)
			{
				case TargetPanelAction+(int)PanelPartType.Primary:
					PanelClicked(); break;
				case TargetPanelAction + (int)PanelPartType.Secondary:
					// Popup item 0 maps to no type; selecting item 3 gives index 2. Selecting item
					// 0 keeps the previous index.
					if (panel.Button.IndexOfSelectedItem > 0)
						currentTemplate = (int)panel.Button.IndexOfSelectedItem - 1;
					ViewModel.CurrentConnectionType = ViewModel.ConnectionTypes[currentTemplate];
					// After storing the chosen type, it falls through to PanelClicked.
					goto case TargetPanelAction + (int)PanelPartType.Primary;
				default: base.SendAction(action); break;
			}
		}

		List<SecretRepositoryEntityConnectionType> connectionTypes = null;
	}
}
