/*
 * Shows the user's recent connections as rows in a table inside a borderless box, and shows an
 * empty panel in its place when the list is empty. A binding context keeps the secrets field in
 * step with the view model's Secrets and calls ReloadRecent, which passes the list to the root
 * presenter and reloads the table. The table gets each row from
 * RepositoriesPresenter.ChildAtIndex. That method reuses or creates a presenter held in the
 * controller's Cache, sets the presenter's state and calls Update, which asks the controller's
 * Info for the column strings. When a row reports change type 1, CreateSessionCommand runs with
 * that row's recent connection.
 */
using System;
using System.Collections.Generic;
using Foundation;
using AppKit;
using CoreGraphics;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using Dratanor.ConnectionManager.Common.Utils;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac
{
	[Register("RecentConnectionsViewController")]
	[MvxViewFor(typeof(RecentConnectionsViewModel))]
	[MvxWindowPresentation("DetailViewController", null)]
	public class RecentConnectionsViewController: ViewController<RecentConnectionsViewModel>, IRepositoriesController
	{
		/// <summary>
		/// Filled through the Recents binding from the view model's Secrets; ReloadRecent reads its
		/// Count, so it must be set before a reload.
		/// </summary>
		public MvxObservableCollection<RecentSecretViewModel> secrets;

		NSBox box;
		IListView tableView;
		RepositoriesPresenter root;
		EmptyPanel emptyPanelView;

		BindingContext<RecentConnectionsViewController, RecentConnectionsViewModel, RecentSecretViewModel> Recents;
		public ViewToModelCommandWithArgument<RecentConnectionsViewController, RecentConnectionsViewModel, object> createSessionCommand;
				


		/// <summary>
		/// Shared by every presenter made by ChildAtIndex, so a row object is reused across reloads
		/// as long as its key stays equal.
		/// </summary>
		public Dictionary<object, RepositoriesPresenter> Cache { get { return cache; } }
		Dictionary<object, RepositoriesPresenter> cache = new Dictionary<object, RepositoriesPresenter>();

		/// <summary>
		/// The recents list has no selection, so both return null; ChildAtIndex reads them with ?.
		/// and treats null as not selected.
		/// </summary>
		public List<RepositoryEntityViewModel> SelectedItems => null;
		public RepositoryEntityViewModel SelectedItem => null;



		public RecentConnectionsViewController()
		{
			box = new NSBox(new CGRect(20, 20, 60, 60));
			box.AutoresizingMask = NSViewResizingMask.WidthSizable |NSViewResizingMask.HeightSizable;
			box.ContentViewMargins = new CGSize(0, 0);

			// View holds both the empty panel from LoadView and this box, and ReloadRecent shows
			// or hides each of these subviews.
			View.AddSubview(box);
			box.BoxType = NSBoxType.Custom;

			tableView = new IListView(6, box, this);

			// Each string is parsed back into a number and used as an index into the shared column
			// widths; for example, i = 1 gives column 4. SetupColumnInfo runs first so that those
			// widths are read after it.
			var columns = NSArray.FromStrings("0", "4", "1", "5");
			var columnWidths = new NSMutableArray();
			var columnIndexes = new NSMutableIndexSet();
			ExplorerViewController<ExplorerViewModel>.SetupColumnInfo();
			for (int i = 0; i < 4; i++)
			{
				var column = int.Parse(columns.GetItem<NSString>((uint)i));
				columnWidths.Add(new NSNumber(ExplorerViewController<ExplorerViewModel>.ColumnWidths[column]));
				columnIndexes.Add((uint)column);
			}
			tableView.SetColumns(columnIndexes, columns, columnWidths, true);
			box.BorderColor = tableView.GridColor;

			tableView.Root = root = new RepositoriesPresenter(this);

			createSessionCommand = new ViewToModelCommandWithArgument<RecentConnectionsViewController, RecentConnectionsViewModel, object>(this, viewModel => viewModel.CreateSessionCommand);

			Recents = new BindingContext<RecentConnectionsViewController, RecentConnectionsViewModel, RecentSecretViewModel>(this, vc => vc.secrets, vm => vm.Secrets, ReloadRecent);

		}

		public override void LoadView()
		{
			View = new NSView(new CGRect(0, 0, 100, 100));

			emptyPanelView = new EmptyPanel(EmptyPanelType.RECENTS, View.Frame);
			emptyPanelView.WantsLayer = true;
			emptyPanelView.TranslatesAutoresizingMaskIntoConstraints = false;
			View.AddSubview(emptyPanelView);

			NSLayoutConstraint.ActivateConstraints(
				emptyPanelView.WidthAnchor.ConstraintEqualTo(View.WidthAnchor),
				emptyPanelView.HeightAnchor.ConstraintEqualTo(View.HeightAnchor),
				emptyPanelView.CenterXAnchor.ConstraintEqualTo(View.CenterXAnchor),
				emptyPanelView.CenterYAnchor.ConstraintEqualTo(View.CenterYAnchor)
			);


		}
		public override void ViewDidAppear()
		{
			base.ViewDidAppear();

			// The scroll view is sized from the box bounds only once the view appears, with a
			// 10-point left inset, 20 points less width and 4 points less height.
			tableView.EnclosingScrollView.Frame = new CGRect(10, 0, box.Bounds.Width - 20, box.Bounds.Height -4);
		}

		void ReloadRecent()
		{
			root.ChildrenCount = secrets.Count;

			var isEmptyRecent = secrets.Count == 0;

			foreach (var item in View.Subviews)
			{
				// Parsed as (item != emptyPanelView) == isEmptyRecent. With no recents the box
				// gets true == true and is hidden, while the panel gets false == true and is
				// shown. With recents the results are the other way round.
				item.Hidden = item != emptyPanelView == isEmptyRecent;
			}
			root.Recents = secrets;
			tableView.Reload();
		}

		public void Reload()
		{

		}

		public NSArray Info(RepositoriesPresenter item)
		{
			// Returns ten strings in the column order the list expects, with null type or source
			// replaced by "". It reads item.Recent with no check, so only recent rows should reach
			// it.
			return NSArray.FromStrings(item.Recent.ConnectionType ?? "",
				item.Recent.ConnectionType ?? "",
				"",
				"",
				"",
				"",
				item.Recent.ConnectionSource ?? "",
				item.Recent.ConnectionSource ?? "",
				item.Recent.ConnectedOn.GetStringRepesantation(),
				item.Recent.ConnectedOn.Tooltip());
		}
		[Export("itemWasChanged:type:")]
		public bool ItemWasChanged(RepositoriesPresenter controller, int type)
		{
			// Only change type 1 starts a session with the row's recent connection. Every call
			// returns false.
			if (type == 1)
			{
				createSessionCommand.Execute(controller.Recent);
			}

			return false;
		}

		[Export("selectAll:clear:")]
		public void SelectAll(bool _1, bool _2)
		{
		}

		[Export("tableColumnsWereChanged")]
		public void TableColumnsWereChanged()
		{
		}

		[Export("viewDidScrollToEnd")]
		public void ViewDidScrollToEnd()
		{
		}
	}

	/// <summary>
	/// Wraps one table row, or the root row, and builds its children on demand from a repository,
	/// folder, folder-content or recents list.
	/// </summary>
	public class RepositoriesPresenter : IListItem
	{
		public RepositoryViewModel Repository;
		public RecentSecretViewModel Recent;
		public FolderViewModel Folder;
		public SecretViewModel Secret;
		public IRepositoriesController Controller;
		object FolderContent;
		IDisposable subscription;
		/// <summary>
		/// Static, so every presenter shows this same name for a local repository in Update.
		/// </summary>
		public static string LocalRepository;

		public MvxObservableCollection<RecentSecretViewModel> Recents;
		public MvxObservableCollection<RepositoryEntityViewModel> folderContent;
		BindingContext<RepositoriesViewController, RepositoriesViewModel, RepositoryEntityViewModel> Content;


		public RepositoriesPresenter(IRepositoriesController controller)
		{
			// With a null controller the presenter gets no Controller and no Content binding, so
			// its later calls that reach Controller would fail.
			if (controller == null)
				return;

			Controller = controller;

			Content = new BindingContext<RepositoriesViewController, RepositoriesViewModel, RepositoryEntityViewModel>(Controller.Reload);
		}

		public void SetFolderContent(object folderContent)
		{
			// Passing the same collection again keeps the existing subscription.
			if (FolderContent == folderContent)
				return;

			// The old subscription is disposed first, so a replaced collection no longer triggers
			// reloads.
			if (subscription != null)
			{
				subscription.Dispose();
				subscription = null;
			}

			FolderContent = folderContent;

			if (folderContent is System.Collections.Specialized.INotifyCollectionChanged obsservableCollection)
			{
				// Held by a weak subscription; any change to the collection calls
				// Controller.Reload.
				subscription = obsservableCollection.WeakSubscribe(CollectionChangedOnCollectionChanged);
			}
		}

		public void CollectionChangedOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
		{
			Controller.Reload();
		}

		[Export("childAtIndex:")]
		public RepositoriesPresenter ChildAtIndex(int index)
		{
			// The child's repository comes from this row's own Repository first. Failing that it
			// comes from folderContent, then from FolderContent as a repository list, unless
			// Recents is set, which gives null.
			var repository = Repository ?? (folderContent != null ? folderContent[index] as RepositoryViewModel
				: Recents != null ? null : ((MvxObservableCollection<RepositoryViewModel>)FolderContent)[index]);

			// A folder list is taken only when neither folderContent nor Recents is set, from this
			// row's Folder or from the repository.
			var folders = folderContent == null && Recents == null ? Folder == null ? repository.Folders : Folder.Folders : null;

			var folder = folderContent != null ? folderContent[index] as FolderViewModel : Repository != null ? folders[index] : null;

			var secret = folderContent != null ? folderContent[index] as SecretViewModel : null;
			var recent = Recents != null ? Recents[index] : null; 
			// A recent connection is its own key. A local repository's items are keyed by Id, and
			// other repositories key folders and secrets by the object itself. For example,
			// Recents[2] gives a key equal to that recent, with no repository, folder or secret.
			object key = recent ?? (repository == null || !repository.IsLocalRepository
				? secret == null ? folder == null ? repository.Id : (object)folder : (object)secret
				: secret == null ? folder == null ? repository.Id : folder.Id : secret.Id);

			var result = Controller.Cache.ContainsKey(key) ? Controller.Cache[key] : null;
			if (result == null)
				Controller.Cache[key] = result = new RepositoriesPresenter(Controller);

			if (folders != null)
			{
				// For a folder child, its own Folders replace the parent's list, so ChildrenCount
				// counts that folder's contents.
				folders = folder != null ? folder.Folders : folders;
				result.SetFolderContent(folders);
				result.ChildrenCount = folders.Count;
			}
			
			result.Repository = repository;
			result.Folder = folder;
			result.Secret = secret;
			result.Recent = recent;

			result.Draggable = (folder != null || secret != null) && repository != null && repository.IsLocalRepository;
			result.Favorite = (folder != null && folder.IsFavorite) || (secret != null && secret.IsFavorite);
			result.CanBeFavorite = folder != null || secret != null;
			result.Update();

			RepositoryEntityViewModel element = secret ?? (RepositoryEntityViewModel)folder ?? repository;
			// Recent rows have no element, so their cut, copy and selection flags are left as they
			// were.
			if (element != null)
			{
				var id = element.Id;
				result.Cutted = !AppDelegate.IsCopying && (AppDelegate.CurrentElements?.Contains(id) ?? false);
				result.Copied = AppDelegate.IsCopying && (AppDelegate.CurrentElements?.Contains(id) ?? false);
				result.MultySelected = Controller.SelectedItems?.Contains(element) ?? false;
				result.Selected = id == Controller.SelectedItem?.Id;
			}

			return result;
		}

		public void Update()
		{
			// The first non-null of Secret, Folder, Repository and Recent decides the name, value
			// and icon.
			if (Secret != null)
			{
				Value = "S".Objc();
				Name = Secret.Name.Objc();
				if (Controller is SelectSecretDialog)
					Icon = 3;
			}
			else if (Folder != null)
			{
				Name = Folder.Name.Objc();
				Value = "F".Objc();
				Icon = 5;
			}
			else if (Repository != null)
			{
				Name = (Repository.IsLocalRepository ? LocalRepository : Repository.Name).Objc();
				Icon = Repository.IsLocalRepository ? 1 : Repository.IsUnlocking ? 2 : Repository.IsLocked ? 3 : 4;
				Value = (Repository.IsLocalRepository ? "L" : "R").Objc();
			}
			else if (Recent != null)
			{
				Name = Recent.Name.Objc();
			}

			// Called for every row kind, so Controller must be set by this point.
			Info = Controller.Info(this);
		}
	}
}
