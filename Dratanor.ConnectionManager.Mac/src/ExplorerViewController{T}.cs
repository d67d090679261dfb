/*
 * Drives an AppKit explorer pane for a view model of type T. The view is built in code: a path
 * bar, add button and filter field on top, a table inside a box, and a properties panel that
 * slides in through a split view. MvvmCross binding contexts feed the view model's FolderParents
 * and Content into the path components and the RepositoriesPresenter root. Native callbacks from
 * the table, path control, column picker and command panel become view-model commands. Column
 * layout comes from static metadata tables filled once per T and from per-pane user defaults
 * chosen by ContentType.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using AppKit;
using Foundation;
using ObjCRuntime;
using CoreGraphics;
using System.Threading.Tasks;
using System.ComponentModel;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.SecretServer.Services;
using Dratanor.ConnectionManager.SecretServer.Managers;
using SecretList;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Utils;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Core.Managers;
using MvvmCross.Binding.Binders;
using Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;
using SecretLauncher = Dratanor.ConnectionManager.Common.Models.SecretLauncher;

namespace Dratanor.ConnectionManager.Mac
{
/// <summary>
/// Abstract base for each explorer pane. It is also the delegate for the filter text field and the
/// split view, and the target of the Objective-C callbacks exported below.
/// </summary>
public abstract class ExplorerViewController<T> : ViewControllerWithCommands<ExplorerViewController<T>, T>, ICopyPasteController, IRepositoriesController, INSTextFieldDelegate, INSSplitViewDelegate where T:ExplorerViewModelBase
{
	/// <summary>
	/// Accessibility elements appended to the window's children while the view is on screen and
	/// AppSettings.Appium is set; built in SetupControls.
	/// </summary>
	NSObject [] items;
	IPathControl path;
	NSView filterView;
	string SettingsKey;
	/// <summary>
	/// Pending animation completions of ShowProperties. It is set to 2, and ChangeProperties lets
	/// only the second completion do the work.
	/// </summary>
	int animationCount;
	IListView tableView;
	/// <summary>
	/// Indexes into MetadataProvider.AllColumns for DefaultColumns, recomputed only when no saved
	/// column list exists.
	/// </summary>
	int [] defaultColumns;
	NSSplitView splitView;
	IColumnView columnView;
	protected IPanel panel;
	/// <summary>
	/// Indexed by the integer value of ExplorerContentType, like ProviderColumns, so both arrays
	/// need an entry for every content type. A null key means the layout is not saved and the
	/// column button is hidden.
	/// </summary>
	static readonly string [] SettingsKeys = { "Explorer.Favorites", "Explorer.SharedWithMe", "Explorer.LocalStorage", "Explorer.RemoteRepository", null, null, null, null };
	NSBox leftBox;
	NSView rightBox;
	public NSTextField filter;
	NSIndexSet visibleColumns;
	/// <summary>
	/// panelWidth is the properties panel width saved under "Explorer.PropertiesWidth"; minWidth is
	/// the left side's minimum, used by ConstrainMaxCoordinate.
	/// </summary>
	float panelWidth, minWidth;
	/// <summary>
	/// Static fields of a generic class exist once per T, so each pane type fills these tables on
	/// its own in SetupColumnInfo.
	/// </summary>
	static string [] ColumnKeys;
	RepositoriesPresenter root;
	NSView propertiesView;
	PropertiesPanelAdapter propertiesPanelAdapter;
	EmptyPanel emptyPanelView;

	/// <summary>
	/// Default width for each AllColumns index, used when a saved width is missing or a column is
	/// newly added.
	/// </summary>
	public static int [] ColumnWidths;
	ColumnDefinition [] DefaultColumns;
	protected int currentTemplate = 3;
	/// <summary>
	/// ColumnNames feed the column picker; ColumnTitles, the same names upper-cased, feed the table
	/// headers.
	/// </summary>
	static NSArray ColumnNames, ColumnTitles;
	/// <summary>
	/// Default columns for each content type, in the same order as SettingsKeys.
	/// </summary>
	static ColumnDefinition[][] ProviderColumns;

	/// <summary>
	/// Parallel arrays: each entry of currentColumns is a column's AllColumns index as a string,
	/// and currentWidths holds its width at the same position.
	/// </summary>
	NSMutableArray currentColumns;
	NSMutableArray currentWidths;
	NSMenuItem favoriteMenuItem, unfavoriteMenuItem;
	NSButton addButton, refreshButton;
	NSButton columnButton;
	IViewAnimator animator = new IViewAnimator(0.4, 0.05);

	ExplorerContentType contentType = ExplorerContentType.None;
	
	NSTextField ICopyPasteController.Filter => filter;

	
	/// <summary>
	/// fixProperties stops UpdateProperties from toggling the panel. updating mutes copy-paste
	/// controller updates during Reload. appear records whether items are in the window's
	/// accessibility children. inCurrentFolder is true after the add button, so menus act on the
	/// current folder instead of the selection.
	/// </summary>
	bool propertiesShown, fixProperties, updating, appear, inCurrentFolder;
	NSStringAttributes emptyPanelTextAttributes, emptyPanelMessageAttributes;

	/// <summary>
	/// Filled through the FolderParents and FolderContent binding contexts made in the constructor;
	/// their change callbacks are UpdateFolderParents and UpdateFolderContent.
	/// </summary>
	public readonly MvxObservableCollection<RepositoryEntityViewModel> folderParents = new MvxObservableCollection<RepositoryEntityViewModel> ();
	public readonly MvxObservableCollection<RepositoryEntityViewModel> folderContent = new MvxObservableCollection<RepositoryEntityViewModel> ();
	/// <summary>
	/// Maps an item's Id, or the item object itself, to its table presenter; SelectItemAction tries
	/// the Id first.
	/// </summary>
	Dictionary<object, RepositoriesPresenter> cache = new Dictionary<object, RepositoriesPresenter> ();
	public Dictionary<object, RepositoriesPresenter> Cache {
		get { return cache; }
	}

	public RepositoryEntityViewModel SelectedItem {
		get { return ViewModel.SelectedItem; }
	}

	public List<RepositoryEntityViewModel> SelectedItems {
		get { return ViewModel.SelectedItems; }
	}

	BindingContext<ExplorerViewController<T>, T, RepositoryEntityViewModel> FolderParents;
	BindingContext<ExplorerViewController<T>, T, RepositoryEntityViewModel> FolderContent;
	ViewToModelCommand <ExplorerViewController<T>, T > folderDoubleClickCommand;
	ViewToModelCommand <ExplorerViewController<T>, T > loadMoreCommand;
	ViewToModelCommand <ExplorerViewController<T>, T > refreshCommand;
	ViewToModelCommand <ExplorerViewController<T>, T > cancelSecretAccessRequestCommand;
	ViewToModelCommandWithArgument <ExplorerViewController<T>, T , object> moveToSelectedCommand;
	ViewToModelCommandWithArgument <ExplorerViewController<T>, T , object> parentClickCommand;
	ViewToModelCommandWithArgument <ExplorerViewController<T>, T , RepositoryEntityViewModel> itemSelectedCommand;
	ViewToModelCommand <ExplorerViewController<T>, T > unlockSecretCommand;
	ViewToModelCommand <ExplorerViewController<T>, T > refreshSecretCommand;
	ViewToModelCommand <ExplorerViewController<T>, T> checkinCommand;
	ViewToModelCommand <ExplorerViewController<T>, T> editSecretCommand;
	ViewToModelCommand <ExplorerViewController<T>, T> challengeMfaSecretCommand;
	ViewToModelCommandWithArgument <ExplorerViewController<T>, T, UpdateModelSortingRequest> setSortingCommand;

	ModelToViewInteraction <ExplorerViewController<T>, T, UpdateCommandsRequest> updateControlsInteraction;
	ModelToViewInteraction <ExplorerViewController<T>, T, RepositoryEntityViewModel> selectItemInteraction;
	ViewToModelCommandWithArgument<ExplorerViewController<T>, T, SecretLauncher> launchSecretCommand;
	
	/// <summary>
	/// SetupControls runs first and reads View, which makes NSViewController call LoadView. The
	/// controls it reaches must therefore exist by then. buttonTitle is only tested for null. A
	/// non-null value gives the empty panel a button that unlocks the repository.
	/// </summary>
	public ExplorerViewController(EmptyPanelType type, string buttonTitle = null)
	{
		SetupControls();
		SetupBindings();
		emptyPanelView = new EmptyPanel(type, View.Frame);
		if (buttonTitle != null)
		{
			emptyPanelView.ButtonAction = () =>
			{
				connectRepositoryCommand.Command.Execute();
			};
			emptyPanelView.HasButton = true;
		}
		emptyPanelView.WantsLayer = true;
		emptyPanelView.TranslatesAutoresizingMaskIntoConstraints = false;
		View.AddSubview(emptyPanelView);
		// These constraints make the empty panel cover the whole view, so ShowSubviews can swap it
		// with the regular controls by hiding one side.
		NSLayoutConstraint.ActivateConstraints(new NSLayoutConstraint[]{
				emptyPanelView.WidthAnchor.ConstraintEqualTo(View.WidthAnchor),
				emptyPanelView.HeightAnchor.ConstraintEqualTo(View.HeightAnchor),
				emptyPanelView.CenterXAnchor.ConstraintEqualTo(View.CenterXAnchor),
				emptyPanelView.CenterYAnchor.ConstraintEqualTo(View.CenterYAnchor)
		});
		// Created last, after every control exists, because their callbacks write straight into
		// the path control and the table.
		FolderParents = new BindingContext<ExplorerViewController<T>, T, RepositoryEntityViewModel>(this, v => v.folderParents, mv => mv.FolderParents, UpdateFolderParents, null, null);
		FolderContent = new BindingContext<ExplorerViewController<T>, T, RepositoryEntityViewModel>(this, v => v.folderContent, mv => mv.Content, UpdateFolderContent, null, null);
	}

	/// <summary>
	/// Builds the path bar from the parent chain. When parents exist, the loop overwrites slot 0
	/// with the first parent. For example, [repository "Local", folder "Servers"] gives ["Local",
	/// "Servers"], and no parents gives just [ViewModel.Text]. The add button is refreshed here as
	/// well.
	/// </summary>
	public void UpdateFolderParents()
	{
		var i = 0;
		// Sized to the parent count, or 1 so the fallback title has a slot.
		var components = new string [folderParents != null && folderParents.Count > 0 ? folderParents.Count : 1];
		components [0] = ViewModel.Text;
		if (folderParents != null && folderParents.Count > 0)
		{
			foreach (var parent in folderParents)
			{
				var repository = parent as RepositoryViewModel;
				if (repository != null)
					components [i++] = repository.Name;
				var folder = parent as FolderViewModel;
				if (folder != null)
					components [i++] = folder.Name;
			}
		}
		addButton.Hidden = !ViewModel.CanAdd && !ViewModel.CanRemoteModify;
		path.Components = NSArray.FromStrings(components);
	}

	/// <summary>
	/// Bound to the view model's ContentType in SetupBindings. Each real change selects the
	/// settings key and the default columns by enum index.
	/// </summary>
	public ExplorerContentType ContentType
	{
		get { return contentType; }
		set
		{
			if (contentType != value)
			{
				contentType = value;
				root.Repository = ViewModel.Repository;
				SettingsKey = ExplorerViewController<T>.SettingsKeys [(int)contentType];
				DefaultColumns = ExplorerViewController<T>.ProviderColumns [(int)contentType];
				var isLoading = contentType == ExplorerContentType.Loading;
				// Refresh is hidden for local storage and for every content type at or above
				// Loading in enum order.
				refreshButton.Hidden = contentType == ExplorerContentType.LocalStorage || contentType >= ExplorerContentType.Loading;
				// ShowSubviews returns true when the regular content is visible; only then are the
				// command panel and columns rebuilt and the table reloaded.
				if (ShowSubviews())
				{
					UpdatePanel();
					LoadColumnsInfo();
					tableView.Reload();
				}
				else
				{
					// Otherwise the empty panel shows its loading or unlock state with the
					// repository name, or an empty string when there is none.
					if (emptyPanelView.HasButton)
						emptyPanelView.UpdateStateWithIsLoading(isLoading, !isLoading, ViewModel?.Repository?.Name ?? string.Empty);
				}
			}
		}
	}

	/// <summary>
	/// Binds ContentType, then wraps each view-model command in a ViewToModelCommand that resolves
	/// it through the lambda. The two interactions let the view model call UpdateCommandsAction and
	/// SelectItemAction. Cut and copy stay local MvxCommands, runnable when the view model allows
	/// copying or the properties panel is shown.
	/// </summary>
	void SetupBindings()
	{
		var set = this.CreateBindingSet<ExplorerViewController<T>, T>();
		set.Bind(this).For(v => v.ContentType).To(mv => mv.ContentType);
		set.Apply();
		itemSelectedCommand = new ViewToModelCommandWithArgument<ExplorerViewController<T>, T, RepositoryEntityViewModel>(this, viewModel => viewModel.ItemSelectedCommand);
		parentClickCommand = new ViewToModelCommandWithArgument<ExplorerViewController<T>, T, object>(this, viewModel => viewModel.ParentClickCommand);
		folderDoubleClickCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.FolderDoubleClickCommand);
		connectSecretsCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.ConnectCommand);
		editCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.EditSelectedItemCommand);
		deleteCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.DeleteSelectedItemCommand);
		refreshCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.RefreshCommand);
		refreshSecretCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.RefreshSecretCommand);
		createFolderCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.CreateFolderCommand);
		createRdpSecretCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.CreateRdpSecretCommand);
		createSshSecretCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.CreateSshSecretCommand);
		moveToSelectedCommand = new ViewToModelCommandWithArgument<ExplorerViewController<T>, T, object>(this, viewModel => viewModel.MoveToSelectedCommand);
		createSshGroupCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.CreateSshGroupCommand);
		duplicateCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.DuplicateCommand);
		exportSelectedItemCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.ExportSelectedItemCommand);
		importFromJsonCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.ImportFromJsonCommand);
		importFromCsvCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.ImportFromCsvCommand);
		importFromRdpCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.ImportFromRdpCommand);
		importFromRdcManCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.ImportFromRdcManCommand);
		importFromDevolutionsCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.ImportFromDevolutionsCommand);
		connectRepositoryCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.UnlockRepositoryCommand);
		launchSecretCommand = new ViewToModelCommandWithArgument<ExplorerViewController<T>, T, SecretLauncher>(this, viewModel => viewModel.LaunchSecretCommand);
		loadMoreCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.LoadMoreCommand);
		setSortingCommand = new ViewToModelCommandWithArgument<ExplorerViewController<T>, T, UpdateModelSortingRequest>(this, viewModel => viewModel.SetSortingCommand);
		unlockSecretCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.UnlockSecretCommand);
		challengeMfaSecretCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.ChallengeMfaSecretCommand);
		checkinCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.CheckinCommand);
		cancelSecretAccessRequestCommand = new ViewToModelCommand<ExplorerViewController<T>, T>(this, viewModel => viewModel.CancelSecretAccessRequestCommand);
		updateControlsInteraction = new ModelToViewInteraction<ExplorerViewController<T>, T, UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);
		selectItemInteraction = new ModelToViewInteraction<ExplorerViewController<T>, T, RepositoryEntityViewModel>(this, viewModel => viewModel.SelectItemInteraction, SelectItemAction);
		cutCommand = new MvxCommand(() => CutCopyAction(false), () => ViewModel.CanCopy || propertiesShown);
		copyCommand = new MvxCommand(() => CutCopyAction(true), () => ViewModel.CanCopy || propertiesShown);
	}
	

	/// <summary>
	/// Builds the view hierarchy at a 1000x690 design size. Frames are measured from panelWidth.
	/// For example, with 255 the path bar is 681 wide, the add button sits at x 706, and the filter
	/// sits at x 733 and is 247 wide.
	/// </summary>
	public override void LoadView()
	{
		minWidth = 180;
		View = new NSView(new CGRect(0, 0, 1000, 690));
		
		// NSUserDefaults returns 0 for a missing key, which selects the 255 default.
		panelWidth = AppSettings.defaults.FloatForKey("Explorer.PropertiesWidth");
		if (panelWidth == 0)
			panelWidth = 255;
		
		// Clamps a saved width to 165–324: 400 becomes 324 and 100 becomes 165.
		panelWidth = Math.Max(panelWidth, 165);
		panelWidth = Math.Min(panelWidth, 324);
		
		// The split view starts hidden; ShowProperties unhides it and moves the controls into its
		// two panes while the properties panel is shown.
		splitView = new ISplitView(new CGRect(0, 0, 1000, 690));
		splitView.DividerStyle = NSSplitViewDividerStyle.Thin;
		splitView.IsVertical = splitView.Hidden = true;
		View.AddSubview(splitView);
		splitView.Delegate = this;
		var left = new NSView(new CGRect(0, 0, 1005 - panelWidth, 690));
		var right = new NSView(new CGRect(1005 - panelWidth, 0, panelWidth - 5, 690));
		splitView.AddSubview(left);
		splitView.AddSubview(right);
		
		path = new IPathControl();
		path.Frame = new CGRect(20, 658, 936 - panelWidth, 19);
		path.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.MinYMargin;
		path.Components = new NSArray();
		View.AddSubview(path);
		path.Delegate = this;
		
		addButton = IEventButton.ButtonWithFrame(new CGRect(961 - panelWidth, 658, 19, 19), this, new Selector("addConnection:"), null, Utils.Objc("AddButton72x72"), 3, View);
		IUtils.SetAccessibilityLabel(Utils.Objc("PlusButton"), addButton);
		
		filterView = new NSView();
		
		filterView.Frame = new CGRect(988 - panelWidth, 658, panelWidth - 8, 19);
		View.AddSubview(filterView);
		
		IUtils.BoxWithFrame(new CGRect(0, 0, panelWidth - 8, 19), Utils.Objc("DefaultColor"), Utils.Objc("FilterBackgroundColor"), filterView).AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
				filter = IUtils.TextFieldWithFrame(new CGRect(0, 0, panelWidth - 28, 17), 13, "DefaultTextColor", null, false, 2 + 1 + 8 + 1 + 1 + 2, this, filterView);
				IUtils.SetAccessibilityLabel(Utils.Objc("FilterBox"), filter);
				
				var ftimg = new NSImageView();
				ftimg.Frame = new CGRect(panelWidth - 25, 3, 14, 14);
				ftimg.Image = IUtils.ImageNamed("Filter72x72");
				ftimg.AutoresizingMask = NSViewResizingMask.MinXMargin;
				filterView.AddSubview(ftimg);
		leftBox = new NSBox();
		leftBox.Frame = new CGRect(20, 20, 960, 630);
		View.AddSubview(leftBox);
		refreshButton = IAlertButton.ButtonWithFrame(new CGRect(885, 583, 22, 22), this, new Selector("refresh"), null, Utils.Objc("Refresh60x60"), 3, leftBox);
		IUtils.SetAccessibilityLabel(Utils.Objc("RefreshButton"), refreshButton);
		columnButton = IAlertButton.ButtonWithFrame(new CGRect(919, 585, 19, 19), this, new Selector("blockerTapped"), null, Utils.Objc("ColumnFilter60x60"), 3, leftBox);
		IUtils.SetAccessibilityLabel(Utils.Objc("ColumnFilterButton"), columnButton);
		refreshButton.Bordered = columnButton.Bordered = addButton.Bordered = filter.Bordered = false;
		columnButton.AutoresizingMask = addButton.AutoresizingMask = filterView.AutoresizingMask = refreshButton.AutoresizingMask = NSViewResizingMask.MinYMargin | NSViewResizingMask.MinXMargin;
		
		rightBox = new NSView();
		// Starts at x 1028, to the right of the 1000-wide view; ShowProperties slides it in by
		// animating its x.
		rightBox.Frame = new CGRect(1028, 20, panelWidth - 8, 630);
		rightBox.AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.MinXMargin;
		View.AddSubview(rightBox);
		leftBox.BoxType = NSBoxType.Custom;
		leftBox.BorderColor = IUtils.ColorNamed("DefaultColor");
		CreatePropertiesPanel();
		
		splitView.AutoresizingMask = leftBox.AutoresizingMask = filter.AutoresizingMask = propertiesView.AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.WidthSizable;
	}

	/// <summary>
	/// Tears down the adapter and native view. With nothing created, the null checks let it run
	/// without effect.
	/// </summary>
	void CleanupPropertiesPanel()
	{
		if (propertiesPanelAdapter != null)
		{
			propertiesPanelAdapter.Cleanup();
		}
		propertiesView?.RemoveFromSuperview();
		propertiesPanelAdapter = null;
		propertiesView = null;
	}

	/// <summary>
	/// Builds a new adapter and native view on each call, replacing the previous one. The adapter
	/// gets ClosePropertiesPanel as its close callback. UpdateProperties calls this every time the
	/// selection changes.
	/// </summary>
	void CreatePropertiesPanel()
	{
		InvokeOnMainThread(() =>
		{
			CleanupPropertiesPanel();
			var parentView = rightBox;
			
			propertiesPanelAdapter = new PropertiesPanelAdapter(ViewModel, ClosePropertiesPanel);
			var nsView = NativeViewProvider.CreatePropertiesPanelView(
					propertiesPanelAdapter);
			
			nsView.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
			
			parentView.AddSubview(nsView);
			nsView.Frame = parentView.Bounds;
			propertiesView = nsView;
		});
	}

	/// <summary>
	/// Adds or removes items at the end of the window's accessibility children. It acts only on a
	/// real state change with a window present. Removal assumes items are still the last entries.
	/// For example, with 10 children and 7 items, showing gives 17, and hiding keeps the first 10
	/// of those 17.
	/// </summary>
	void UpdateAccessibilityChildren(bool add)
	{
		if (appear == add || View.Window == null)
			return;

		appear = add;
		if (AppSettings.Appium)
		{
			var children = View.Window.AccessibilityChildren;
			var itemLen = items.Length;
			var len = children.Length - (appear ? 0 : itemLen);
			var newChildren = new NSObject [len + (appear ? itemLen : 0)];
			Array.Copy (children, newChildren, len);
			if (appear)
				Array.Copy (items, 0, newChildren, len, itemLen);
			View.Window.AccessibilityChildren = newChildren;
		}
	}
	
	public override void ViewDidAppear()
	{
		base.ViewDidAppear();
		UpdateAccessibilityChildren(true);
		ShowSubviews();
	}

	public override void ViewWillDisappear()
	{
		base.ViewWillDisappear();
		UpdateAccessibilityChildren(false);
	}

	/// <summary>
	/// The empty panel shows only for content types from Loading to Locked in enum order; all other
	/// subviews show only outside that range. For None every subview is hidden, yet the method
	/// still returns true.
	/// </summary>
	bool ShowSubviews()
	{
		var showButton = contentType >= ExplorerContentType.Loading && contentType <= ExplorerContentType.Locked;
		var showInfo = contentType == ExplorerContentType.None;
		foreach (var subview in View.Subviews)
		{
			// This parses as (subview == emptyPanelView) != showButton. The empty panel is hidden
			// when showButton is false, and every other view is hidden when it is true. The add
			// button follows the add and remote-modify permissions.
			subview.Hidden = showInfo || (subview == addButton ? !ViewModel.CanAdd && !ViewModel.CanRemoteModify : subview == emptyPanelView != showButton);
		}
		return !showButton;
	}

	/// <summary>
	/// Returns at once while DefaultColumns is null; DefaultColumns is set only by the ContentType
	/// setter. Saved settings hold "Columns" as index strings and "Widths" as numbers.
	/// </summary>
	void LoadColumnsInfo()
	{
		if (DefaultColumns == null)
			return;

		var dictionary = SettingsKey != null ? AppSettings.defaults.DictionaryForKey(SettingsKey) : null;
		columnButton.Hidden = SettingsKey == null;
		var settingsColumns = dictionary?["Columns"] as NSArray;
		var settingsWidths = dictionary?["Widths"] as NSArray;
		// Default column indexes are resolved against AllColumns for the pane's default columns. A
		// default column missing from AllColumns maps to -1 and is skipped below.
		if (settingsColumns == null)
			defaultColumns = DefaultColumns.Select(c => Array.IndexOf(ViewModel.MetadataProvider.AllColumns, c)).ToArray();
		currentColumns = new NSMutableArray();
		currentWidths = new NSMutableArray();
		var set = new NSMutableIndexSet();
		var t = ViewModel.MetadataProvider.AllColumns.Length;
		var len = settingsColumns != null ? (int)settingsColumns.Count : DefaultColumns.Length;
		// i advances only when a saved width is used, so saved widths line up with the columns
		// that survive. For example, Columns ["0","99","2"] and Widths [120, 80] with 10 columns
		// skip 99 and give column 0 width 120 and column 2 width 80.
		for (int n = 0, i = 0; n < len; n++)
		{
			var columnIndex = settingsColumns != null ? int.Parse(settingsColumns.GetItem<NSString>((nuint)n)) : defaultColumns [n];
			if (columnIndex < 0 || columnIndex >= t)
				continue;
			
			set.Add ((uint)columnIndex);
			currentColumns.Add (Utils.Objc (columnIndex.ToString () ?? ""));
			currentWidths.Add (new NSNumber ((nuint)i < settingsWidths?.Count ? settingsWidths.GetItem<NSNumber>((nuint)(i++)).Int32Value : ColumnWidths [columnIndex]));
		}
		
		// The restore button is enabled only when a saved layout exists.
		UpdateColumnsInfo(set, currentColumns, currentWidths, settingsWidths != null, true, false);
	}

	/// <summary>
	/// Stores the new column state. The table flag pushes it to the table, with the Root content
	/// type passed along. The save flag writes it under SettingsKey.
	/// </summary>
	void UpdateColumnsInfo (NSIndexSet indexes, NSMutableArray columns, NSMutableArray widths, bool restore, bool table, bool save)
	{
		currentWidths = widths;
		visibleColumns = indexes;
		currentColumns = columns;
		
		columnView.RestoreButton = restore;
		if (table)
			tableView.SetColumns(visibleColumns, currentColumns, currentWidths, contentType == ExplorerContentType.Root);

		if (!save)
			return;

		var settings = NSMutableDictionary.FromObjectAndKey (currentWidths, Utils.Objc ("Widths"));
		settings ["Columns"] = currentColumns;

		AppSettings.defaults [SettingsKey] = settings;
		AppSettings.defaults.Synchronize ();
	}

	/// <summary>
	/// Runs once for each T, guarded by ColumnKeys. It reads the metadata provider from the
	/// MvvmCross container, so that provider must be registered before the first pane is built.
	/// </summary>
	public static void SetupColumnInfo ()
	{
		if (ColumnKeys != null)
			return;

		var mdp = Mvx.IoCProvider.Resolve<ISecretsGridMetadataProvider>();
		ColumnKeys = mdp.AllColumns.Select(c => c.UnequalName).ToArray();
		ColumnWidths = mdp.AllColumns.Select(c => c.DefaultColumnWidth).ToArray();
		ColumnNames = NSArray.FromStrings (mdp.AllColumns.Select(c => c.DisplayName).ToArray());
		ColumnTitles = NSArray.FromStrings (mdp.AllColumns.Select(c => c.DisplayName.ToUpper()).ToArray());
		
		// Indexes 0 and 1 both use the favorites columns, 4 to 6 have none, and 7 is the root
		// list. Each position must match SettingsKeys.
		ProviderColumns = new ColumnDefinition [][]
		{
			mdp.FavoriteSecretsColumns,
			mdp.FavoriteSecretsColumns,
			mdp.LocalSecretsColumns,
			mdp.SecretServerSecretsColumns,
			null,
			null,
			null,
			mdp.RootColumns
		};
	}
	
	/// <summary>
	/// Reads View, so LoadView has already run. The command panel takes the top 33 points of the
	/// box's first subview, and the table's scroll view fills the rest.
	/// </summary>
	void SetupControls()
	{
		View.AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.MinYMargin | NSViewResizingMask.MinXMargin | NSViewResizingMask.WidthSizable | NSViewResizingMask.MaxXMargin | NSViewResizingMask.MaxYMargin;
		refreshButton.ToolTip = Localize(nameof(LC.Button_RefreshAll));
		columnButton.ToolTip = Localize(nameof(LC.Button_CustomizeTable));
		var parent = leftBox.Subviews [0];
		panel = new IPanel(new CGRect(10, parent.Bounds.Height - 33, parent.Bounds.Width - 20, 33), NSArray.FromStrings(Localize(nameof(LC.GridMenuItem_LaunchConnections)), Localize(nameof(LC.GridMenuItem_CreateGroup)), Localize(nameof(LC.GridMenuItem_Edit)), Localize(nameof(LC.GridMenuItem_Cut)), Localize(nameof(LC.GridMenuItem_Copy)), Localize(nameof(LC.GridMenuItem_Export)), Localize(nameof(LC.GridMenuItem_Delete)), Localize(nameof(LC.Hint_Text))), this, refreshButton);
		
		ExplorerViewController<T>.SetupColumnInfo();

		// Column titles are set on IListView before the table is created.
		IListView.SetColumnNames(ExplorerViewController<T>.ColumnTitles);
		tableView = new IListView(1, parent, this);
		tableView.EnclosingScrollView.Frame = new CGRect(10, 0, parent.Bounds.Width - 20, parent.Bounds.Height - 33);
		
		// Table init
		tableView.Root = root = new RepositoriesPresenter(this);
		// Centers each button in the 33-point band. A 19-high button lands at y + 7, a 22-high one
		// at y + 5.5.
		var y = parent.Bounds.Height - 33.0f;
		columnButton.Frame = new CGRect(columnButton.Frame.X, y + (33.0f - columnButton.Frame.Height) / 2, columnButton.Frame.Width, columnButton.Frame.Height);
		refreshButton.Frame = new CGRect(refreshButton.Frame.X, y + (33.0f - refreshButton.Frame.Height) / 2, refreshButton.Frame.Width, refreshButton.Frame.Height);
		// Re-added above the table's scroll view so the buttons draw over it.
		parent.AddSubview (columnButton, NSWindowOrderingMode.Above, tableView.EnclosingScrollView);
		parent.AddSubview (refreshButton, NSWindowOrderingMode.Above, tableView.EnclosingScrollView);
		
		columnView = IColumnView.ColumnViewWith(ExplorerViewController<T>.ColumnNames, this);
		IUtils.SetAccessibilityLabel(Utils.Objc("ColumnFilterView"), columnView);
	
		items = new NSObject [] {path, addButton, filter, panel, refreshButton, columnButton, columnView};

		// Still returns early here because DefaultColumns is unset; the ContentType setter loads
		// the columns later.
		LoadColumnsInfo();
		
		var connectMenu = new NSMenu();
		var importMenu = new NSMenu();
		

		// Auto-enabling is off, so each item keeps the enabled state set in code, for example
		// connectMenuItem in UpdateCommandsAction.
		menu.AutoEnablesItems = connectMenu.AutoEnablesItems = importMenu.AutoEnablesItems = false;
		//create folder
		createFolderMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_CreateNewFolder)), "", (s, e) => createFolderCommand.Execute());
		menu.AddItem(createFolderMenuItem);
		
		//new connection
		createConnectionMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_NewConnection)));
		menu.AddItem(createConnectionMenuItem);
		createConnectionMenuItem.Submenu = connectMenu;
		createRDPMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_RDP)), "", (s, e) => createRdpSecretCommand.Execute());
		connectMenu.AddItem(createRDPMenuItem);
		createSSHMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_SSH)), "", (s, e) => createSshSecretCommand.Execute());
		connectMenu.AddItem(createSSHMenuItem);
		
		//create secret
		createSecretMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_CreateNewSecret)), "", (s, e) => createSecretCommand.Execute());
		menu.AddItem(createSecretMenuItem);
		
		//connect repository
		connectRepositoryMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_Connect)), "", (s, e) => connectRepositoryCommand.Execute());
		menu.AddItem(connectRepositoryMenuItem);
		
		//connect
		connectMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_LaunchConnections)), "", (s, e) => connectSecretsCommand.Execute());
		menu.AddItem(connectMenuItem);
		
		// Create SSH Group
		createSshGroupMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_CreateGroup)), "", (s, e) => createSshGroupCommand.Execute());
		menu.AddItem (createSshGroupMenuItem);

		//edit
		editMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_Edit)), "", (s, e) => editCommand.Execute());
		menu.AddItem(editMenuItem);
		//cut
		cutMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_Cut)), "", (s, e) => cutCommand.Execute());
		menu.AddItem(cutMenuItem);
		//copy
		copyMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_Copy)), "", (s, e) => copyCommand.Execute());
		menu.AddItem(copyMenuItem);
		//paste
		pasteMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_Paste)), "", (s, e) => pasteCommand.Execute());
		menu.AddItem(pasteMenuItem);
		
		//Favorite
		favoriteMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_Favorite)), "", (s, e) => Favorite(null, true));
		// A null item leaves the choice of target to the view model's Favorite.
		menu.AddItem(favoriteMenuItem);
		
		//Unfavorite
		unfavoriteMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_Unfavorite)), "", (s, e) => Favorite(null, false));
		menu.AddItem(unfavoriteMenuItem);
		
		importMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_Import)));
		menu.AddItem(importMenuItem);
		importMenuItem.Submenu = importMenu;
		// The application name is placed into the localized format string.
		importFromJsonMenuItem = new NSMenuItem(String.Format(Localize(nameof(LC.GridMenuItem_ImportFromJson)), "Dratanor Connection Manager"), "", (s, e) => importFromJsonCommand.Execute());
		importMenu.AddItem(importFromJsonMenuItem);
		importFromCsvMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_ImportFromCsv)), "", (s, e) => importFromCsvCommand.Execute());
		importMenu.AddItem(importFromCsvMenuItem);
		importFromRdpMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_ImportFromRdp)), "", (s, e) => importFromRdpCommand.Execute());
		importMenu.AddItem(importFromRdpMenuItem);
		importFromRdcManMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_ImportFromRdcMan)), "", (s, e) => importFromRdcManCommand.Execute());
		importMenu.AddItem(importFromRdcManMenuItem);
		importFromDevolutionsMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_ImportFromDevolutions)), "", (s, e) => importFromDevolutionsCommand.Execute());
		importMenu.AddItem(importFromDevolutionsMenuItem);
		
		//export
		exportMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_Export)), "", (s,e) => exportSelectedItemCommand.Execute());
		menu.AddItem(exportMenuItem);

		//delete
		deleteMenuItem = new NSMenuItem(Localize(nameof(LC.GridMenuItem_Delete)), "", (s, e) => deleteCommand.Execute());
		menu.AddItem(deleteMenuItem);

		// When AppSettings.Appium is set, the context menu gets a label and its items are exposed
		// as accessibility children.
		if (AppSettings.Appium)
		{
			menu.AccessibilityLabel = "ContextMenu";
			menu.AccessibilityChildren = menu.Items;
		}
		tableView.ContextMenu = menu;
	}

	/// <summary>
	/// Always returns 243, whatever position is proposed.
	/// </summary>
	[Export ("splitView:constrainMinCoordinate:ofSubviewAt:")]
	public nfloat ConstrainMinCoordinate (NSSplitView _, nfloat proposedMinimumPosition, nint a)
	{
		return 243;
	}

	/// <summary>
	/// Keeps the left pane at least minWidth wide: a 1000-wide view allows up to 820.
	/// </summary>
	[Export ("splitView:constrainMaxCoordinate:ofSubviewAt:")]
	public nfloat ConstrainMaxCoordinate (NSSplitView _, nfloat proposedMaximumPosition, nint a) 
	{
		return View.Frame.Width - minWidth;
	}

	/// <summary>
	/// Keeps the right pane at panelWidth + 15 and gives the rest to the left. For example, w 1000
	/// and panelWidth 255 give a left pane 730 wide and a right pane 270 wide at x 730.
	/// </summary>
	[Export ("splitView:resizeSubviewsWithOldSize:")]
	public void ResizeSubviewsWithOldSize (NSSplitView _, CGSize oldSize)
	{
		var w = View.Frame.Width;
		var h = View.Frame.Height;
		splitView.Subviews [0].Frame = new CGRect (0, 0, w - panelWidth - 15, h);
		splitView.Subviews [1].Frame = new CGRect (w - panelWidth - 15, 0, panelWidth + 15, h);
	}

	/// <summary>
	/// Takes rightBox width + 8 as the new panelWidth, which undoes the − 8 used in LoadView, and
	/// saves it. ChangeProperties and UpdateProperties call it with a null notification.
	/// </summary>
	[Export ("splitViewDidResizeSubviews:")]
	public void SplitViewDidResizeSubviews (NSNotification notification)
	{
		AppSettings.defaults.SetFloat(panelWidth = (float)rightBox.Frame.Width + 8, "Explorer.PropertiesWidth");
		AppSettings.defaults.Synchronize();
	}

	/// <summary>
	/// The continuation runs with the default scheduler, possibly off the main thread, so the
	/// reload goes through BeginInvokeOnMainThread. It runs even when the task fails.
	/// </summary>
	public void Favorite (RepositoryEntityViewModel item, bool favorite)
	{
		ViewModel.Favorite (item, favorite).ContinueWith (_ => {
			BeginInvokeOnMainThread(() => {
				tableView.Reload();
				UpdateCommandsAction();
			});
		});
	}

	/// <summary>
	/// With inCurrentFolder set by the add button, items reflect adding into the current folder.
	/// Otherwise they reflect the selection for the context menu. The connect title becomes plural
	/// when a folder is selected.
	/// </summary>
	void UpdateCommandsAction ()
	{
		connectMenuItem.Title = Localize(selectedItem is FolderViewModel ? nameof(LC.GridMenuItem_LaunchConnections) : nameof(LC.GridMenuItem_LaunchConnection));
		deleteMenuItem.Hidden = exportMenuItem.Hidden = copyMenuItem.Hidden = cutMenuItem.Hidden = inCurrentFolder || !ViewModel.CanCopy;
		createFolderMenuItem.Hidden = createConnectionMenuItem.Hidden = inCurrentFolder ? !ViewModel.CanAdd : !ViewModel.CanCreate;
		importMenuItem.Hidden = inCurrentFolder ? !ViewModel.CanAdd || !AppSettings.ExplorerHasImportOption : !ViewModel.CanImport;
		connectRepositoryMenuItem.Hidden = !(selectedItem is RepositoryViewModel repositoryViewModel && repositoryViewModel.IsLocked);
		editMenuItem.Hidden = inCurrentFolder || !ViewModel.CanEdit();
		pasteMenuItem.Hidden = inCurrentFolder || !ViewModel.CanPaste() || !ViewModel.CanImport;
		createSecretMenuItem.Hidden = inCurrentFolder || !ViewModel.CanCreateSecret;
		unfavoriteMenuItem.Hidden = inCurrentFolder || !ViewModel.CanUnfavorite;
		favoriteMenuItem.Hidden = inCurrentFolder || !ViewModel.CanFavorite;
		connectMenuItem.Hidden = inCurrentFolder || !ViewModel.CanOpen;
		createSshGroupMenuItem.Hidden = !ViewModel.CanCreateSshGroup;
		connectMenuItem.Enabled = connectSecretsCommand.CanExecute();
	}

	/// <summary>
	/// Target of the view model's UpdateCommandsInteraction; it first refreshes an open properties
	/// panel.
	/// </summary>
	public void UpdateCommandsAction(UpdateCommandsRequest request)
	{
		if (propertiesShown)
		{
			UpdateProperties();
		}
		UpdateCommandsAction();
	}

	/// <summary>
	/// The updating flag stops SelectedItemsWasChanged from taking the copy-paste role if the table
	/// reports selection during these calls.
	/// </summary>
	public void Reload()
	{
		updating = true;
		tableView.Reload();
		tableView.UpdateMultiSelection();
		updating = false;
	}

	/// <summary>
	/// Manual sorting is switched on once every item is loaded, that is when ItemsCount equals the
	/// loaded count. When the view model's selection changes, the panel is updated for the new
	/// item; when it becomes null, the table selection is cleared.
	/// </summary>
	public virtual void UpdateFolderContent ()
	{
		tableView.ManualSorting = ViewModel.ItemsCount == folderContent.Count;
		root.ChildrenCount = folderContent.Count;
		root.folderContent = folderContent;
		Reload();
		if (selectedItem != ViewModel.SelectedItem)
		{
			selectedItem = ViewModel.SelectedItem;
			if (selectedItem != null)
			{
				UpdateProperties();
				UpdatePanel();
			}
			else
				SelectItemAction (null);
		}
	}

	/// <summary>
	/// Looks up the presenter by Id first, then by the item object. A null item clears the table
	/// selection and skips the selection command.
	/// </summary>
	public void SelectItemAction (RepositoryEntityViewModel viewModel)
	{
		selectedItem = viewModel;
		RepositoriesPresenter item = null;
		if (selectedItem != null)
		{
			cache.TryGetValue(selectedItem.Id, out item);
			if (item == null)
				cache.TryGetValue(selectedItem, out item);
		}
		tableView.SelectItem (item);
		if (selectedItem != null)
			itemSelectedCommand.Execute (selectedItem);
		UpdateProperties();
		UpdatePanel();
	}

	/// <summary>
	/// Returns two strings per AllColumns index, a cell text and a tooltip. Column i fills slots
	/// 2i−2 and 2i−1, so with 5 columns, column 3 uses slots 4 and 5. Column 0 is skipped and the
	/// last two slots stay empty. Booleans read Yes/No as text and Enabled/Disabled as tooltip;
	/// other types give "".
	/// </summary>
	public NSArray Info (RepositoriesPresenter item)
	{
		var rows = 2 * ViewModel.MetadataProvider.AllColumns.Length;
		var strings = new string [rows];
		for (int i = 0; i < rows; i++)
			strings[i] = "";
		var values = ((RepositoryEntityViewModel)item.Secret ?? item.Folder)?.ColumnValues;
		if (visibleColumns != null)
		{
			foreach (int i in visibleColumns)
			{
				if (i == 0)
					continue;
				var o = values?[ColumnKeys[i]];
				strings[2 * i - 2] = o switch
				{
					string s => s,
					true => "Yes",
					false => "No",
					DateTime t => t.Description(),
					_ => ""
				};
				strings[2 * i - 1] = o switch
				{
					string s => s,
					true => "Enabled",
					false => "Disabled",
					DateTime t => t.Tooltip(),
					_ => ""
				};
			}
		}
		return NSArray.FromStrings(strings);
	}

	/// <summary>
	/// The label reads "N Items" with nothing selected and "N Selected" otherwise. Commands
	/// visibility is sent as −1 when the pane has only one default column.
	/// </summary>
	protected void UpdatePanel ()
	{
		if (DefaultColumns == null)
			return;

		panel.SetSelected ((int)ViewModel.SelectionState, Utils.Objc((ViewModel.SelectionState == SelectionState.None ? ViewModel.ItemsCount + " Items" : (ViewModel.SelectedItemsCount + " Selected"))), currentTemplate, DefaultColumns.Length > 1 ? (int)ViewModel.CommandsVisibility : -1);
	}

	/// <summary>
	/// Rebuilds the properties panel, then shows it for P, SSH and RDP secrets and for folders.
	/// Despite its name, a true hideProperties leads to ShowProperties(true). Any other selection,
	/// none included, hides the panel at once. fixProperties blocks both paths.
	/// </summary>
	void UpdateProperties()
	{
		CreatePropertiesPanel();
		bool hideProperties = false;
		if (selectedItem is SecretViewModel secretViewModel)
		{
			switch (secretViewModel.Type)
			{
				case SecretType.P:
					hideProperties = true;
					break;
				case SecretType.SSH:
					hideProperties = true;
					break;
				case SecretType.RDP:
					// A local minWidth shadows the field and is copied into it at the end. The
					// panel widens only below 164 points. With w 1000 it then reaches 164: the
					// left pane becomes 841 wide and the right pane 159 wide at x 841.
					float minWidth = 180;
					if (minWidth - 16 > panelWidth)
					{
						panelWidth = minWidth - 16;
						SplitViewDidResizeSubviews(null);
						var w = View.Frame.Width;
						var h = View.Frame.Height;
						splitView.Subviews [0].Frame = new CGRect (0, 0, w + 5 - panelWidth, h);
						splitView.Subviews [1].Frame = new CGRect (w + 5 - panelWidth, 0, panelWidth - 5, h);
						splitView.SetPositionOfDivider(leftBox.Frame.Width, 0);
					}
					if (!fixProperties)
						ShowProperties(true, false);
					this.minWidth = minWidth;
					return;
			}
		}
		else if (selectedItem is FolderViewModel)
		{
			hideProperties = true;
		}

		if (hideProperties)
		{
			if (!fixProperties)
				ShowProperties(true, false);
		}
		else if (!fixProperties)
			ShowProperties(false, true);
	}

	/// <summary>
	/// Called once with mask 0 before the animations and once by each of the two completions with
	/// mask 1. With animationCount at 2, the first completion returns and the second continues.
	/// When show is set it moves the controls into the given containers and snaps the x positions.
	/// </summary>
	void ChangeProperties (bool show, NSView leftView, NSView rightView, nfloat value, int mask)
	{
		if (mask > 0 && --animationCount > 0)
			return;

		if (show)
		{
			if (mask == 0)
				SplitViewDidResizeSubviews(null);
			
			leftView.AddSubview (path);
			leftView.AddSubview (addButton);
			leftView.AddSubview (leftBox);
			rightView.AddSubview (rightBox);
			rightView.AddSubview (filterView);
			animator.Animate (filterView, "x", value, 0);
			animator.Animate (rightBox, "x", value, 0);
			// These are AppKit resizing flags. mask 0 gives 9 (MinX and MinY margins) and 17 (MinX
			// margin, height sizable). mask 1 gives 10 (width sizable, MinY margin) and 18 (width
			// and height sizable).
			filterView.AutoresizingMask = (NSViewResizingMask)(mask + 9);
			rightBox.AutoresizingMask = (NSViewResizingMask)(mask + 17);
		}

		// Catches up with a toggle asked for mid-animation. If a show was running and a hide was
		// requested, propertiesShown is false here. The call then sets it back to true and runs
		// ShowProperties(false, true), which changes state now that animationCount is 0.
		if (mask > 0 && show != propertiesShown)
			ShowProperties (!(propertiesShown = show), true);
	}

	/// <summary>
	/// Close callback handed to PropertiesPanelAdapter in CreatePropertiesPanel.
	/// </summary>
	public void ClosePropertiesPanel()
	{
		ShowProperties(false, true);
		CleanupPropertiesPanel();
	}

	/// <summary>
	/// A change starts only when the state differs and no animation is running. propertiesShown is
	/// updated in every case so ChangeProperties can catch up later. Hiding tears the panel down at
	/// once.
	/// </summary>
	void ShowProperties(bool show, bool immediatly)
	{
		var changed = show != propertiesShown && animationCount == 0;
		propertiesShown = show;
		if (!show)
		{
			CleanupPropertiesPanel();
		}
		if (!changed)
			return;
		animationCount = 2;
		
		
		// For example, leftBox 960 wide with panelWidth 255 and show set: value 984, divider at
		// 729, leftBox width animated by −255, rightBox x by −295, and the completions get −729.
		var value = leftBox.Frame.Width + 24;
		// The assignment passes !show. When showing this does nothing. When hiding it saves the
		// width and moves every control back into View before the animation.
		ChangeProperties (splitView.Hidden = !show, View, View, value, 0);
		splitView.SetPositionOfDivider (value += show ? -panelWidth : panelWidth, 0);
		// The fourth argument is 1 unless immediatly is set, in which case it is 0.
		animator.Animate (leftBox, "lw", show ? -panelWidth : panelWidth, !immediatly ? 1 : 0, () => {ChangeProperties (show, splitView.Subviews[0], splitView.Subviews[1], -value, 1);});
		animator.Animate (rightBox, "x", show ? -panelWidth - 40 : panelWidth + 40, !immediatly ? 1 : 0, () => {ChangeProperties (show, splitView.Subviews[0], splitView.Subviews[1], -value, 1);});
		animator.CommitAnimations ();
	}

	/// <summary>
	/// async void, so callers do not wait. Item Ids are stored on AppDelegate with the copy flag
	/// for a later paste, and the folder is reloaded so cut marks show.
	/// </summary>
	async void CutCopyAction(bool isCopying) 
	{
		var items = await ViewModel.GetItemsForBulkCommand();
		AppDelegate.CurrentElements = items.Item2.Select(item => item.Id).ToList();
		AppDelegate.IsCopying = isCopying;
		ViewModel.CutCopyAction(items.Item1, isCopying);
		if (ViewModel.Folder != null)
		{
			ViewModel.ReloadRepositoryFolderCommand.Execute();
		}
		tableView.Reload();
	}

	/// <summary>
	/// The table reports a change code for a presenter. The item is its secret, else its folder,
	/// else its repository. Only code 2 can return true, by passing on the view model's HasMenu.
	/// </summary>
	[Export ("itemWasChanged:type:")]
	public bool ItemWasChanged (RepositoriesPresenter controller, int type)
	{
		var repository = controller?.Repository;
		var item = controller?.Secret ?? controller?.Folder ?? (RepositoryEntityViewModel)repository;
		switch (type)
		{
			// Code 4 behaves like 0 but sets fixProperties, which pins the panel state against
			// UpdateProperties.
			case 0:
			case 4:
				fixProperties = type == 4;
				if (selectedItem != item)
					itemSelectedCommand.Execute (selectedItem = item);
				AppDelegate.App.UpdateActiveCopyPasteController(this);
				UpdateProperties();
				break;
			// The order matters: any selected list launches connections first. Then an item that
			// is a locked repository, with neither secret nor folder, is unlocked. Anything else
			// opens as a folder.
			case 1:
				if (ViewModel.SelectedItems != null)
				{
					ViewModel.IgnoreSelection = false;
					connectSecretsCommand.Execute();
					break;
				}
				
				if (item == repository && repository.IsLocked)
				{
					connectRepositoryCommand.Execute();
					break;
				}
				
				folderDoubleClickCommand.Execute();
				break;
			// Prepares the context menu: a click on the selected item keeps the selection, and
			// menus leave current-folder mode.
			case 2:
				ViewModel.IgnoreSelection = selectedItem == item;
				ViewModel.InCurrentFolder = inCurrentFolder = false;
				return ViewModel.HasMenu;
			case 3:
				Favorite (item, !item.IsFavorite);
				break;
			// Code 5 shows the properties panel; every other unlisted code hides it.
			default:
				ShowProperties (type == 5, false);
				break;
		}
		return false;
	}

	/// <summary>
	/// Maps selected presenters to their secret, folder or repository. An empty selection becomes
	/// null, not an empty list.
	/// </summary>
	[Export ("selectedItemsWasChanged:")]
	public unsafe void SelectedItemsWasChanged (NSArray selectedControllers)
	{
		List<RepositoryEntityViewModel> selectedItems = null;
		nuint count = selectedControllers.Count;
		if (count > 0)
		{
			selectedItems = new List<RepositoryEntityViewModel>((int)count);
			for (nuint i = 0; i < count; i++)
			{
				var controller = selectedControllers.GetItem<RepositoriesPresenter>(i);
				selectedItems.Add(controller.Secret ?? controller.Folder ?? (RepositoryEntityViewModel)controller.Repository);
			}
		}
		ViewModel.SelectedItems = selectedItems;
		if (!updating)
			AppDelegate.App.UpdateActiveCopyPasteController(this);
		UpdatePanel();
	}

	/// <summary>
	/// Reads the table's columns back after it changed them; each identifier is an AllColumns index
	/// string. The layout is saved but not pushed back, because the table already shows it.
	/// </summary>
	[Export ("tableColumnsWereChanged")]
	public void TableColumnsWereChanged ()
	{
		var set = new NSMutableIndexSet();
		currentWidths = new NSMutableArray();
		currentColumns = new NSMutableArray();
		foreach (var column in tableView.TableColumns())
		{
			set.Add(nuint.Parse(column.Identifier));
			currentColumns.Add(Utils.Objc(column.Identifier));
			currentWidths.Add(new NSNumber(column.Width));
		}
		
		UpdateColumnsInfo(set, currentColumns, currentWidths, true, false, true);
	}

	/// <summary>
	/// Reloads with the select flag unless this is a clear with nothing selected. In that case any
	/// stored cut or copy marks are dropped and the table reloads.
	/// </summary>
	[Export ("selectAll:clear:")]
	public void SelectAll(bool select, bool clear)
	{
		if (select || !clear || ViewModel.SelectedItems?.Count > 0)
		{
			ViewModel.NeedToSelectLoadingItems = select;
			Reload();
		}
		else 
		{
			if (AppDelegate.CurrentElements != null)
			{
				AppDelegate.CurrentElements = null;
				if (ViewModel.Folder != null)
				{
					ViewModel.ReloadRepositoryFolderCommand.Execute();
				}
				tableView.Reload();
			}
		}
	}

	/// <summary>
	/// Maps command-panel actions to commands, with IgnoreSelection cleared first so they act on
	/// the current selection.
	/// </summary>
	[Export ("sendAction:")]
	public void SendAction(int action) 
	{
		ViewModel.IgnoreSelection = false;
		switch ((NSEventActions)action)
		{
			case NSEventActions.Open:
				connectSecretsCommand.Execute();
				break;
			case NSEventActions.CreateSshGroup:
				createSshGroupCommand.Execute();
				break;
			case NSEventActions.Edit:
				editCommand.Execute();
				break;
			case NSEventActions.Cut:
				cutCommand.Execute();
				break;
			case NSEventActions.Copy:
				copyCommand.Execute();
				break;
			case NSEventActions.Export:
				exportSelectedItemCommand.Execute();
				break;
			case NSEventActions.Delete:
				deleteCommand.Execute();
				break;
		}
	}

	/// <summary>
	/// The table calls this at the bottom of its content to load the next page.
	/// </summary>
	[Export ("viewDidScrollToEnd")]
	public void ViewDidScrollToEnd()
	{
		loadMoreCommand.Execute();
	}

	/// <summary>
	/// column is an AllColumns index, translated to its key for the view model.
	/// </summary>
	[Export ("sortingDidChange:ascending:")]
	public void SortingDidChange (int column, bool ascending)
	{
		setSortingCommand.Execute(new UpdateModelSortingRequest{SortColumn = ColumnKeys[column], SortDirection = ascending ? ListSortDirection.Ascending : ListSortDirection.Descending});
	}
	
	/// <summary>
	/// Closes the column picker first. A null set restores defaults by removing the saved layout.
	/// Otherwise still-selected columns keep their order and width, and new ones follow in index
	/// order with default widths. For example, current [0,3,1] and selection {0,1,5} give [0,1,5]
	/// with width w0, w1 and the default for 5.
	/// </summary>
	[Export ("selectedIndexesWasChanged:")]
	public void SelectedIndexesWasChanged (NSIndexSet selectedColumns)
	{
		ConfigurationClicked();
		if (selectedColumns == null)
		{
			AppSettings.defaults.RemoveObject (SettingsKey);
			AppSettings.defaults.Synchronize ();
			LoadColumnsInfo();
			tableView.Reload();
			return;
		}
		var set = new NSMutableIndexSet();
		var widths = new NSMutableArray();
		var columns = new NSMutableArray();
		var j = (int)currentColumns.Count;
		for (int i = 0; i < j; i++)
		{
			var column = currentColumns.GetItem<NSString>((nuint)i);
			nuint tag = nuint.Parse(column);
			if (selectedColumns.Contains (tag))
			{
				set.Add (tag);
				columns.Add (column);
				widths.Add (currentWidths.GetItem<NSNumber>((nuint)i));
			}
		}
		
		foreach (var index in selectedColumns)
		{
			if (set.Contains(index))
				continue;
			widths.Add (new NSNumber (ColumnWidths [(int)index]));
			columns.Add (Utils.Objc (index.ToString ()));
		}
		
		UpdateColumnsInfo (selectedColumns, columns, widths, true, true, true);
		tableView.Reload();
	}

	[Export ("buttonWasClicked:")]
	public void ButtonWasClicked(int button)
	{
		
	}
	
	/// <summary>
	/// Sets current-folder mode so the menu reflects adding here. With local modify allowed, the
	/// menu pops up at the add button; otherwise a secret is created directly.
	/// </summary>
	[Action ("addConnection:")]
	public void AddConnection(NSEvent sender)
	{
		ViewModel.InCurrentFolder = inCurrentFolder = true;
		if (ViewModel.CanLocalModify)
		{
			UpdateCommandsAction();
			if (AppSettings.Appium)
				addButton.AccessibilityChildren = new NSObject [] { menu };
			NSMenu.PopUpContextMenu (menu, sender, View);
		}
		else
		{
			createSecretCommand.Execute();
		}
	}

	[Export ("refresh")]
	public void Refresh ()
	{
		refreshCommand.Execute();
	}

	[Export ("connect:")]
	public void Connect (NSObject sender)
	{
		connectRepositoryCommand.Execute();
	}

	/// <summary>
	/// The index matches folderParents because UpdateFolderParents fills the path components in
	/// that order.
	/// </summary>
	[Export ("componentDidSelected:")]
	public void ComponentDidSelected (nint selectedComponent) 
	{
		parentClickCommand.Execute(folderParents [(int)selectedComponent]);
	}

	/// <summary>
	/// If the command panel's popup button is open, this closes that instead. Otherwise it toggles
	/// the column picker, which locks the key window while open. The picker is placed 183 points
	/// left of the column button in window coordinates, and is removed only when the closing
	/// animation completes.
	/// </summary>
	[Export ("blockerTapped")]
	public void ConfigurationClicked ()
	{
		if (panel.Button?.Superview != null)
		{
			PanelClicked ();
			return;
		}

		bool show = columnView.Superview == null;
		var window = AppKit.NSApplication.SharedApplication.KeyWindow as IWindow;
		if (show)
		{
			window.Locker = this;
			columnView.SelectedIndexes = visibleColumns;
			View.Window.ContentView.AddSubview (columnView);
			var p = leftBox.ConvertPointToView (columnButton.Frame.Location, null);
			columnView.Frame = new CGRect (p.X - 183, View.Window.ContentView.Frame.Height - p.Y + 3, 220, 180);
			columnButton.Image = IUtils.ImageNamed ("HColumnFilter60x60");
		}
		animator.Animate (columnView, "bh", show ? 220 : -220, 1, () => {
			if (!show)
			{
				columnButton.Image = IUtils.ImageNamed ("ColumnFilter60x60");
				columnView.RemoveFromSuperview ();
				window.Locker = null;
			}
		});
	}

	/// <summary>
	/// Toggles the command panel's popup button in the window's content view, locking the key
	/// window while it is open. The button is placed 20 points below the panel point converted to
	/// window coordinates.
	/// </summary>
	public void PanelClicked ()
	{
		bool show = panel.Button.Superview == null;
		(AppKit.NSApplication.SharedApplication.KeyWindow as IWindow).Locker = show ? this : null;
		if (show)
		{
			View.Window.ContentView.AddSubview (panel.Button);
			var p = panel.ConvertPointToView (panel.Button.Frame.Location, null);
			panel.Button.Frame = new CGRect (p.X, View.Window.ContentView.Frame.Height - p.Y - 20, panel.Button.Frame.Width, panel.Button.Frame.Height);
			View.Window.MakeFirstResponder (panel.Button);
			panel.Button.SelectItem ("");
		}
		else
		{
			panel.Button.RemoveFromSuperview ();
		}
		UpdatePanel();
	}
	
	/// <summary>
	/// Pushes the filter text to the view model.
	/// </summary>
	[Export ("controlTextDidEndEditing:")]
	public void ControlTextDidEndEditing (NSNotification _)
	{
		ViewModel.TextForFiltering = filter.StringValue;
	}
	
	/// <summary>
	/// Debounces typing: each change cancels the pending Utils.DidEndEditing selector and schedules
	/// it again 0.3 seconds later, so it runs once after a pause.
	/// </summary>
	[Export("controlTextDidChange:")]
	public void ControlTextDidChange (NSNotification _)
	{
		CancelPreviousPerformRequest (this, Utils.DidEndEditing, null);
		PerformSelector (Utils.DidEndEditing, null, 0.3);
	}

	/// <summary>
	/// Moves dragged items when local modify is allowed or the target is a local repository. The
	/// target is selected first so the move command acts on it. Here a folder is preferred over a
	/// secret, and a single dragged presenter is used when the content is not an array.
	/// </summary>
	[Export ("contentWillDragged:into:")]
	public void ContentWillDragged(NSObject content, RepositoriesPresenter container)
	{
		if (ViewModel.CanLocalModify || container?.Repository != null && container.Repository.IsLocalRepository)
		{
			if (container != null)
			{
				itemSelectedCommand.Execute(container.Folder ?? (RepositoryEntityViewModel)container.Repository);
			}
			List<RepositoryEntityViewModel> items = null;
			if (content is NSArray selectedControllers)
			{
				items = new List<RepositoryEntityViewModel>((int)selectedControllers.Count);
				for (nuint i = 0, end = selectedControllers.Count; i < end; i++)
				{
					var controller = selectedControllers.GetItem<RepositoriesPresenter>(i);
					items.Add((RepositoryEntityViewModel)controller.Folder ?? controller.Secret);
				}
			}
			moveToSelectedCommand.Execute((object)items ?? (object)(content as RepositoriesPresenter)?.Folder ?? (content as RepositoriesPresenter)?.Secret);
		}
	}
}
}
