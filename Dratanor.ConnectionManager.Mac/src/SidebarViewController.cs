/*
 * Builds and drives the main window's sidebar: five navigation rows and a configuration row sit in
 * the sidebar view, and two further rows sit in a pop-up configuration panel, each bound by its
 * tag to a view-model command. Clicks reach ItemWasClicked, which dispatches by action type and
 * tag to SelectItem, ConfigurationClicked, the unlock command or the collapse animation. Locked
 * mode swaps the middle four icons for a lock image and collapses the sidebar. SwipeSidebar
 * animates the logos, label, expand arrow and configuration row together and finishes in
 * SwipeSidebarComplete. Logo images and label text can be overridden from files in the shared data
 * folder, and the static Rows table set by SetRows decides which rows Update shows and in what
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.WebPasswords.Common;
using Foundation;
using MvvmCross.Commands;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.ViewModels;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac
{
	[Register("SidebarViewController")]
	[MvxViewFor(typeof(MasterViewModel))]
	[MvxWindowPresentation("MainViewController", null)]
	public class SidebarViewController : ViewController<MasterViewModel>, ICopyPasteController
	{
		/// <summary>
		/// Indexed by item tag and suffixed with "72x72" to form image names; the last two entries
		/// are empty because SetupControls gives tags 6 and 7 no image.
		/// </summary>
		private readonly string[] LeftIcons = { "ActiveSessions", "Recent", "SharedSecrets", "Favorites", "Connections", "Configuration", "", "" };
		private readonly IViewAnimator animator = new IViewAnimator(0.4, 0.15);
		protected readonly NSMenu menu = new NSMenu();
		/// <summary>
		/// Set in SetupLogo to say which logo view takes part in the collapse animation: 0
		/// DratanorBig, 1 DratanorSmall, 2 DratanorOptional, 3 DratanorLabel.
		/// </summary>
		private bool[] animate = new bool[4];
		/// <summary>
		/// Row to select after unlocking; starts at tag 4, is overwritten by a type 1 click in
		/// locked mode and is read by SetLock(false).
		/// </summary>
		private int Tag = 4;

		public ModelToViewInteraction<SidebarViewController, MasterViewModel, SelectRepositoryItemRequest> selectItemInteraction;

		public IMvxCommand UnlockLocalRepositoryCommand { get; set; }

		/// <summary>
		/// Indexed by item tag 0 to 7, so its order must match the titles and icons built in
		/// SetupControls.
		/// </summary>
		private ViewToModelCommand<SidebarViewController, MasterViewModel>[] Commands;

		private NSImageView DratanorOptional;
		private NSMenuItem unlockMenuItem;
		public IListItem[] Items;

		[Outlet] public NSBox ConfigurationMenu { get; set; }
		[Outlet] private NSTextField DratanorLabel { get; set; }
		[Outlet] private NSImageView DratanorSmall { get; set; }
		[Outlet] private NSImageView DratanorBig { get; set; }
		[Outlet] public NSView Outline { get; set; }
		[Outlet] private NSButton Expand { get; set; }

		public SidebarViewController()
		{
			SetupControls();
			SetupBindings();
			if (AppSettings.LockedMode)
			{
				SwitchToLockedMode();
			}
		}

		[Export("expandable")] public bool Expandable => false;
		[Export("contextMenu")] public NSMenu ContextMenu => menu;

		/// <summary>
		/// Only type 2 while locked returns true; every other path returns false.
		/// </summary>
		[Export("itemWasClicked:type:flags:")]
		public bool ItemWasClicked(IListItem item, int type, nint _)
		{
			var tag = (int)item.View.Tag;

			if (IListView.DisableForActionType(type))
			{
				return false;
			}

			switch (type)
			{
				case 0:
					// Tag 5 toggles the panel. Tags 6 and 7 live inside the panel, so the toggle
					// closes it before their command runs, and they are never marked as the
					// selection.
					if (tag == 5)
					{
						ConfigurationClicked();
					}
					else if (tag == 6 || tag == 7)
					{
						item.Highlighted = false;
						ConfigurationClicked();
						Commands[tag].Execute();
					}
					else
					{
						if (!AppSettings.LockedMode)
						{
							SelectItem(tag);
						}
					}
					break;
				case 1:
					// Remembers the clicked row so that unlocking lands on it.
					if (AppSettings.LockedMode)
					{
						Tag = tag;
						UnlockLocalRepositoryCommand.Execute();
					}
					break;
				case 2:
					return AppSettings.LockedMode;
				case 3:
					SwipeSidebar(null);
					break;
			}

			return false;
		}

		[Export("blockerTapped")]
		public void ConfigurationClicked()
		{
			// The panel is pinned to the bottom of the window, 220 by 72, shifted left by 40 while
			// SidebarWidth is positive, which SwipeSidebar sets when collapsing.
			ConfigurationMenu.Frame = new CGRect(View.Frame.Width - (AppPresenter.SidebarWidth > 0 ? 40 : 0), View.Frame.Height - 72, 220d, 72d);

			// Whether the panel has a superview is its only visible-state flag. While it is open,
			// the key window's Locker points at this controller.
			var menuVisible = ConfigurationMenu.Superview != null;
			var appWindow = NSApplication.SharedApplication.KeyWindow as IWindow;
			if (appWindow != null)
			{
				appWindow.Locker = menuVisible ? null : this;
			}
			if (menuVisible)
			{
				ConfigurationMenu.RemoveFromSuperview();
			}
			else
			{
				View.Window.ContentView.AddSubview(ConfigurationMenu);
			}
		}

		/// <summary>
		/// Expand.Enabled is true exactly while collapsed, so locking an expanded sidebar collapses
		/// it and unlocking a collapsed one expands it; row 0 is selected while locked.
		/// </summary>
		public void SetLock(bool locked)
		{
			for (var i = 1; i < 5; i++)
			{
				var item = Items[i];
				item.Image = IUtils.ImageNamed(locked ? "MLocked72x72" : LeftIcons[i] + "72x72");
				item.Update();
			}
			if (Expand.Enabled != locked)
			{
				SwipeSidebar(!locked, 1);
			}
			SelectItem(locked ? 0 : Tag);
		}

		/// <summary>
		/// Runs as the completion of the configuration row animation. It widens that row to the
		/// full expanded width and then resets the split view divider so the split view matches the
		/// animated container width.
		/// </summary>
		public void SwipeSidebarComplete(bool expand, int when)
		{
			if (AppPresenter.SidebarWidth < 0 || AppSettings.LockedMode)
			{
				ConfigurationItem.View.Frame = new CGRect(0d, ConfigurationItem.View.Frame.Y, Math.Abs(AppPresenter.SidebarWidth) + 40, 36d);
			}
			((NSSplitView)View.Superview.Superview).SetPositionOfDivider(View.Superview.Frame.Width, 0);
			if (when == 1)
			{
				AppPresenter.swipeSidebar(animator, expand, true);
			}
		}

		/// <summary>
		/// The sign of SidebarWidth records the state. For a 260-wide container, collapsing stores
		/// 220 and shrinks the container by 220 to 40; expanding stores -220 and grows it by 220.
		/// AppPresenter is notified only when `when` is 1.
		/// </summary>
		public void SwipeSidebar(bool expand, int when)
		{
			// The big logo, optional icon and label fade with alpha; the small logo and expand
			// arrow fade the opposite way.
			float alpha = expand ? 1 : 0;

			AppPresenter.SidebarWidth = expand ? -AppPresenter.SidebarWidth : (int)View.Superview.Frame.Width - 40;
			animator.Animate(View.Superview, "lw", -AppPresenter.SidebarWidth, when);
			animator.Animate(Outline, "th", expand ? 36 : -36, expand ? 2 : 0);

			if (animate[1])
			{
				animator.Animate(DratanorSmall, "a", 1 - alpha, when);
			}
			if (animate[2])
			{
				animator.Animate(DratanorOptional, "a", alpha, when);
			}

			if (when == 1)
			{
				AppPresenter.swipeSidebar(animator, expand, false);
			}
			if (animate[3])
			{
				animator.Animate(DratanorLabel, "a", alpha, when);
			}
			if (animate[0])
			{
				animator.Animate(DratanorBig, "a", alpha, when);
			}
			animator.Animate(Expand, "a", 1 - alpha, when);

			AppDelegate.DetailController.SwipeSidebar(animator, when);

			animator.Animate(ConfigurationItem.View, "y", expand ? -36 : 36, when, new AnimatorCompletion(() =>
			{
				SwipeSidebarComplete(expand, when);
			}));
			// Expand.Enabled also serves as the collapsed flag that SetLock and SetupLogo read.
			Expand.Enabled = !expand;

			// None of the animations queued above start until this commit.
			animator.CommitAnimations();
		}

		[Action("swipeSidebar:")]
		public void SwipeSidebar(NSObject sender)
		{
			// Only the expand arrow passes a button, so it expands; ItemWasClicked passes null and
			// collapses.
			SwipeSidebar(sender is NSButton, 1);
		}


		int ICopyPasteController.Level => 0;

		/// <summary>
		/// Holds the display position of each of the five navigation rows, or -1 when hidden. It is
		/// static so SetRows can fill it before any controller exists.
		/// </summary>
		private static int[] Rows = new int[5];

		private void SetupBindings()
		{
			// Registering here lets the static SetRows reach the live controller.
			AppDelegate.SidebarController = this;
			UnlockLocalRepositoryCommand = new ViewToModelCommand<SidebarViewController, MasterViewModel>(this, viewModel => viewModel.SharedCommands.UnlockApplicationCommand).Command;

			selectItemInteraction = new ModelToViewInteraction<SidebarViewController, MasterViewModel, SelectRepositoryItemRequest>(
				this, viewModel => viewModel.SelectRepositoryItemInteraction, SelectItemAction);

			Commands = new ViewToModelCommand<SidebarViewController, MasterViewModel>[] {
				new ViewToModelCommand<SidebarViewController, MasterViewModel>(this, viewModel => viewModel.ActiveSessionsCommand),
				new ViewToModelCommand<SidebarViewController, MasterViewModel>(this, viewModel => viewModel.RecentCommand),
				new ViewToModelCommand<SidebarViewController, MasterViewModel>(this, viewModel => viewModel.SharedSecretsCommand),
				new ViewToModelCommand<SidebarViewController, MasterViewModel>(this, viewModel => viewModel.FavoritesCommand),
				new ViewToModelCommand<SidebarViewController, MasterViewModel>(this, viewModel => viewModel.ConnectionsCommand),
				new ViewToModelCommand<SidebarViewController, MasterViewModel>(this, viewModel => viewModel.ConfigurationsCommand),
				new ViewToModelCommand<SidebarViewController, MasterViewModel>(this, viewModel => viewModel.ConfigurationsCommand),
				new ViewToModelCommand<SidebarViewController, MasterViewModel>(this, viewModel => viewModel.GlobalSettingsCommand)
			};
		}

		private void SetupControls()
		{
			var view = View as NSBox;

			unlockMenuItem = new NSMenuItem(Localize("MenuItem_Signin"), "", unlockHandler);

			view.FillColor = ConfigurationMenu.FillColor = view.BorderColor = ConfigurationMenu.BorderColor = IUtils.ColorNamed("SidebarBackgroundColor");

			menu.AutoEnablesItems = false;
			menu.AddItem(unlockMenuItem);
			if (AppSettings.Appium)
			{
				menu.AccessibilityChildren = menu.Items;
				menu.AccessibilityLabel = "ContextMenu";
			}

			SetupLogo();

			IListItem[] items;
			Expand.Image = IUtils.ImageNamed("ArrowRight96x96");

			items = new IListItem[8];
			Expand.AlphaValue = 0;
			string[] titleKeys = new[] { "Button_ActiveSessions", "Button_Recent", "Button_SharedSecrets", "Button_Favorites", "Button_Connections", "Button_Configurations", "Button_SecretServerConnections", "Button_GlobalSettings" };

			// Rows 0 to 5 go into the sidebar and rows 6 and 7 into the panel. Y starts at 608 -
			// 36*i for the first five (row 2 at 536); the configuration row lands at 0, pinned to
			// the bottom; panel rows land at 36 and 0. Update later re-lays rows 0 to 4.
			for (var i = 0; i < 8; i++)
			{
				var presenter = new RepositoriesPresenter(null);
				presenter.Name = Utils.Objc(Localize(titleKeys[i]));

				if (i < 6)
				{
					presenter.Image = IUtils.ImageNamed(i > 0 && i < 5 && AppSettings.LockedMode ? "MLocked72x72" : LeftIcons[i] + "72x72");
				}
				if (i == 5)
				{
					presenter.ActionImage = IUtils.ImageNamed("ArrowLeft96x96");
				}

				(i < 6 ? View : ConfigurationMenu.Subviews[0]).AddSubview(presenter.CreateView(i, (i < 5 ? 608 : i < 6 ? 180 : 252) - 36 * i, NSViewResizingMask.MinXMargin | NSViewResizingMask.WidthSizable | NSViewResizingMask.MaxXMargin | (i == 5 ? NSViewResizingMask.MaxYMargin : NSViewResizingMask.MinYMargin), this));

				items[i] = presenter;
			}

			// Connections (tag 4) starts highlighted, or row 0 when locked, without running its
			// command.
			SelectedItem = items[AppSettings.LockedMode ? 0 : 4];
			SelectedItem.Selected = true;
			ConfigurationItem = items[5];
			Items = items;
			Update();

			if (AppSettings.Appium)
			{
				View.AccessibilityLabel = "Sidebar";
				View.AccessibilityChildren = Items.Select(s => s.View).ToArray();
			}
		}

		/// <summary>
		/// Each file is looked up as Resources/&lt;name&gt; under SharedDataFolder. Passes 6 and 7
		/// reuse names 0 and 1 with a .txt extension. Any read failure leaves that entry null.
		/// </summary>
		public void SetupLogo()
		{
			var paths = new string[] { "logo", "custom-logo", "optional-icon", "logo_collapsed", "custom-icon", "icon" };
			var images = new NSImage[6];
			IEnumerable<string> lines1, lines2;
			lines1 = lines2 = null;
			for (var i = 0; i < 8; i++)
			{
				var path = $"{AppSettings.SharedDataFolder}/Resources/{paths[i % 6]}.{(i < 6 ? "png" : "txt")}";
				if (File.Exists(path))
				{
					try
					{
						if (i < 6)
						{
							images[i] = new NSImage(path);
						}
						else if (i < 7)
						{
							lines1 = File.ReadLines(path);
						}
						else
						{
							lines2 = File.ReadLines(path);
						}
					}
					catch { }
				}
			}

			// Only logo.png makes the big logo animate; custom-logo.png may stand in as its image
			// without animating.
			animate[0] = images[0] != null;
			images[0] = images[0] ?? images[1];
			DratanorBig.Image = images[0] ?? IUtils.ImageNamed("DratanorIcon900x180");
			DratanorSmall.Image = images[2] ?? images[3] ?? images[5] ?? IUtils.ImageNamed("DratanorIcon128x128");

			// custom-icon wins. Otherwise the result is null when neither optional-icon nor
			// logo_collapsed exists, or when optional-icon and icon are both absent while a big
			// logo exists. In every other case icon.png or the built-in icon is used.
			var image = images[4] ?? ((images[2] ?? images[3]) == null || ((images[2] ?? images[5]) == null && images[0] != null) ? null : images[5] ?? IUtils.ImageNamed("DratanorIcon128x128"));
			if (image != null && DratanorOptional == null)
			{
				// Created once, with the small logo's frame and resizing, so later calls reuse the
				// same view.
				DratanorOptional = new NSImageView(DratanorSmall.Frame) { AutoresizingMask = DratanorSmall.AutoresizingMask };
				DratanorSmall.Superview.AddSubview(DratanorOptional);
			}
			animate[2] = image != null;
			if (image != null)
			{
				DratanorOptional.Image = image;
			}

			animate[1] = image != null || images[3] != null || animate[0];
			animate[3] = lines1 != null || (lines2 == null && images[0] != null);

			// The default label frame and font size depend on whether a big logo exists.
			DratanorLabel.Frame = images[0] == null ? new CGRect(40, View.Frame.Height - 33d, 180d, 24d) : new CGRect(3d, View.Frame.Height - 60d, 160d, 17d);
			DratanorLabel.Font = IUtils.FontWithType(FontType.TitleBar, images[0] == null ? 17 : 10);
			DratanorLabel.TextColor = IUtils.ColorNamed("OutlineTextColor");

			// logo.txt takes precedence over custom-logo.txt.
			lines1 = lines1 ?? lines2;
			var labelText = (string)null;
			if (lines1 != null)
			{
				// Lines starting with "(" give a frame, "#" a hex colour and "~" a font. The first
				// other line starts the label text.
				foreach (var line in lines1)
				{
					if (line.StartsWith("("))
					{
						var labelRect = IUtils.RectFromString(line);
						// The frame's Y is read from the top and flipped to AppKit's bottom
						// origin: for height 700, Y 10 and height 20 give 670.
						labelRect.Y = View.Frame.Height - labelRect.Height - labelRect.Y;
						DratanorLabel.Frame = labelRect;
					}
					else if (line.StartsWith("#"))
					{
						DratanorLabel.TextColor = IUtils.ColorFromHexString(line.Substring(1));
					}
					else if (line.StartsWith("~"))
					{
						// "~Name, 12" gives font Name at size 12. "~14" parses as a size and uses
						// the default font. "~Name" leaves size 0, which becomes 10 or 17.
						var index = line.IndexOf(", ");
						var fontName = index != -1 ? line.Substring(1, index - 1) : line.Substring(1);
						var sizeText = index != -1 ? line.Substring(index + 2) : null;

						var useDefaultFont = int.TryParse(fontName, out var size);
						if (!useDefaultFont && sizeText != null)
						{
							int.TryParse(sizeText, out size);
						}
						if (size == 0)
						{
							size = images[0] != null ? 10 : 17;
						}

						if (!useDefaultFont)
						{
							try
							{
								DratanorLabel.Font = NSFont.FromFontName(fontName, size);
							}
							catch
							{
								useDefaultFont = true;
							}
						}

						if (useDefaultFont)
						{
							DratanorLabel.Font = IUtils.FontWithType(FontType.TitleBar, size);
						}
					}
					else
					{
						labelText = line;
						break;
					}
				}
			}
			// The label is the first text line joined with every line after it, whatever those
			// lines start with.
			labelText = lines1 == null ? null : string.Join("\n", labelText != null ? lines1.SkipWhile(s => s != labelText) : Enumerable.Empty<string>());

			DratanorLabel.StringValue = string.IsNullOrEmpty(labelText) ? "Connection Manager" : labelText;
			// Each logo view is hidden, with alpha 0, when it animates and the sidebar is
			// currently collapsed, so a later fade starts from 0.
			DratanorBig.AlphaValue = (nfloat)((DratanorBig.Hidden = animate[0] && Expand.Enabled) ? 0 : 1);
			DratanorSmall.AlphaValue = (nfloat)((DratanorSmall.Hidden = animate[1] && !Expand.Enabled) ? 0 : 1);
			if (DratanorOptional != null)
			{
				DratanorOptional.AlphaValue = (nfloat)((DratanorOptional.Hidden = !animate[2] || Expand.Enabled) ? 0 : 1);
			}
			DratanorLabel.AlphaValue = (nfloat)((DratanorLabel.Hidden = animate[3] && Expand.Enabled) ? 0 : 1);
		}

		public async void SwitchToLockedMode()
		{
			// The short delay runs the collapse after the constructor has returned. Passing 0
			// keeps AppPresenter from being told.
			await Task.Delay(10);
			SwipeSidebar(false, 0);
		}

		/// <summary>
		/// Each shown row sits at height - 36*row - 92; for height 700, row 2 is at 536. Outline
		/// takes the space below the shown rows, leaving 72 at the bottom when expanded and 36 when
		/// collapsed.
		/// </summary>
		public void Update()
		{
			var top = 0;
			var height = View.Frame.Height;
			for (var i = 0; i < 5; i++)
			{
				var row = Rows[i];
				var item = Items[i];
				item.View.Frame = new CGRect(0d, height - 36 * row - 92d, View.Frame.Width, 36d);
				item.View.Hidden = row == -1;
				if (row != -1)
				{
					top++;
				}
			}
			Outline.Frame = new CGRect(0d, AppPresenter.SidebarWidth < 0 ? 72d : 36d, View.Frame.Width, height - 36 * top - (AppPresenter.SidebarWidth < 0 ? 128d : 92d));
		}

		/// <summary>
		/// Each letter's index in "ARSFC" equals a row tag, and its position in the string is that
		/// row's display position; absent letters are hidden, and null shows all five. An unknown
		/// or repeated letter resets to "ARSFC" and, through i--, reruns the loop once. It returns
		/// null when the input is kept as given, otherwise the string used: "fc" returns "FC", and
		/// "AXC" returns "ARSFC".
		/// </summary>
		public static string SetRows(string rows)
		{
			var row = rows?.ToUpper();

			for (var j = 0; j < 5; j++)
			{
				Rows[j] = row == null ? j : -1;
			}
			for (var i = row == null ? 1 : 0; i < 1; i++)
			{
				for (var j = 0; j < row.Length; j++)
				{
					var c = row[j];
					var num = "ARSFC".IndexOf(c);
					if (num == -1 || Rows[num] != -1)
					{
						row = "ARSFC";
						for (var k = 0; k < 5; k++)
						{
							Rows[k] = -1;
						}
						i--;
						break;
					}
					Rows[num] = j;
				}
			}
			AppDelegate.SidebarController?.Update();

			return rows == row ? null : row;
		}

		public override NSView GetContentViewFor(IViewController controller)
		{
			return Outline;
		}

		private IListItem SelectedItem, ConfigurationItem;

		/// <summary>
		/// Drops the highlight when the view model asks, leaving no row selected.
		/// </summary>
		private void SelectItemAction(SelectRepositoryItemRequest requiest)
		{
			if (SelectedItem != null)
			{
				SelectedItem.Selected = false;
			}
			SelectedItem = null;
		}

		/// <summary>
		/// The command runs even when the row was already selected.
		/// </summary>
		private void SelectItem(int tag)
		{
			if (SelectedItem != null)
			{
				SelectedItem.Selected = false;
			}
			SelectedItem = Items[tag];
			AppDelegate.App.UpdateActiveCopyPasteController(this);
			SelectedItem.Selected = true;

			Commands[tag].Execute();
		}

		/// <summary>
		/// Handler for the context menu's sign-in item.
		/// </summary>
		private void unlockHandler(object sender, EventArgs e)
		{
			UnlockLocalRepositoryCommand.Execute();
		}
	}
}
