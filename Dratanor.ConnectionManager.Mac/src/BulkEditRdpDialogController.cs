/*
 * Builds a tabbed native alert for editing the RDP settings of several connections at once, and
 * copies the alert's control values back into the view model. The constructor reads three flag
 * bits from AppSettings.BulkEditType. It lays out the General, Windows Mode and Local Resources
 * tabs, handing the credentials fields to a BulkCredentialsController. Unless restricted, it adds
 * one edit checkbox per setting and disables every setting control. StateWasChanged treats indices
 * above the settings as edit checkboxes that enable a control range and a CanEdit flag; any other
 * index re-reads the whole form. Field positions are fixed indices, shifted by 6 when extended
 * adds computer name and port.
 */
using System;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.Platforms.Mac.Binding;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac;

[Register("BulkEditRdpDialogController")]
[MvxViewFor(typeof(BulkEditRdpSecretsDialogViewModel))]
public class BulkEditRdpDialogController : DialogController<BulkEditRdpDialogController, BulkEditRdpSecretsDialogViewModel, RdpSecretRequest, RdpSecretResponse>
{
    /// <summary>
    /// Offset added to the desktop-size pop-up index when it is read back. It is 1 when the
    /// connections share a size or rollback is off, and 0 otherwise, so that entry 0 maps to null.
    /// color and audioPlayback follow the same rule.
    /// </summary>
    private readonly int size;
    /// <summary>
    /// Selects a row of Values for the auto-expand checkbox: 1 when the connections disagree (view
    /// model value null), 0 otherwise. The other checkbox fields use the same rule.
    /// </summary>
    private readonly int autoExpand;
    private readonly int color;
    private readonly int runAsAdmin;
    private readonly int clipboard;
    private readonly int drives;
    private readonly int printer;
    private readonly int smartCards;
    private readonly int remapMacShortcutsToWindows;
    private readonly int audioPlayback;
    private readonly int audioRecording;
    /// <summary>
    /// Maps a checkbox state read from the alert to the stored value. Row 1 (mixed at start) gives
    /// 0 → false, 1 → null so each connection keeps its own value, and 2 → true; row 0 gives 0 →
    /// false and 1 → true.
    /// </summary>
    private readonly bool?[][] Values = [[false, true, null], [false, null, true]];
    private readonly BulkCredentialsController<RdpSecretRequest, RdpSecretResponse> credentials;
    /// <summary>
    /// Bit 1 of BulkEditType; when set, a pop-up whose connections disagree keeps entry 0 as "no
    /// value", read back as null.
    /// </summary>
    private bool rollback;
    /// <summary>
    /// Bit 2; adds the computer name and port fields, which pushes every later field index up by 6.
    /// </summary>
    private bool extended;
    /// <summary>
    /// Bit 4; omits the per-field edit checkboxes and marks every setting editable.
    /// </summary>
    private bool restricted;

    public BulkEditRdpDialogController()
    {
        Commands = [
            new(this, (viewModel) => viewModel.CancelCommand),
            new(this, (viewModel) => viewModel.SaveCommand),
            new(this, (viewModel) => viewModel.SelectSecretCommand)
        ];

        // Lets the view model ask the dialog to refresh its command buttons through
        // UpdateCommandsAction.
        UpdateControlsInteraction = new ModelToViewInteraction<BulkEditRdpDialogController, BulkEditRdpSecretsDialogViewModel, UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

        rollback = (AppSettings.BulkEditType & 1) != 0;
        extended = (AppSettings.BulkEditType & 2) != 0;
        restricted = (AppSettings.BulkEditType & 4) != 0;

        // The seventh argument is picked from the four combinations of extended and restricted.
        Alert = new(
            Localize("TextBlock_Header"),
            null,
            null,
            Localize("Button_Save"),
            Localize("Button_Cancel"),
            6,
            extended ? (restricted ? 29 : 40) : (restricted ? 23 : 32),
            4,
            this);

        // Header shown above the tabs: the connection count followed by the localized "connections
        // selected" text.
        Alert.AddLink(null, Utils.Objc($"{ViewModel.ConnectionsCount}{ViewModel.TextSource.GetText("TextBlock_ConnectionsSelected")}"), 3, NSTextAlignment.Left, null, new CGRect(31, 680, 200, 20));

        // Column headings for the edit checkbox, field name and value; shown only in the plain
        // layout.
        if (!restricted && !extended)
        {
            Alert.AddLink(null, Localize("TextBlock_Edit"), 3, NSTextAlignment.Left, null, new CGRect(31, 580, 200, 20));
            Alert.AddLink(null, Localize("TextBlock_Field"), 3, NSTextAlignment.Left, null, new CGRect(81, 580, 200, 20));
            Alert.AddLink(null, Localize("TextBlock_Value"), 3, NSTextAlignment.Left, null, new CGRect(258, 580, 200, 20));
        }

        if (!restricted)
        {
            // Alert.X is changed here and again to -147 before the edit checkboxes are laid out;
            // restricted layouts keep the default.
            Alert.X = 80;
        }

        Alert.AddTab(Localize("Tab_General"));

        if (extended)
        {
            Alert.AddTextField(Localize("TextBlock_ComputerName"), new NSDictionary("description", Localize("TextBlock_EnterName"), "placeholder", ViewModel.ComputerName.PlaceHolder, "clear", true));
            Alert.AddTextField(Localize("TextBlock_Port"), new NSDictionary("placeholder", ViewModel.Port.PlaceHolder, "numbers", true, "clear", true));
        }

        Alert.StartTab = 1;

        // Credentials fields follow computer name and port when extended (index 7), otherwise they
        // start at index 1.
        credentials = new BulkCredentialsController<RdpSecretRequest, RdpSecretResponse>(Alert, ViewModel, extended ? 7 : 1, extended ? 75 : 220, ViewModel.DisableStoreCredentials);

        Alert.AddTab(Localize("Tab_WindowsMode"));

        // Refreshes the Utils size and depth lists from the view model before they are read below.
        Utils.UpdateDesktopInfo(ViewModel.DesktopSizes, ViewModel.ColorDepths);

        var desktopSize = ViewModel.SelectedDesktopSize.Value;

        // Trace: with mixed sizes and rollback on, size is 0 and sizeIndex 0, so entry 0 reads
        // back as 0 + 0 → null. With a shared size the offset is 1, so entry k reads back as
        // DesktopSizeIndexes[k].
        size = desktopSize.HasValue || !rollback ? 1 : 0;
        var sizeIndex = desktopSize.HasValue ? Array.IndexOf(Utils.DesktopSizeIndexes, (int)desktopSize.Value) : rollback ? 0 : -1;
        // A shared size not found in DesktopSizeIndexes is shown through the AllDesktopSizes entry
        // for that size value; mixed sizes use the bulk list.
        var sizeList = desktopSize.HasValue && sizeIndex == -1
            ? Utils.AllDesktopSizes[(int)desktopSize.Value]
            : desktopSize.HasValue ? Utils.DesktopSizes : Utils.BulkDesktopSizes;

        // When no index was found, the control is added with mode 3 instead of 1 and entry 0
        // selected.
        Alert.AddPopUpButton(Localize("TextBlock_DesktopSize"), null, sizeList, sizeIndex == -1 ? 3 : 1, sizeIndex == -1 ? 0 : sizeIndex);
        autoExpand = !ViewModel.IsAutoExpand.Value.HasValue ? 1 : 0;
        // Start state: 2 when every connection has it on, 1 when they disagree, 0 when all are
        // off.
        Alert.AddCheckboxes(Localize("TextBlock_AutoExpand"), 2, null, NSArray.FromStrings(""), ViewModel.IsAutoExpand.Value.GetValueOrDefault() ? 2 : autoExpand);

        var colorDepth = ViewModel.SelectedColorDepth.Value;

        color = colorDepth.HasValue || !rollback ? 1 : 0;
        var colorIndex = colorDepth.HasValue ? Array.IndexOf(Utils.ColorDepthValues, (int)colorDepth.Value) : rollback ? 0 : -1;
        // Same scheme as desktop size, using ColorDepthValues for the lookup and the bulk list
        // when depths differ.
        Alert.AddPopUpButton(Localize("TextBlock_ColorDepth"), null, colorDepth.HasValue ? Utils.ColorDepths : Utils.BulkColorDepths, colorIndex == -1 ? 3 : 1, colorIndex == -1 ? 0 : colorIndex);
        runAsAdmin = !ViewModel.RunAsAdmin.Value.HasValue ? 1 : 0;
        Alert.AddCheckboxes(Localize("TextBlock_RunAsAdmin"), 2, null, NSArray.FromStrings(""), ViewModel.RunAsAdmin.Value.GetValueOrDefault() ? 2 : runAsAdmin);

        Alert.AddTab(Localize("Tab_LocalResources"));
        clipboard = !ViewModel.IsLocalClipboardEnabled.Value.HasValue ? 1 : 0;
        drives = !ViewModel.IsLocalDrivesEnabled.Value.HasValue ? 1 : 0;
        printer = !ViewModel.IsLocalPrinterEnabled.Value.HasValue ? 1 : 0;
        smartCards = !ViewModel.IsLocalSmartCardsEnabled.Value.HasValue ? 1 : 0;
        // Four checkboxes are packed two bits each: clipboard in bits 0–1, drives 2–3, printer
        // 4–5, smart cards 6–7. Each pair is 2 for on, 1 for mixed and 0 for off; e.g. clipboard
        // on, drives mixed and the rest off gives 2 + 4 = 6.
        Alert.AddCheckboxes(Localize("TextBlock_LocalDevices"), 6, Localize("TextBlock_DeviceResources"), NSArray.FromStrings(Localize("TextBlock_Clipboard"), Localize("TextBlock_Drives"), Localize("TextBlock_Printer"), Localize("TextBlock_SmartCards")),
                            (ViewModel.IsLocalClipboardEnabled.Value.GetValueOrDefault() ? 2 : clipboard) +
                            (ViewModel.IsLocalDrivesEnabled.Value.GetValueOrDefault() ? 8 : drives << 2) +
                            (ViewModel.IsLocalPrinterEnabled.Value.GetValueOrDefault() ? 32 : printer << 4) +
                            (ViewModel.IsLocalSmartCardsEnabled.Value.GetValueOrDefault() ? 128 : smartCards << 6)
                            );
        remapMacShortcutsToWindows = !ViewModel.RemapMacShortcutsToWindows.Value.HasValue ? 1 : 0;
        Alert.AddCheckboxes(Localize("TextBlock_WindowsShortcuts"), 2, null, NSArray.FromStrings(Localize("TextBlock_RemapMacShortcutsToWindows")), ViewModel.RemapMacShortcutsToWindows.Value.GetValueOrDefault() ? 2 : remapMacShortcutsToWindows);

        var audio = ViewModel.Audio.Value;

        // Mixed audio adds a leading "multiple values" entry. With rollback that entry reads back
        // as null, and entry 1 maps to AudioResources value 0.
        audioPlayback = audio.HasValue || !rollback ? 1 : 0;
        var audioIndex = audio.HasValue ? (int)audio.Value : rollback ? 0 : -1;
        Alert.AddPopUpButton(Localize("TextBlock_AudioPlayback"), null, audio.HasValue
                             ? NSArray.FromStrings(Localize("TextBlock_ThisComputer"), Localize("TextBlock_RemoteComputer"), Localize("TextBlock_DoNotPlay"))
                             : NSArray.FromStrings(Localize("TextBlock_MultipleValuesSelected"), Localize("TextBlock_ThisComputer"), Localize("TextBlock_RemoteComputer"), Localize("TextBlock_DoNotPlay")),
                             audioIndex == -1 ? 3 : 1, audioIndex == -1 ? 0 : audioIndex);
        audioRecording = !ViewModel.IsRecordAudio.Value.HasValue ? 1 : 0;
        Alert.AddCheckboxes(Localize("TextBlock_AudioRecording"), 2, null, NSArray.FromStrings(""), ViewModel.IsRecordAudio.Value.GetValueOrDefault() ? 2 : audioRecording);

        if (restricted)
        {
            // Restricted mode has no edit checkboxes, so every setting is marked editable and the
            // constructor stops before the checkbox layout.
            ViewModel.EditCredentials = ViewModel.CanEditOptions = ViewModel.ComputerName.CanEdit = ViewModel.Port.CanEdit = ViewModel.SelectedDesktopSize.CanEdit = ViewModel.IsAutoExpand.CanEdit =
              ViewModel.SelectedColorDepth.CanEdit = ViewModel.Audio.CanEdit = ViewModel.RunAsAdmin.CanEdit = ViewModel.IsRecordAudio.CanEdit =
              ViewModel.RemapMacShortcutsToWindows.CanEdit = true;

            return;
        }

        Alert.X = -147;

        // Layout script for the edit checkboxes: 1–3 select tab 0–2, 0 adds one blank checkbox,
        // and any other value sets Alert.Y. The 11 checkboxes follow the order computer name,
        // port, credentials, the four Windows Mode settings, local devices, shortcut remapping,
        // audio playback and audio recording.
        int[] bulk = [1,
            extended ? 298 : 295,
            0,0,0,
            2,
            298,
            0,0,0,0,
            3,
            295,
            0,
            142,
            0,0,0];

        for (var i = 0; i < 18; ++i)
        {
            // Entries 2 and 3 are the computer name and port checkboxes, which exist only when
            // extended, so the plain layout gets 9 checkboxes.
            if (!extended && (i == 2 || i == 3))
            {
                continue;
            }

            switch (bulk[i])
            {
                case 0:
                    Alert.AddCheckboxes(Utils.Objc(""), 0, null, NSArray.FromStrings(""), 0);
                    break;
                case 1 or 2 or 3:
                    Alert.Select(bulk[i] - 1, true);
                    break;
                default:
                    Alert.Y = bulk[i];
                    break;
            }
        }

        // Disables and dims every setting control from index 1 to 22 (28 when extended), because
        // all edit checkboxes start unchecked.
        for (var i = 1; i < 23 + (extended ? 6 : 0); ++i)
        {
            if (Alert.FieldAtIndex(i) is NSControl control)
            {
                control.Enabled = false;
                control.AlphaValue = 0.5f;
            }
        }
    }

    /// <summary>
    /// Indices above the last setting (22, or 28 when extended) are edit checkboxes; any other
    /// change re-reads the whole form into the view model.
    /// </summary>
    public override void StateWasChanged(int idx, int type)
    {
        var shift = extended ? 6 : 0;

        if (idx > shift + 22)
        {
            var state = (bool)(NSNumber)Alert.ValueAtIndex(idx);

            // Normalizes checkbox indices to 21–31 in both layouts. Extended checkboxes start at
            // 29, plain ones at 23, so in the plain layout 23 is already the credentials checkbox.
            idx -= extended ? 8 : 0;

            // Maps the checkbox to the half-open range of controls it governs, then shifts it by 6
            // when extended. For example, 21 → -5..-2, shifted to fields 1–3; 23 → 1..11
            // (credentials); 28 → 15..20 (local devices); 30 → 21..22 (audio playback).
            var start = idx < 23 ? (idx - 21) * 3 - 5 : idx < 24 ? 1 : idx < 29 ? idx - 13 : idx - 9;
            var end = idx < 23 ? start + 3 : idx < 24 ? 11 : idx == 28 ? 20 : start + 1;

            (start, end) = (start + shift, end + shift);

            for (var i = start; i < end; i++)
            {
                if (Alert.FieldAtIndex(i) is NSControl control)
                {
                    control.AlphaValue = state ? 1 : 0.5f;
                    control.Enabled = state;
                }
            }

            // Records whether the field is edited; 28 covers all four local device checkboxes
            // through CanEditOptions.
            switch (idx)
            {
                case 21:
                    ViewModel.ComputerName.CanEdit = state;
                    break;
                case 22:
                    ViewModel.Port.CanEdit = state;
                    break;
                case 23:
                    ViewModel.EditCredentials = state;
                    break;
                case 24:
                    ViewModel.SelectedDesktopSize.CanEdit = state;
                    break;
                case 25:
                    ViewModel.IsAutoExpand.CanEdit = state;
                    break;
                case 26:
                    ViewModel.SelectedColorDepth.CanEdit = state;
                    break;
                case 27:
                    ViewModel.RunAsAdmin.CanEdit = state;
                    break;
                case 28:
                    ViewModel.CanEditOptions = state;
                    break;
                case 29:
                    ViewModel.RemapMacShortcutsToWindows.CanEdit = state;
                    break;
                case 30:
                    ViewModel.Audio.CanEdit = state;
                    break;
                case 31:
                    ViewModel.IsRecordAudio.CanEdit = state;
                    break;
            }

            // Refreshes the command buttons after the set of edited fields changed.
            UpdateCommandsAction(null);
            return;
        }

        // Copies both text fields into the view model and shows fields 2 and 5 only while the
        // matching property reports changes.
        if (extended)
        {
            ViewModel.ComputerName.Value = Alert.ValueAtIndex(1).ToString();
            Alert.FieldAtIndex(2).Hidden = !ViewModel.ComputerName.HasChanges;
            ViewModel.Port.Value = Alert.ValueAtIndex(4).ToString();
            Alert.FieldAtIndex(5).Hidden = !ViewModel.Port.HasChanges;
        }

        credentials.StateWasChanged(idx, type);

        // This local shadows the field. With offset 1, entry 2 gives
        // DesktopSizes[DesktopSizeIndexes[2]]; with offset 0, entry 0 gives null.
        var size = (int)(NSNumber)Alert.ValueAtIndex(shift + 11) + this.size;

        ViewModel.SelectedDesktopSize.Value = size > 0 ? ViewModel.DesktopSizes[Utils.DesktopSizeIndexes[size - 1]] : null;
        // The checkbox state indexes the Values row chosen in the constructor.
        ViewModel.IsAutoExpand.Value = Values[autoExpand][(int)(NSNumber)Alert.ValueAtIndex(shift + 12)];

        var color = (int)(NSNumber)Alert.ValueAtIndex(shift + 13) + this.color;

        ViewModel.SelectedColorDepth.Value = color > 0 ? ViewModel.ColorDepths[color - 1] : null;
        ViewModel.RunAsAdmin.Value = Values[runAsAdmin][(int)(NSNumber)Alert.ValueAtIndex(shift + 14)];
        ViewModel.IsLocalClipboardEnabled.Value = Values[clipboard][(int)(NSNumber)Alert.ValueAtIndex(shift + 16)];
        ViewModel.IsLocalDrivesEnabled.Value = Values[drives][(int)(NSNumber)Alert.ValueAtIndex(shift + 17)];
        ViewModel.IsLocalPrinterEnabled.Value = Values[printer][(int)(NSNumber)Alert.ValueAtIndex(shift + 18)];
        ViewModel.IsLocalSmartCardsEnabled.Value = Values[smartCards][(int)(NSNumber)Alert.ValueAtIndex(shift + 19)];

        ViewModel.RemapMacShortcutsToWindows.Value = Values[remapMacShortcutsToWindows][(int)(NSNumber)Alert.ValueAtIndex(shift + 20)];

        var audio = (int)(NSNumber)Alert.ValueAtIndex(shift + 21) + audioPlayback;

        // e.g. offset 0 and entry 2 → AudioResources value 1; offset 0 and entry 0 → null.
        ViewModel.Audio.Value = audio > 0 ? (AudioResources)(audio - 1) : null;
        ViewModel.IsRecordAudio.Value = Values[audioRecording][(int)(NSNumber)Alert.ValueAtIndex(shift + 22)];
    }

    /// <summary>
    /// Exported under the Objective-C selector controlTextDidClear:; the sender's Tag carries the
    /// field index.
    /// </summary>
    [Export("controlTextDidClear:")]
    public void ControlTextDidClear(NSButton sender)
    {
        var field = (int)sender.Tag;

        if (extended)
        {
            if (field == 1)
            {
                ViewModel.ComputerName.Value = null;
            }

            if (field == 4)
            {
                ViewModel.Port.Value = null;
            }

            // Writes both view model values back into their fields (an empty string for null) and
            // updates the visibility of fields 2 and 5.
            Alert.SetValue(Utils.Objc(ViewModel.ComputerName.Value ?? ""), 1);
            Alert.FieldAtIndex(2).Hidden = !ViewModel.ComputerName.HasChanges;
            Alert.SetValue(Utils.Objc(ViewModel.Port.Value ?? ""), 4);
            Alert.FieldAtIndex(5).Hidden = !ViewModel.Port.HasChanges;
        }

        credentials.ControlTextDidClear(field);
    }

    /// <summary>
    /// Shows the view model's error message. For field 2 or 5 it passes "." when ComputerName or
    /// Port has at least one error, otherwise an empty string.
    /// </summary>
    protected override void ShowError()
    {
        if (ViewModel.HasErrors)
        {
            // MoveNext on a fresh enumerator is true only when GetErrors yields at least one
            // entry.
            var hasWorkstation = ViewModel.GetErrors("ComputerName").GetEnumerator().MoveNext() ? "." : "";
            var hasPort = ViewModel.GetErrors("Port").GetEnumerator().MoveNext() ? "." : "";

            Utils.ShowError(Alert, ViewModel.ErrorMessage,
                      2, hasWorkstation,
                      5, hasPort);
        }
    }
}
