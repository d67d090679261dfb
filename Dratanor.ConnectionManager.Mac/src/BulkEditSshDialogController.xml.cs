/*
 * Runs a bulk-edit dialog for SSH connections on macOS by building a native alert with General and
 * Advanced tabs, plus a Private Key tab in extended mode, and copying its controls into a
 * BulkEditSshSecretsDialogViewModel. Three bits of AppSettings.BulkEditType choose the layout:
 * rollback, extended and restricted. Outside restricted mode, checkboxes are added to the tabs and
 * the fields before them start disabled; ticking a checkbox re-enables a block of fields and sets
 * the matching CanEdit flag on the view model. Other state changes go through StateWasChanged,
 * which re-reads text, popup choices and secrets into the view model and forwards credential
 * fields to a shared BulkCredentialsController. Fields are addressed by fixed indices, which move
 * by 6 (or 10 and 12 for checkboxes) in extended mode.
 */
using System;
using System.Linq;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Utils;
using Foundation;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.SecureStrings;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
	/// <summary>
	/// Alert field indices are the contract shared by the constructor, StateWasChanged,
	/// ControlTextDidClear and ShowError, so adding or reordering a control shifts every hard-coded
	/// index below.
	/// </summary>
	[MvxViewFor(typeof(BulkEditSshSecretsDialogViewModel))]
	[Foundation.Register("BulkEditSshDialogController")]
    public class BulkEditSshDialogController : DialogController<BulkEditSshDialogController, BulkEditSshSecretsDialogViewModel, SshSecretRequest, SshSecretResponse>
    {
        /// <summary>
        /// Builds and handles the credential fields inside the same alert; it receives the state
        /// changes and clears that this class passes on.
        /// </summary>
        private BulkCredentialsController<SshSecretRequest, SshSecretResponse> credentials;
        /// <summary>
        /// Offsets of 0 or 1 added to each Advanced popup's selected index before it is mapped to a
        /// value. The offset is 0 only when the view model had no value and rollback is on; then
        /// popup item 0 maps to null and item k to list entry k-1. With 1, item k maps to entry k.
        /// </summary>
        private readonly int characterSet, font, size;
        /// <summary>
        /// Taken from bits 1, 2 and 4 of BulkEditType; restricted skips the checkboxes and marks
        /// every field editable at once.
        /// </summary>
        private bool rollback, extended, restricted;


        public BulkEditSshDialogController() : base()
        {
            this.Commands = new ViewToModelCommand<BulkEditSshDialogController, BulkEditSshSecretsDialogViewModel>[]
            {
                new ViewToModelCommand<BulkEditSshDialogController, BulkEditSshSecretsDialogViewModel>(this, viewModel => viewModel.CancelCommand),
                new ViewToModelCommand<BulkEditSshDialogController, BulkEditSshSecretsDialogViewModel>(this, viewModel => viewModel.SaveCommand),
                new ViewToModelCommand<BulkEditSshDialogController, BulkEditSshSecretsDialogViewModel>(this, viewModel => viewModel.SelectSecretCommand)
            };

            // UpdateCommandsAction is also called directly by StateWasChanged after a checkbox
            // toggles.
            this.UpdateControlsInteraction = new ModelToViewInteraction<BulkEditSshDialogController, BulkEditSshSecretsDialogViewModel, Core.Interactions.UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, this.UpdateCommandsAction);

            // Each flag is an independent bit, so a BulkEditType of 6 gives extended and
            // restricted without rollback.
            this.rollback = (AppSettings.BulkEditType & 1) != 0;
            this.extended = (AppSettings.BulkEditType & 2) != 0;
            this.restricted = (AppSettings.BulkEditType & 4) != 0;

            //** Create the alert with the parameters needed
            this.Alert = new IAlert(this.Localize("TextBlock_Header"), null, null,
                                    this.Localize("Button_Save"),
                                    this.Localize("Button_Cancel"), 6.0, this.extended ? (this.restricted ? 24 : 31) : (this.restricted ? 14 : 18),
                                    4,
                                    this);

            var i = this.ViewModel.ConnectionsCount;
            // The count is placed directly in front of the localized text, with no separator added
            // here.
            this.Alert.AddLink(null, (i + this.ViewModel.TextSource.GetText("TextBlock_ConnectionsSelected")).Objc(), 3, NSTextAlignment.Left, null, new CGRect(31, 680, 200, 20));

            if (!this.restricted && !this.extended)
            {
                this.Alert.AddLink(null, this.Localize("TextBlock_Edit"), 3, NSTextAlignment.Left, null, new CGRect(31, 580, 200, 20));
                this.Alert.AddLink(null, this.Localize("TextBlock_Field"), 3, NSTextAlignment.Left, null, new CGRect(81, 580, 200, 20));
                this.Alert.AddLink(null, this.Localize("TextBlock_Value"), 3, NSTextAlignment.Left, null, new CGRect(258, 580, 200, 20));
            }
            // Alert.X is 80 while the tabs are built and is set again to -147 before the
            // checkboxes are added further down.
            if (!this.restricted)
            {
                this.Alert.X = 80;
            }

            this.Alert.AddTab(this.Localize("Tab_General"));
            // In extended mode computer name and port come first, at field indices 1 and 4, with
            // marker fields 2 and 5 beside them; this is why credential fields then start at 7
            // instead of 1.
            if (this.extended)
            {
                this.Alert.AddTextField(this.Localize("TextBlock_ComputerName"), new NSDictionary("placeholder", this.ViewModel.ComputerName.PlaceHolder, "description", this.Localize("TextBlock_EnterName"), "clear", new NSNumber(true)));
                this.Alert.AddTextField(this.Localize("TextBlock_Port"), new NSDictionary("placeholder", this.ViewModel.Port.PlaceHolder, "numbers", new NSNumber(true), "clear", new NSNumber(true)));
            }
            this.Alert.StartTab = 1;
            // The third argument, 7 or 1, is the first credential field index, the same start
            // StateWasChanged uses when the credentials checkbox toggles fields 7..16 or 1..10.
            this.credentials = new BulkCredentialsController<SshSecretRequest, SshSecretResponse>(this.Alert, this.ViewModel, this.extended ? 7 : 1, this.extended ? 75 : 220, this.ViewModel.DisableStoreCredentials);

            this.Alert.AddTab(this.Localize("Tab_Advanced"));
            Utils.UpdateTextInfo(this.ViewModel.FontSizes);
            var value = this.ViewModel.SelectedCharacterSet.Value;
            // Example: with no character set and rollback on, the offset is 0 and the index is 0,
            // so the bulk list opens on item 0, which maps back to null. Without rollback the
            // offset is 1 and index -1 also shows item 0, which maps to CharacterSets[0].
            this.characterSet = (value == null && this.rollback) ? 0 : 1;
            var index = value == null ? (this.rollback ? 0 : -1) : System.Array.IndexOf(Utils.CharacterSets, value);
            this.Alert.AddPopUpButton(this.Localize("TextBlock_CharacterSet"), null, value == null ? Utils.BulkCharacterSetsInfo : Utils.CharacterSetsInfo, index == -1 ? 3 : 2, index == -1 ? 0 : index);
            value = this.ViewModel.SelectedFont.Value;
            this.font = (value == null && this.rollback) ? 0 : 1;
            // Same scheme for fonts; AvailableFonts is an NSArray, so its native index is cast to
            // int.
            index = value == null ? (this.rollback ? 0 : -1) : (int)Utils.AvailableFonts.IndexOf(Utils.Objc(value));
            this.Alert.AddPopUpButton(this.Localize("TextBlock_FontFamily"), null, value == null ? Utils.BulkAvailableFonts : Utils.AvailableFonts, index == -1 ? 7 : 6, index == -1 ? 0 : index);
            var fontSize = this.ViewModel.SelectedFontSize.Value;
            this.size = (fontSize == null && this.rollback) ? 0 : 1;
            // Sizes are looked up in ViewModel.FontSizes, the same list StateWasChanged uses to
            // map the selection back.
            index = fontSize == null ? (this.rollback ? 0 : -1) : System.Array.IndexOf(this.ViewModel.FontSizes, fontSize);
            this.Alert.AddPopUpButton(this.Localize("TextBlock_FontSize"), null, fontSize == null ? Utils.BulkFontSizes : Utils.FontSizes, index == -1 ? 3 : 1, index == -1 ? 0 : index);
            if (this.extended)
            {
                this.Alert.AddTab(this.Localize("Tab_PrivateKey"));
                // The private key field lands at index 20 (shift 6 + 14). Its "disabled" entry is
                // 0.5 when credentials cannot be stored or URLs are not editable, otherwise 0. The
                // passphrase field follows at 22.
                this.Alert.AddTextField(this.Localize("Tab_PrivateKey"), new NSDictionary("placeholder", this.ViewModel.PrivateKeyFile.PlaceHolder, "disabled", new NSNumber(this.ViewModel.DisableStoreCredentials || !AppSettings.EditableUrls ? .5 : 0), "clear", new NSNumber(true)));
                if (!this.ViewModel.DisableStoreCredentials)
                {
                    this.Alert.AddLink(this.Localize("TextBlock_Browse"), null, 3, NSTextAlignment.Right, null, new CGRect(555, 393, 54, 20));
                }
                this.Alert.AddTextField(this.Localize("TextBlock_Passphrase"), new NSDictionary("secure", new NSNumber(true), "placeholder", this.ViewModel.Passphrase.PlaceHolder, "disabled", new NSNumber(this.ViewModel.DisableStoreCredentials ? .5 : 0), "clear", new NSNumber(true)));
            }
            if (this.restricted)
            {
                // With no checkboxes to opt in, every field is marked editable up front, so no
                // field waits on a checkbox.
                this.ViewModel.EditCredentials = this.ViewModel.CanEditPrivateKey = true;
                this.ViewModel.ComputerName.CanEdit = this.ViewModel.Port.CanEdit = this.ViewModel.SelectedCharacterSet.CanEdit = true;
                this.ViewModel.SelectedFont.CanEdit = this.ViewModel.SelectedFontSize.CanEdit = true;
            }
            else
            {
                this.Alert.X = -147;
                // A small script: values 1 to 3 select tab value-1, 0 adds an empty checkbox, and
                // anything else sets Alert.Y. Extended runs all 13 entries, giving 3, 3 and 1
                // checkboxes on the three tabs. Otherwise entries 2, 3 and 10 to 12 are skipped,
                // giving 1 checkbox on General at Y 295 and 3 on Advanced at 298.
                var fields = new int[] { 1, this.extended ? 298 : 295, 0, 0, 0, 2, 298, 0, 0, 0, 3, 298, 0 };
                for (int j = 0; j < fields.Length; j++)
                {
                    if (!this.extended && (j == 2 || j == 3 || j > 9))
                    {
                        continue;
                    }
                    var field = fields[j];
                    if (field == 0)
                    {
                        this.Alert.AddCheckboxes("".Objc(), 0, null, NSArray.FromStrings(""), 0);
                    }
                    else if (field > 0 && field < 4)
                    {
                        this.Alert.Select(field - 1, true);
                    }
                    else
                    {
                        this.Alert.Y = field;
                    }
                }
                // Greys out fields 1..13, or 1..23 in extended mode, so each one stays disabled
                // until its checkbox is ticked.
                for (int fieldIndex = 1; fieldIndex < (this.extended ? 10 : 0) + 14; fieldIndex++)
                {
                    if (this.Alert.FieldAtIndex(fieldIndex) is NSControl control)
                    {
                        control.Enabled = false; control.AlphaValue = 0.5f;
                    }
                }
            }
        }

        public override void ButtonWasClicked(int button)
        {
            // Button 3 opens a file chooser; the 20 passed equals the extended private key field
            // index (shift 6 + 14).
            if (button == 3)
            {
                SelectFileDialogController.Run(this, 20, "ppk", null);
            }
            else
            {
                base.ButtonWasClicked(button);
            }
        }

        public override void StateWasChanged(int idx, int type)
        {
            // In extended mode, Advanced and Private Key fields move up by the six computer name
            // and port fields 1..6.
            var shift = this.extended ? 6 : 0;
            // Indices above 13, or above 23 when extended, are the checkboxes. The -12 below maps
            // extended checkboxes 24..30 onto cases 12..18, while the plain layout's 14..17
            // already match cases 14..17.
            if (idx - (this.extended ? 10 : 0) > 13)
            {
                var enable = (bool)(Foundation.NSNumber)this.Alert.ValueAtIndex(idx);
                idx -= this.extended ? 12 : 0;
                // from/to give the field range a checkbox governs before shift is added. Example,
                // extended port checkbox 25: idx 13, from (13-12)*3-5 = -2, to 1, shifted to
                // fields 4..6. Plain charset checkbox 15: from 11, to 12, so only field 11.
                // Credentials (14) cover 1..10 and private key (18) covers 14..17, both plus
                // shift.
                var from = idx < 14 ? (idx - 12) * 3 - 5 : (idx < 15 ? 1 : (idx < 18 ? idx - 4 : 14));
                var to = idx < 14 ? from + 3 : (idx < 15 ? 11 : (idx < 18 ? from + 1 : 18));
                from += shift;
                to += shift;
                for (var i = from; i < to; i++)
                {
                    if (this.Alert.FieldAtIndex(i) is NSControl ctl) { ctl.AlphaValue = enable ? 1 : 0.5f; ctl.Enabled = enable; }
                }
                switch (idx)
                {
                    case 12:
                        this.ViewModel.ComputerName.CanEdit = enable;
                        break;
                    case 13:
                        this.ViewModel.Port.CanEdit = enable;
                        break;
                    case 14:
                        this.ViewModel.EditCredentials = enable;
                        break;
                    case 15:
                        this.ViewModel.SelectedCharacterSet.CanEdit = enable;
                        break;
                    case 16:
                        this.ViewModel.SelectedFont.CanEdit = enable;
                        break;
                    case 17:
                        this.ViewModel.SelectedFontSize.CanEdit = enable;
                        break;
                    case 18:
                        this.ViewModel.CanEditPrivateKey = enable;
                        break;
                }
                // Refreshes command state right after the CanEdit flag changes.
                this.UpdateCommandsAction(null);
            }
            else
            {
                // Every field is re-read here, not just idx, so each call resyncs the whole view
                // model. Each marker stays visible only while its value's HasChanges is true.
                if (this.extended)
                {
                    this.ViewModel.ComputerName.Value = this.Alert.ValueAtIndex(1).ToString();
                    this.Alert.FieldAtIndex(2).Hidden = !this.ViewModel.ComputerName.HasChanges;
                    this.ViewModel.Port.Value = this.Alert.ValueAtIndex(4).ToString();
                    this.Alert.FieldAtIndex(5).Hidden = !this.ViewModel.Port.HasChanges;
                }
                this.credentials.StateWasChanged(idx, type);
                // Popup values are mapped back with the constructor's offsets; a sum of 0 sets the
                // value to null.
                var selected = (int)((Foundation.NSNumber)this.Alert.ValueAtIndex(shift + 11)) + this.characterSet;
                this.ViewModel.SelectedCharacterSet.Value = selected > 0 ? Utils.CharacterSets[selected - 1] : null;
                selected = (int)((Foundation.NSNumber)this.Alert.ValueAtIndex(shift + 12)) + this.font;
                this.ViewModel.SelectedFont.Value = (string)(selected > 0 ? Utils.AvailableFonts.GetItem<NSString>((uint)(selected - 1)) : null);
                selected = (int)((Foundation.NSNumber)this.Alert.ValueAtIndex(shift + 13)) + this.size;
                this.ViewModel.SelectedFontSize.Value = selected > 0 ? this.ViewModel.FontSizes[selected - 1] : (int?)null;
                if (this.extended)
                {
                    this.ViewModel.PrivateKeyFile.Value = this.Alert.ValueAtIndex(shift + 14).ToString();
                    this.Alert.FieldAtIndex(shift + 15).Hidden = !this.ViewModel.PrivateKeyFile.HasChanges;
                    // The passphrase text is turned into a secure string before it reaches the
                    // view model.
                    this.ViewModel.Passphrase.Value = this.Alert.ValueAtIndex(shift + 16).ToString().ToSecStr();
                    this.Alert.FieldAtIndex(shift + 17).Hidden = !this.ViewModel.Passphrase.HasChanges;
                }
            }
        }


        [Foundation.Export("controlTextDidClear:")]
        public void ControlTextDidClear(AppKit.NSButton sender)
        {
            // The sender's Tag is taken as the index of the field being cleared.
            int index = (int)sender.Tag;
            if (this.extended)
            {
                if (index == 1)
                {
                    this.ViewModel.ComputerName.Value = null;
                }
                if (index == 4)
                {
                    this.ViewModel.Port.Value = null;
                }
                // Writes the view model values back into both fields, with null shown as empty
                // text, and resets the markers, so the alert and the view model agree after either
                // clear.
                this.Alert.SetValue((this.ViewModel.ComputerName.Value ?? "").Objc(), 1);
                this.Alert.FieldAtIndex(2).Hidden = !this.ViewModel.ComputerName.HasChanges;
                this.Alert.SetValue((this.ViewModel.Port.Value ?? "").Objc(), 4);
                this.Alert.FieldAtIndex(5).Hidden = !this.ViewModel.Port.HasChanges;
            }

            var shift = this.extended ? 6 : 0;

            if (this.extended)
            {
                if (index == shift + 14)
                {
                    this.ViewModel.PrivateKeyFile.Value = null;
                }
                if (index == shift + 16)
                {
                    this.ViewModel.Passphrase.Value = null;
                }
                this.Alert.SetValue((this.ViewModel.PrivateKeyFile.Value ?? "").Objc(), shift + 14);
                this.Alert.FieldAtIndex(shift + 15).Hidden = !this.ViewModel.PrivateKeyFile.HasChanges;
                // The passphrase is read through UseString to build the native string; null
                // becomes empty text.
                this.Alert.SetValue((this.ViewModel.Passphrase.Value?.UseString(s => s.Objc()) ?? "".Objc()), shift + 16);
                this.Alert.FieldAtIndex(shift + 17).Hidden = !this.ViewModel.Passphrase.HasChanges;
            }

            // The credentials controller gets the same index and handles clears of its own fields.
            this.credentials.ControlTextDidClear(index);
        }


        protected override void ShowError()
        {
            if (this.ViewModel.HasErrors)
            {
                // A "." marker is passed for a field only when GetErrors yields at least one entry
                // for it; 2 and 5 are the marker fields beside computer name and port.
                var computerNameMarker = this.ViewModel.GetErrors(nameof(this.ViewModel.ComputerName)).GetEnumerator().MoveNext() ? "." : "";
                var portMarker = this.ViewModel.GetErrors(nameof(this.ViewModel.Port)).GetEnumerator().MoveNext() ? "." : "";
                Utils.ShowError(this.Alert, this.ViewModel.ErrorMessage, 2, computerNameMarker, 5, portMarker);
            }
        }
    }
}
