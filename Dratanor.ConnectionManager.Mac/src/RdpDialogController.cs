/*
 * Builds a tabbed RDP connection dialog on an IAlert and syncs it with a
 * CreateRdpSecretDialogViewModel. CreateAlert adds the General, Windows mode and Local resources
 * controls in a fixed order. StateWasChanged copies them back into the view model by reading the
 * alert's values at fixed indexes that depend on that order. Credential fields are handled by a
 * CredentialsController, which gets its own StateWasChanged call. The WebAuthn option is a
 * hand-built view outside the alert's indexed values, so its click handler writes to the view
 * model directly. CreateAlert must run before StateWasChanged or a WebAuthn click, since both use
 * the Alert, Credentials and views it creates.
 */
using AppKit;
using System;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using CoreGraphics;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// The first type argument is the concrete controller itself, constrained to this same
    /// DialogController base, while the view model must be a CreateRdpSecretDialogViewModel.
    /// </summary>
    public class RdpDialogController<TDialogController, TDialogViewModel> : DialogController<TDialogController, TDialogViewModel, RdpSecretRequest, RdpSecretResponse>
        where TDialogController : DialogController<TDialogController, TDialogViewModel, RdpSecretRequest, RdpSecretResponse>
        where TDialogViewModel : CreateRdpSecretDialogViewModel

    {
        /// <summary>
        /// Three-state drive redirection: null is shown as the mixed checkbox state (1), true as 2
        /// and false as 0.
        /// </summary>
        private bool? isLocalDrivesEnabled;
        private CredentialsController<RdpSecretRequest, RdpSecretResponse> Credentials;
        private NSView webAuthnCheckboxContainer;
        private NSImageView webAuthnCheckboxImage;
        private NSImageView webAuthnCheckmarkImage;
        private NSTextField webAuthnLabel;

        /// <summary>
        /// Every Add call below takes the next value slot, so inserting, removing or reordering a
        /// control shifts the indexes that StateWasChanged reads.
        /// </summary>
        protected void CreateAlert(string title)
        {
            Alert = new IAlert(Localize("TextBlock_Header"), null, null, Localize(title), Localize("Button_Cancel"),
                6, 26, 3, this);

            Alert.AddTab(Localize("Tab_General"));
            Alert.AddTextField(Localize("TextBlock_ConnectionName"),
                new NSDictionary("value", ViewModel.ConnectionName));
            Alert.AddTextField(Localize("TextBlock_ComputerName"), new NSDictionary("description",
                Localize("TextBlock_EnterName"), "value", ViewModel.ComputerName));
            Alert.AddTextField(Localize("TextBlock_Port"),
                new NSDictionary("numbers", new NSNumber(true), "value", ViewModel.Port));

            Credentials = new CredentialsController<RdpSecretRequest, RdpSecretResponse>(Alert,
                ViewModel, 7, 0, ViewModel.DisableStoreCredentials);

            Alert.AddTab(Localize("Tab_WindowsMode"));

            Utils.UpdateDesktopInfo(ViewModel.DesktopSizes, ViewModel.ColorDepths);

            // If the selected size is not in DesktopSizeIndexes (index -1), the popup gets that
            // one size's entry from AllDesktopSizes with item 0 selected; otherwise it gets the
            // full DesktopSizes list with the matching item selected.
            int index = Array.IndexOf(Utils.DesktopSizeIndexes, (int)ViewModel.SelectedDesktopSize);
            var desktopSizes = index == -1 ? Utils.AllDesktopSizes[(int)ViewModel.SelectedDesktopSize] : Utils.DesktopSizes;
            Alert.AddPopUpButton(Localize("TextBlock_DesktopSize"), null, desktopSizes,
                index == -1 ? 3 : 1, index == -1 ? 0 : index);
            Alert.AddCheckboxes(Localize("TextBlock_AutoExpand"), 0, null, NSArray.FromStrings(""),
                ViewModel.IsAutoExpand ? 1 : 0);
            Alert.AddPopUpButton(Localize("TextBlock_ColorDepth"), null, Utils.ColorDepths,
                1, Array.IndexOf(Utils.ColorDepthValues, (int)ViewModel.SelectedColorDepth));
            Alert.AddCheckboxes(Localize("TextBlock_RunAsAdmin"), 0, null, NSArray.FromStrings(""),
                ViewModel.RunAsAdmin ? 1 : 0);

            Alert.AddTab(Localize("Tab_LocalResources"));
            // The sum puts each device in its own two-bit slot, using the same 0/1/2 states that
            // the drives setter writes. Clipboard is 2 (on) in the lowest pair, drives is a fixed
            // 4 (state 1), printer is 32 (2 in the third pair) and smart cards is 128 (2 in the
            // fourth pair).
            Alert.AddCheckboxes(Localize("TextBlock_LocalDevices"), 6, Localize("TextBlock_DeviceResources"),
                NSArray.FromStrings(Localize("TextBlock_Clipboard"), Localize("TextBlock_Drives"),
                    Localize("TextBlock_Printer"), Localize("TextBlock_SmartCards")),
                (ViewModel.IsLocalClipboardEnabled ? 2 : 0) + 4 +
                (ViewModel.IsLocalPrinterEnabled ? 32 : 0) + (ViewModel.IsLocalSmartCardsEnabled ? 128 : 0));

            // Tag 3 makes a click reach ButtonWasClicked(3), which opens drive customization.
            Alert.AddLink(Localize("TextBlock_SpecifyDrives"), null, 3, NSTextAlignment.Right, null, new CGRect(510, 399, 100, 18));

            CreateWebAuthnCheckbox(new CGRect(207, 317, 300, 20));

            NSTextField betaLabel = new NSTextField(new CGRect(320, 312, 50, 20))
            {
                StringValue = "Beta",
                Alignment = NSTextAlignment.Center,
                Font = NSFont.SystemFontOfSize(14),
                TextColor = NSColor.Gray,
                DrawsBackground = false,
                Bordered = false,
                Editable = false,
                Selectable = false,
                WantsLayer = true
            };
            betaLabel.Layer.BorderColor = NSColor.Gray.CGColor;
            betaLabel.Layer.BorderWidth = 1;
            betaLabel.Layer.CornerRadius = 10;
            betaLabel.Cell.UsesSingleLineMode = true;

            nfloat textHeight = betaLabel.Font.CapHeight;
            // Moves the frame by half the space the font's cap height leaves in the 20-point box,
            // minus 2. For example, a cap height of 10 gives (20 - 10) / 2 - 2 = 3, so y becomes
            // 315.
            nfloat verticalPadding = (betaLabel.Frame.Height - textHeight) / 2 - 2;
            betaLabel.Frame = new CGRect(320, 312 + verticalPadding, 50, 20);

            Alert.Content.AddSubview(betaLabel);
            Alert.AddCheckboxes(Localize("TextBlock_WindowsShortcuts"), 0, null, NSArray.FromStrings(""),
                ViewModel.RemapMacShortcutsToWindows ? 1 : 0);
            Alert.AddLink(null, Localize("TextBlock_RemapMacShortcutsToWindows1"), 0,
                NSTextAlignment.Left, null, new CGRect(240, 294, 550, 24));
            Alert.AddLink(null, Localize("TextBlock_RemapMacShortcutsToWindows2"), 0,
                NSTextAlignment.Left, null, new CGRect(240, 274, 550, 24));

            Alert.AddPopUpButton(Localize("TextBlock_AudioPlayback"), null,
                NSArray.FromStrings(Localize("TextBlock_ThisComputer"),
                    Localize("TextBlock_RemoteComputer"), Localize("TextBlock_DoNotPlay")), 1,
                (int)ViewModel.Audio);
            Alert.AddCheckboxes(Localize("TextBlock_AudioRecording"), 0,
                null, NSArray.FromStrings(""), ViewModel.IsRecordAudio ? 1 : 0);

            // Re-runs the setter now that Alert exists, which replaces the placeholder drives
            // state with the stored three-state value.
            IsLocalDrivesEnabled = isLocalDrivesEnabled;
        }

        public bool? IsLocalDrivesEnabled
        {
            get { return isLocalDrivesEnabled; }
            set
            {
                isLocalDrivesEnabled = value;

                // Maps true to 2, null to 1 and false to 0. Before CreateAlert runs, Alert is
                // null, so only the field is stored.
                Alert?.SetValue(new NSNumber(isLocalDrivesEnabled ?? false ? 2 : isLocalDrivesEnabled == null ? 1 : 0), 20);
            }
        }

        public override void ButtonWasClicked(int button)
        {
            // 3 is the tag of the "specify drives" link. All other buttons follow the base dialog
            // handling.
            if (button == 3)
            {
                ViewModel.CustomizeDrivesCommand.Execute();
            }
            else
            {
                base.ButtonWasClicked(button);
            }
        }

        public override void StateWasChanged(int idx, int type)
        {
            // Indexes 1, 3 and 5 are the three text fields, with their label slots in between;
            // index 20 is the drives entry of the device group.
            ViewModel.ConnectionName = Alert.ValueAtIndex(1).ToString();
            ViewModel.ComputerName = Alert.ValueAtIndex(3).ToString();
            ViewModel.Port = Alert.ValueAtIndex(5).ToString();

            Credentials.StateWasChanged(idx, type);

            int selectedSize = (int)(NSNumber)Alert.ValueAtIndex(14);

            // -1 means no popup item is selected, so the view model keeps its current desktop
            // size.
            if (selectedSize != -1)
            {
                ViewModel.SelectedDesktopSize = ViewModel.DesktopSizes[Utils.DesktopSizeIndexes[selectedSize]];
            }

            ViewModel.IsAutoExpand = (bool)(NSNumber)Alert.ValueAtIndex(15);
            ViewModel.SelectedColorDepth = ViewModel.ColorDepths[(int)(NSNumber)Alert.ValueAtIndex(16)];
            ViewModel.RunAsAdmin = (bool)(NSNumber)Alert.ValueAtIndex(17);
            ViewModel.IsLocalClipboardEnabled = (bool)(NSNumber)Alert.ValueAtIndex(19);

            int localDrives = (int)(NSNumber)Alert.ValueAtIndex(20);
            // Reverses the setter's mapping: 1 becomes null, 2 becomes true and 0 becomes false.
            ViewModel.IsLocalDrivesEnabled = localDrives == 1 ? null : localDrives > 0;

            ViewModel.IsLocalPrinterEnabled = (bool)(NSNumber)Alert.ValueAtIndex(21);
            ViewModel.IsLocalSmartCardsEnabled = (bool)(NSNumber)Alert.ValueAtIndex(22);
            ViewModel.RemapMacShortcutsToWindows = (bool)(NSNumber)Alert.ValueAtIndex(23);
            // The popup item position is cast straight to the enum, so its item order has to match
            // the AudioResources values.
            ViewModel.Audio = (Dratanor.ConnectionManager.Common.Constants.AudioResources)(int)(NSNumber)Alert.ValueAtIndex(24);
            ViewModel.IsRecordAudio = (bool)(NSNumber)Alert.ValueAtIndex(25);
        }

        /// <summary>
        /// The control is a container holding a bordered square, a checkmark image stacked on the
        /// same frame, and a label. The square's fill and the checkmark's visibility start from the
        /// view model's WebAuthn flag.
        /// </summary>
        private void CreateWebAuthnCheckbox(CGRect frame)
        {
            webAuthnCheckboxContainer = new NSView(frame);

            // Centers a 24-point square vertically; with the 20-point-high frame used here, y =
            // (20 - 24) / 2 = -2.
            CGRect checkboxFrame = new CGRect(0, (frame.Height - 24) / 2, 24, 24);
            webAuthnCheckboxImage = new NSImageView(checkboxFrame)
            {
                WantsLayer = true
            };

            webAuthnCheckboxImage.Layer.BorderColor = GetWebAuthnCheckboxColor().CGColor;
            webAuthnCheckboxImage.Layer.BorderWidth = 1.5f;
            webAuthnCheckboxImage.Layer.CornerRadius = 5f;
            webAuthnCheckboxImage.Layer.BackgroundColor = ViewModel.IsWebAuthnRedirectionEnabled ? IUtils.ColorNamed("WebAuthnCheckboxFillColor").CGColor : NSColor.Clear.CGColor;

            webAuthnCheckmarkImage = new NSImageView(checkboxFrame)
            {
                Image = IUtils.ImageNamed("Checked60x60"),
                Hidden = !ViewModel.IsWebAuthnRedirectionEnabled
            };

            // The label starts at x 32, leaving 8 points after the 24-point square.
            CGRect labelFrame = new CGRect(32, 0, frame.Width - 32, frame.Height);
            webAuthnLabel = new NSTextField(labelFrame)
            {
                StringValue = Localize("TextBlock_WebAuthnRedirect"),
                Bordered = false,
                DrawsBackground = false,
                Editable = false,
                Selectable = false,
                Font = NSFont.SystemFontOfSize(16),
                TextColor = NSColor.ControlText
            };

            // The recognizer is on the container, so a click on the label toggles the option as
            // well as a click on the square.
            NSClickGestureRecognizer click = new NSClickGestureRecognizer(WebAuthnCheckboxClicked);
            webAuthnCheckboxContainer.AddGestureRecognizer(click);

            webAuthnCheckboxContainer.AddSubview(webAuthnCheckboxImage);
            webAuthnCheckboxContainer.AddSubview(webAuthnCheckmarkImage);
            webAuthnCheckboxContainer.AddSubview(webAuthnLabel);

            Alert.Content.AddSubview(webAuthnCheckboxContainer);
        }

        /// <summary>
        /// Exported under this Objective-C selector so the gesture recognizer's target-action can
        /// call it.
        /// </summary>
        [Export("webAuthnCheckboxClicked:")]
        public void WebAuthnCheckboxClicked(NSClickGestureRecognizer sender)
        {
            ViewModel.IsWebAuthnRedirectionEnabled = !ViewModel.IsWebAuthnRedirectionEnabled;

            webAuthnCheckboxImage.Layer.BackgroundColor = ViewModel.IsWebAuthnRedirectionEnabled ? IUtils.ColorNamed("WebAuthnCheckboxFillColor").CGColor : NSColor.Clear.CGColor;

            // The checkmark fades over 0.2 seconds; the Hidden flag below is then set to match the
            // new state.
            NSAnimationContext.RunAnimation(context =>
            {
                context.Duration = 0.2;
                ((NSImageView)(object)webAuthnCheckmarkImage.Animator).AlphaValue = ViewModel.IsWebAuthnRedirectionEnabled ? 1 : 0;
            }, null);

            webAuthnCheckmarkImage.Hidden = !ViewModel.IsWebAuthnRedirectionEnabled;
        }

        private NSColor GetWebAuthnCheckboxColor()
        {
            return IUtils.ColorNamed("WebAuthnCheckboxColor");
        }

        protected override void ShowError()
        {
            if (ViewModel.HasErrors)
            {
                // Each flag is "." when GetErrors yields at least one entry for that property, and
                // an empty string otherwise.
                string connectionIsWrong = ViewModel.GetErrors(nameof(ViewModel.ConnectionName)).GetEnumerator().MoveNext() ? "." : "";
                string computerIsWrong = ViewModel.GetErrors(nameof(ViewModel.ComputerName)).GetEnumerator().MoveNext() ? "." : "";
                string portIsWrong = ViewModel.GetErrors(nameof(ViewModel.Port)).GetEnumerator().MoveNext() ? "." : "";
                Utils.ShowError(Alert, ViewModel.ErrorMessage, connectionIsWrong, computerIsWrong, portIsWrong);
            }
        }
    }
}
