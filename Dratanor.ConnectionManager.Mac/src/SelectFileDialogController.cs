/*
 * Lets the user pick files or folders through a native open or save panel, or through an alert
 * with a text field when AppSettings.Appium is set. Both constructors call CreateDialog, which
 * fills the shared localized format labels once and then sets up the panel and an optional format
 * pop-up. The result goes one of three ways. Show and ButtonWasClicked pass it to the view model's
 * select or cancel commands. Run writes it into another dialog's alert field. Open returns it
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.Localization;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
	[Register ("SelectFileDialogController"), MvxViewFor (typeof (SelectFileDialogViewModel))]
	public class SelectFileDialogController : DialogController<SelectFileDialogController, SelectFileDialogViewModel, SelectFileRequest, SelectFileResponse>, IDialogController, ICopyPasteController
	{
		NSOpenPanel OpenPanel;
		NSSavePanel SavePanel;
		/// <summary>
		/// The positions in this list match the format pop-up items, so SelectFormat can map the
		/// selected index back to an extension.
		/// </summary>
		List<string> fileExtensions;
		/// <summary>
		/// These are static, so all instances share them; the first CreateDialog call fills them.
		/// </summary>
		public static string FormatLabel;
		public static Dictionary<string, string> extensionDisplayNames;

		public SelectFileDialogController ()
		{
			CreateDialog (ViewModel.FileExtensions, ViewModel.TextFieldLabel, ViewModel.ActionButtonTitle, ViewModel.IsFileSaveDialog);
		}

		public SelectFileDialogController (string [] fileExtensions, string nameFieldLabel = null, string buttonTitle = null, bool isSaveFileDialog = false) : base (true)
		{
			CreateDialog (fileExtensions?.ToList (), nameFieldLabel, buttonTitle, isSaveFileDialog);
		}

		public void CreateDialog (List<string> fileExtensions, string nameFieldLabel, string buttonTitle, bool isSaveFileDialog)
		{
			this.fileExtensions = fileExtensions;
			// A FormatLabel that is still null marks the labels as not yet loaded.
			if (FormatLabel == null) {
				var textSource = Mvx.IoCProvider.GetSingleton<ILocalization> ().GetTextSource (typeof (SelectFileDialogViewModel));
				FormatLabel = textSource.GetText ("format_label");
				// Each key k becomes the localized text of its value followed by " (*.k)".
				extensionDisplayNames = SelectFileDialogViewModel.extensionDisplayNames
					.Select (a => (a.Key, textSource.GetText (a.Value) + " (*." + a.Key + ")"))
					.ToDictionary (a => a.Item1, a => a.Item2);
			}
			// In this mode no panel is created; Run, Open and ButtonWasClicked use the alert and
			// its field at index 1.
			if (AppSettings.Appium) {
				Alert = new IAlert (Utils.Objc ("Select file(s)"), null, null, Utils.Objc ("OK"), Utils.Objc ("Cancel"), 1.0, 2, 1, this);
				Alert.AddTextField (Utils.Objc ("File Name:"), null);
				return;
			}
			if (!isSaveFileDialog) {
				OpenPanel = NSOpenPanel.OpenPanel;
			}
			// NSOpenPanel derives from NSSavePanel, so SavePanel refers to whichever panel was
			// chosen, and the shared setup below applies to both.
			SavePanel = OpenPanel ?? NSSavePanel.SavePanel;
			if (nameFieldLabel != null) {
				SavePanel.NameFieldLabel = nameFieldLabel;
			}
			if (buttonTitle != null) {
				SavePanel.Prompt = buttonTitle;
			}
			if (fileExtensions != null) {
				// Only the first extension is allowed at the start; the pop-up can switch to
				// another.
				SavePanel.AllowedFileTypes = new string [] { fileExtensions [0] };
			} else if (OpenPanel != null) {
				OpenPanel.CanChooseDirectories = true;
				OpenPanel.CanChooseFiles = false;
			}
			if (fileExtensions?.Count > 1) {
				var panel = new NSView (new CoreGraphics.CGRect (0, 0, 240, 32));
				IUtils.LabelWithFrame (new CoreGraphics.CGRect (30, 9, 50, 14), FormatLabel, 12, Utils.Objc ("SelectionDialogTextColor"), panel);
				var formatPopUp = new NSPopUpButton (new CoreGraphics.CGRect (75, 4, 160, 22), false);
				formatPopUp.AddItems (fileExtensions.Select (s => extensionDisplayNames [s]).ToArray ());
				formatPopUp.Action = Utils.SelectFormat;
				formatPopUp.Target = this;
				panel.AddSubview (formatPopUp);
				SavePanel.AccessoryView = panel;
				if (OpenPanel != null)
					IUtils.UpdateAccessoryView (OpenPanel);
			}
		}

		[Export ("selectFormat:")]
		protected void SelectFormat (NSPopUpButton sender)
		{
			// An extension of "*" passes null, which lifts the file-type restriction.
			var ext = fileExtensions [(int)sender.IndexOfSelectedItem];
			IUtils.SetAllowedFileTypes (ext != "*" ? NSArray.FromStrings (ext) : null, SavePanel);
		}

		void CloseDialog (bool accepted, List<string> urls, string url)
		{
			if (accepted) {
				// The open panel's list is used when there is one; otherwise the single path is
				// wrapped in a list.
				ViewModel.SelectFilesCommand.Execute (urls ?? new List<string> () { url});
			} else
				ViewModel.CancelCommand.Execute ();
		}

		void IDialogController.Show ()
		{
			var result = SavePanel.RunModal ();
			// The dialog counts as accepted only when the result is non-zero and a URL exists. A
			// save panel has no OpenPanel, so urls is null and the single path is used.
			CloseDialog (result != 0 && SavePanel.Url != null, OpenPanel?.Urls.Select (x => x.Path).ToList (), SavePanel.Url?.Path);
		}

		public override void ButtonWasClicked (int button)
		{
			// The instance made by the static Run has no view model, so the alert is only closed,
			// with button 0 treated as Cancel.
			if (ViewModel == null)
				Alert.Hide (button > 0 ? NSModalResponse.OK : NSModalResponse.Cancel);
			else {
				CloseDialog (button == 0 ? false : true, null, Alert.ValueAtIndex (1).ToString ());
			}
		}

		void IDialogController.UpdateCommandsAction (UpdateCommandsRequest request)
		{
		}

		public void Run (IDialogController dialog, int index, string filePath = null)
		{
			// A zero (cancelled) result gives null, so the target dialog is left unchanged.
			var result = AppSettings.Appium
				? (Alert.Show () == NSModalResponse.OK ? Alert.ValueAtIndex (1).ToString () : null)
				: SavePanel.RunModal (filePath, null) == 0 ? null : SavePanel.Url?.Path;
			if (result != null) {
				dialog.Alert.SetValue (Utils.Objc (result), index);
				// Makes the target dialog read its fields again, as the login controller's
				// StateWasChanged does.
				dialog.StateWasChanged (0, 0);
			}
		}

		public static void Run (IDialogController dialog, int index, string fileExtension = null, string filePath = null)
		{
			// With no extension a folder picker opens in AppSettings.DataFolder, and filePath is
			// ignored.
			new SelectFileDialogController (fileExtension == null ? null : new string [] { fileExtension })
				.Run (dialog, index, fileExtension == null ? AppSettings.DataFolder : filePath);
		}

		public List<string> Open ()
		{
			if (AppSettings.Appium) {
				Alert.Show ();
				// The alert's text is split on ", " into separate paths.
				return Alert.ValueAtIndex (1).ToString ().Split (", ").ToList ();
			}
			OpenPanel.AllowsMultipleSelection = true;
			// Returns null when cancelled, or when the panel gives no URLs.
			if (OpenPanel.RunModal () == 0)
				return null;
			var paths = OpenPanel.Urls;
			if (paths == null)
				return null;
			return paths.Select (x => x.Path).ToList ();
		}
	}
}
