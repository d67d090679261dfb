/*
 * A macOS settings dialog that edits the global session options of an MvvmCross view model across
 * four tabs: Rdp, Ssh, Preferences and Launcher. The constructor adds every control to a shared
 * Alert in a fixed order and seeds each one from the view model. StateWasChanged later reads the
 * controls back by numeric field index and writes the values into the view model. Bound properties
 * run the other way, pushing view model changes into those same indexed controls. The Preferences
 * tab shows a tab-strip preview whose entry order the user can change. A hand-built WebAuthn
 * checkbox toggles its own view model flag.
 */
using System;
using AppKit;
using Foundation;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Common.Constants;
using MvvmCross.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Logging;
using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// Register exposes the controller to the Objective-C runtime under this name, and MvxViewFor
    /// pairs it with the global settings view model; the generic arguments fix the request and
    /// response types of the dialog.
    /// </summary>
    [Register("GlobalSettingsDialogController")]
    [MvxViewFor(typeof(GlobalSessionsSettingsDialogViewModel))]
    public class GlobalSettingsDialogController : DialogController<GlobalSettingsDialogController, GlobalSessionsSettingsDialogViewModel, GlobalUserSettingsDialogRequest, DialogResultResponse>
    {
        /// <summary>
        /// One content view per preview tab; ExampleTabContent and ItemDidSelected index this with
        /// SettingsTabCount-bounded values, so that count cannot exceed three.
        /// </summary>
        NSView[] views;
        /// <summary>
        /// Maps each preview position to a content slot (text, color and view); ItemDidSelected
        /// reorders it and ExampleTabContent reads it.
        /// </summary>
        int[] indexes;
        /// <summary>
        /// Tri-state drives flag: true, false or null, where null is shown as the mixed checkbox
        /// state.
        /// </summary>
        bool? isLocalDrivesEnabled;
        ITabControl TabControl;
        /// <summary>
        /// Number of preview items created by the last ExampleTabContent update; it offsets new
        /// identifiers and tells the next update how many old ones to remove.
        /// </summary>
        int settingsTabCount;
        string presetColors;
        string nmhStatus;
        string nmhComment;
        NSView webAuthnCheckboxContainer;
        NSImageView webAuthnCheckboxImage;
        NSImageView webAuthnCheckmarkImage;
        NSTextField webAuthnLabel;

        /// <summary>
        /// Controls are read back by numeric index in StateWasChanged, UpdateColors and the
        /// property setters, so the order of the Add calls below must stay in step with those
        /// indices.
        /// </summary>
        public GlobalSettingsDialogController()
        {
            views = new NSView[] { new(), new(), new() };
            indexes = new int[] { 0, 1, 2 };
            // Slot 0 is wired to the cancel command and slot 1 to the save command.
            Commands[0] = new(this, viewModel => viewModel.CancelCommand);
            Commands[1] = new(this, viewModel => viewModel.SaveCommand);
            UpdateControlsInteraction = new(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);
            Alert = new(Localize("TextBlock_Header"), null, null, Localize("Button_Save"),
                Localize("Button_Cancel"), 7.9, 27, 3, this);

            {
                //
                // Rdp
                //
                Alert.AddTab(Localize("Tab_Rdp"));
                // Fills the Utils desktop size and color depth lists that the two popups below
                // display.
                Utils.UpdateDesktopInfo(ViewModel.DesktopSizes, ViewModel.ColorDepths);
                Alert.Y += 10;
                // The initial selection maps the view model's desktop size through
                // DesktopSizeIndexes; Array.IndexOf returns -1 when the size is absent.
                Alert.AddPopUpButton(Localize("TextBlock_DesktopSize"), null, Utils.DesktopSizes, 1, Array.IndexOf(Utils.DesktopSizeIndexes, (int)ViewModel.SelectedDesktopSize));
                Alert.AddCheckboxes(Localize("TextBlock_AutoExpand"), 0, null, NSArray.FromStrings(""), ViewModel.IsAutoExpand == true ? 1 : 0);
                Alert.AddPopUpButton(Localize("TextBlock_ColorDepth"), null, Utils.ColorDepths, 1, Array.IndexOf(Utils.ColorDepthValues, (int)ViewModel.SelectedColorDepth));

                Alert.AddCheckboxes(Localize("TextBlock_RunAsAdmin"), 0, null, NSArray.FromStrings(""), ViewModel.RunAsAdmin == true ? 1 :0);

                Alert.Y += 10;
                // The initial state adds 2 for clipboard, 4 for drives, 32 for printer and 128 for
                // smart cards. Read as two bits per checkbox, 2 at positions 0, 2 and 3 is the on
                // state and 4 is state 1 at position 1. Drives is then overwritten from
                // IsLocalDrivesEnabled, and StateWasChanged reads the four boxes back as fields 6
                // to 9.
                Alert.AddCheckboxes(Localize("TextBlock_LocalDevices"), 6, Localize("TextBlock_DeviceResources"), NSArray.FromStrings(Localize("TextBlock_Clipboard"), Localize("TextBlock_Drives"), Localize("TextBlock_Printer"), Localize("TextBlock_SmartCards")), (ViewModel.IsLocalClipboardEnabled ? 2 : 0) + 4 + (ViewModel.IsLocalPrinterEnabled ? 32 : 0) + (ViewModel.IsLocalSmartCardsEnabled ? 128 : 0));


                // The 3 here matches the button number that ButtonWasClicked sends to
                // CustomizeDrivesCommand.
                Alert.AddLink(Localize("TextBlock_SpecifyDrives"), null, 3, NSTextAlignment.Right, null, new CGRect(510, 305, 100, 18));


                // The WebAuthn row and the Beta badge are placed with fixed frames directly in
                // Alert.Content rather than through Alert.Y.
                CreateWebAuthnCheckbox(new CGRect(207, 225, 300, 20));

                var betaLabel = new NSTextField(new CGRect(320, 220, 50, 20))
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
                betaLabel.Layer.BorderWidth = 1.0f;
                betaLabel.Layer.CornerRadius = 10;
                betaLabel.Cell.UsesSingleLineMode = true;

                nfloat labelHeight = betaLabel.Font.CapHeight;
                // Centres the capital letters in the 20-point frame, less 2 points; for a cap
                // height of 10 this gives (20 - 10) / 2 - 2 = 3, so the badge moves to y 223.
                nfloat labelVerticalOffset = (betaLabel.Frame.Height - labelHeight) / 2 - 2;
                betaLabel.Frame = new CGRect(320, 220 + labelVerticalOffset, 50, 20);
                Alert.Content.AddSubview(betaLabel);

                Alert.Y -= 25;

                Alert.AddCheckboxes(Localize("TextBlock_WindowsShortcuts"), 0, null, NSArray.FromStrings(""), ViewModel.RemapMacShortcutsToWindows == true ? 1 : 0);
                Alert.AddLink(null, Localize("TextBlock_RemapMacShortcutsToWindows1"), 0, NSTextAlignment.Left,
                    null, new CGRect(240, 202, 550, 24));
                Alert.AddLink(null, Localize("TextBlock_RemapMacShortcutsToWindows2"), 0, NSTextAlignment.Left,
                    null, new CGRect(240, 182, 550, 24));




                Alert.AddPopUpButton(Localize("TextBlock_AudioPlayback"), null, NSArray.FromStrings(Localize("TextBlock_ThisComputer"), Localize("TextBlock_RemoteComputer"), Localize("TextBlock_DoNotPlay")), 1, (int)ViewModel.Audio);
                Alert.AddCheckboxes(Localize("TextBlock_AudioRecording"), 0, null, NSArray.FromStrings(""), ViewModel.IsRecordAudio == true ? 1 : 0);

                // The backing field is still null at this point, so the setter writes the mixed
                // state 1 into field 7; the binding applied later carries the view model's value.
                IsLocalDrivesEnabled = isLocalDrivesEnabled;
            }

            {
                //
                // Ssh
                //
                Alert.AddTab(Localize("Tab_Ssh"));
                Utils.UpdateTextInfo(ViewModel.FontSizes);
                Alert.Y += 4;
                Alert.AddPopUpButton(Localize("TextBlock_CharacterSet"), null, Utils.CharacterSetsInfo, 2, Array.IndexOf(Utils.CharacterSets, ViewModel.SelectedCharacterSet));
                // The font name is converted to NSString so that it can be looked up by position
                // in AvailableFonts, and StateWasChanged maps field 14 back through the same
                // array.
                var fontIndex = (int)Utils.AvailableFonts.IndexOf(Utils.Objc(ViewModel.SelectedFont));
                Alert.AddPopUpButton(Localize("TextBlock_FontFamily"), null, Utils.AvailableFonts, 6, fontIndex);
                Alert.AddPopUpButton(Localize("TextBlock_FontSize"), null, Utils.FontSizes, 17, Array.IndexOf(ViewModel.FontSizes, ViewModel.SelectedFontSize));


                // This is field 16; the PresetColors setter and StateWasChanged write either a
                // preset position or the text Custom into it.
                Alert.AddPopUpButton(Localize("TextBlock_ColorPresets"), null, Utils.Objc(ViewModel.PresetColors!.Values), 3, (int)ViewModel.PresetColors);
                Alert.AddColorWell(Localize("TextBlock_BackgroundColor"), Utils.Objc((string)ViewModel.BackgroundColor ?? "0"));
                // The bold and underlined wells are added with empty labels and then hidden, but
                // they still take fields 18 and 20, so their colors are carried along with the
                // visible wells 17 and 19.
                var bold = Alert.AddColorWell(new NSString(""), Utils.Objc((string)ViewModel.BoldColor ?? "0"));
                Alert.FieldAtIndex(bold).Hidden = true;
                Alert.AddColorWell(Localize("TextBlock_ForegroundColor"), Utils.Objc((string)ViewModel.ForegroundColor ?? "0"));
                var underlined = Alert.AddColorWell(new NSString(""), Utils.Objc((string)ViewModel.UnderlinedColor ?? "0"));
                Alert.FieldAtIndex(underlined).Hidden = true;
            }

            {
                //
                // Connection
                //
                Alert.AddTab(Localize("Tab_Preferences"));

                Alert.Y += 4;

                Alert.AddCheckboxes(Localize("TextBlock_Tabs"), 5, Localize("TextBlock_ChooseDisplayed"),
                    NSArray.FromStrings(Localize("TextBlock_ServerName"), Localize("TextBlock_SecretName")),
                    (ViewModel.DisplayServerNameBeforeSecretName ? 1 : 2));

                Alert.Y += 32;
                // An unlabelled single checkbox whose text is supplied by the two link lines
                // below; StateWasChanged reads it as field 24.
                Alert.AddCheckboxes(Utils.Objc(""), 0, null, NSArray.FromStrings(""), (ViewModel.ReplaceLocalSecretNameWithMapped == true ? 1 : 0));
                Alert.AddLink(null, Localize("TextBlock_ReplaceConnectionName_1"), 0, NSTextAlignment.Left,
                   null, new CGRect(237, 508, 550, 24));
                Alert.AddLink(null, Localize("TextBlock_ReplaceConnectionName_2"), 0, NSTextAlignment.Left,
                    null, new CGRect(237, 488, 550, 24));


                // A blank link placeholder; field 25 is then given the Preview heading text and a
                // light 16-point font.
                Alert.AddLink(null, Utils.Objc(""), 0,
                    NSTextAlignment.Left, null, new CGRect(207, 440, 550, 30));

                ((NSTextField)Alert.FieldAtIndex(25)).StringValue = Localize("TextBlock_Preview");
                ((NSTextField)Alert.FieldAtIndex(25)).Font = IUtils.FontWithType(IUtils.FontType.Light, 16);


                // The preview tab strip reports clicks back through ItemDidSelected, and the
                // tracking area makes Alert receive mouse-moved events over its frame.
                TabControl = new ITabControl();
                TabControl.Delegate = this;
                TabControl.Frame = new CGRect(207, 334, 410, 80);
                Alert.Content.AddTrackingArea(new NSTrackingArea(TabControl.Frame,
                    NSTrackingAreaOptions.ActiveAlways | NSTrackingAreaOptions.MouseMoved, Alert, null));

                Alert.Content.AddSubview(TabControl);

                // Inserts placeholder items with identifiers "0" to SettingsTabCount - 1, each
                // holding one of the three content views.
                for (var i = 0; i < AppSettings.SettingsTabCount; i++)
                {
                    TabControl.InsertItemWithTitle("", $"{i}", null, null, "", views[i]);
                }


                // The bound controller properties are targets only: when the view model changes,
                // their setters refresh the indexed controls. Apply activates the bindings.
                var set = this.CreateBindingSet<GlobalSettingsDialogController, GlobalSessionsSettingsDialogViewModel>();
                set.Bind(this)
                    .For(v => v.IsLocalDrivesEnabled)
                    .To(mv => mv.IsLocalDrivesEnabled);

                set.Bind(this).For(v => v.ExampleTabContent).To(mv => mv.ExampleTabContent);

                set.Bind(this).For(v => v.PresetColors).To(mv => mv.PresetColors);
                set.Apply();
            }

            {
                //
                // Launcher
                //
                Alert.AddTab(Localize("Tab_Launcher"));

                Alert.Y += 4;
                // Both rows pass empty checkbox arrays, so they serve only as labels; status falls
                // back to "-" and the comment falls back to a space when empty.
                Alert.AddCheckboxes(Localize("TextBlock_WebLaunchers"), 0, Utils.Objc(string.IsNullOrEmpty(ViewModel.NmhStatus) ? "-" : ViewModel.NmhStatus), NSArray.FromStrings([]),0);
                Alert.AddCheckboxes(Utils.Objc(" "), 0, Utils.Objc(string.IsNullOrEmpty(ViewModel.NmhComment) ? " " : ViewModel.NmhComment), NSArray.FromStrings([]),0);

                // Field 27 is the comment label; adding 96 to its height and lowering its origin
                // by 96 extends it downward in an unflipped view, so wrapped text has room.
                var label = (NSTextField)Alert.FieldAtIndex(27);
                var labelFrame = label.Frame;
                labelFrame.Height += 96;
                labelFrame.Y -= 96;

                label.Frame = labelFrame;

                label.TextColor = NSColor.Gray;
                label.Cell.Wraps = true;
                label.Cell.UsesSingleLineMode = false;
                label.Cell.LineBreakMode = NSLineBreakMode.ByWordWrapping;
                label.MaximumNumberOfLines = 0;


                // A second binding set for the launcher status texts, applied separately after
                // those labels exist.
                var launcherSet = this.CreateBindingSet<GlobalSettingsDialogController, GlobalSessionsSettingsDialogViewModel>();
                launcherSet.Bind(this)
                  .For(v => v.NmhStatus)
                  .To(mv => mv.NmhStatus);

                launcherSet.Bind(this)
                .For(v => v.NmhComment)
                .To(mv => mv.NmhComment);
                launcherSet.Apply();



            }
        }

        public string NmhStatus
        {
            get => nmhStatus;
            set
            {
                nmhStatus = value;
                // Field 26 is the status label; a null status is shown as Not connected.
                if (Alert.FieldAtIndex(26) is NSTextField view)
                    view.StringValue = value ?? "Not connected";
            }
        }

        public string NmhComment
        {
            get => nmhComment;
            set
            {
                nmhComment = value;
                // A null comment is shown as a single space in field 27.
                if (Alert.FieldAtIndex(27) is NSTextField view)
                    view.StringValue = value ?? " ";
            }
        }

        public bool? IsLocalDrivesEnabled
        {
            get => isLocalDrivesEnabled;
            set
            {
                isLocalDrivesEnabled = value;
                // Converts the tri-state flag to checkbox state 2, 1 or 0 in field 7;
                // StateWasChanged reverses this mapping.
                Alert.SetValue(new NSNumber(isLocalDrivesEnabled == true ? 2 : (isLocalDrivesEnabled == null ? 1 : 0)), 7);
            }
        }

        public string PresetColors
        {
            get => presetColors;
            set
            {
                presetColors = value;
                // With a preset, the four color wells are refilled from the view model; with none,
                // the preset popup shows Custom.
                if (presetColors != null)
                {
                    UpdateColors();
                }
                else
                {
                    Alert.SetValue(new NSString("Custom"), 16);
                }
            }
        }

        /// <summary>
        /// Binding target only: the getter returns null, and each new value rebuilds the preview
        /// items from ViewModel.ExampleTabContents.
        /// </summary>
        public string ExampleTabContent
        {
            get => null;
            set
            {
                // Items can be removed only when more than one preview tab is configured.
                TabControl.Removable = AppSettings.SettingsTabCount > 1;

                // New items are inserted before the old ones are removed, under identifiers offset
                // by settingsTabCount. With a count of 3 and settingsTabCount at 3, this inserts
                // "3", "4" and "5" in indexes order and then removes "0", "1" and "2".
                for (var i = 0; i < AppSettings.SettingsTabCount; i++)
                {
                    var index = indexes[i];
                    TabControl.InsertItemWithTitle(ViewModel.ExampleTabContents[index], $"{settingsTabCount + i}", null,
                        null, DetailViewController.TabColors[index], views[index], 0, null);
                }

                for (var i = 0; i < settingsTabCount; i++)
                {
                    TabControl.RemoveItem($"{i}");
                }

                settingsTabCount = AppSettings.SettingsTabCount;
            }
        }

        /// <summary>
        /// Pushes all four color values into wells 17 to 20, including the two hidden ones.
        /// </summary>
        void UpdateColors()
        {
            Alert.SetValue(Utils.Objc(ViewModel.BackgroundColor), 17);
            Alert.SetValue(Utils.Objc(ViewModel.BoldColor), 18);
            Alert.SetValue(Utils.Objc(ViewModel.ForegroundColor), 19);
            Alert.SetValue(Utils.Objc(ViewModel.UnderlinedColor), 20);
        }

        public override void ButtonWasClicked(int button)
        {
            // Button 3 runs the drive customization command and returns without calling the base
            // handler.
            if (button == 3)
            {
                ViewModel.CustomizeDrivesCommand.Execute();
                return;
            }

            base.ButtonWasClicked(button);
        }

        /// <summary>
        /// Each change, whatever idx it reports, copies every control back into the view model, so
        /// the field indices here must match the order in the constructor.
        /// </summary>
        public override void StateWasChanged(int idx, int type)
        {
            //
            // Rdp
            //
            ViewModel.SelectedDesktopSize = ViewModel.DesktopSizes[Utils.DesktopSizeIndexes[(int)(NSNumber)Alert.ValueAtIndex(1)]];
            ViewModel.IsAutoExpand = (bool)(NSNumber)Alert.ValueAtIndex(2);
            ViewModel.SelectedColorDepth = ViewModel.ColorDepths[(int)(NSNumber)Alert.ValueAtIndex(3)];
            ViewModel.RunAsAdmin = (bool)(NSNumber)Alert.ValueAtIndex(4);
            ViewModel.IsLocalClipboardEnabled = (bool)(NSNumber)Alert.ValueAtIndex(6);
            // Field 7 holds the drives checkbox state: 0 becomes false, 1 becomes null and 2
            // becomes true.
            var value = (int)(NSNumber)Alert.ValueAtIndex(7);
            ViewModel.IsLocalDrivesEnabled = value == 1 ? null : value > 0;
            ViewModel.IsLocalPrinterEnabled = (bool)(NSNumber)Alert.ValueAtIndex(8);
            ViewModel.IsLocalSmartCardsEnabled = (bool)(NSNumber)Alert.ValueAtIndex(9);
            ViewModel.RemapMacShortcutsToWindows = (bool)(NSNumber)Alert.ValueAtIndex(10);
            ViewModel.Audio = (AudioResources)(int)(NSNumber)Alert.ValueAtIndex(11);
            ViewModel.IsRecordAudio = (bool)(NSNumber)Alert.ValueAtIndex(12);

            //
            // Ssh
            //
            ViewModel.SelectedCharacterSet = Utils.CharacterSets[(int)(NSNumber)Alert.ValueAtIndex(13)];
            // The popup position is converted back to a font name by reading the same
            // AvailableFonts entry that the constructor searched.
            ViewModel.SelectedFont = (string)Utils.AvailableFonts.GetItem<NSString>((nuint)(int)(NSNumber)Alert.ValueAtIndex(14));
            ViewModel.SelectedFontSize = ViewModel.FontSizes[(int)(NSNumber)Alert.ValueAtIndex(15)];
            ViewModel.PresetColors!.V = (int)(NSNumber)Alert.ValueAtIndex(16);

            //
            // Connection
            //
            ViewModel.DisplayServerNameBeforeSecretName = (bool)(NSNumber)Alert.ValueAtIndex(22);
            ViewModel.ReplaceLocalSecretNameWithMapped = (bool)(NSNumber)Alert.ValueAtIndex(24);

            // For type 1, the preset popup and color wells are refreshed from the view model, and
            // the method returns before the wells are read, so the wells' old colors are not
            // written back over the chosen preset.
            if (type == 1)
            {
                Alert.SetValue(presetColors == null ? Utils.Objc("Custom") : new NSNumber(ViewModel.PresetColors.V - 1), 16);
                UpdateColors();
                return;
            }
            // For other change types, the current well colors are stored as strings in the view
            // model's color values.
            ViewModel.BackgroundColor.V = Alert.ValueAtIndex(17).ToString();
            ViewModel.BoldColor.V = Alert.ValueAtIndex(18).ToString();
            ViewModel.ForegroundColor.V = Alert.ValueAtIndex(19).ToString();
            ViewModel.UnderlinedColor.V = Alert.ValueAtIndex(20).ToString();
        }

        /// <summary>
        /// Builds a checkbox from a bordered image view, a checkmark image and a label inside one
        /// container, all seeded from IsWebAuthnRedirectionEnabled.
        /// </summary>
        void CreateWebAuthnCheckbox(CGRect frame)
        {
            webAuthnCheckboxContainer = new NSView(frame);

            // Vertically centres a 24-point box; in the 20-point frame used above, this gives y =
            // (20 - 24) / 2 = -2.
            var checkboxFrame = new CGRect(0, (frame.Height - 24) / 2, 24, 24);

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

            // The label starts 32 points in, past the 24-point box, so in a 300-point frame it is
            // 268 points wide.
            var textFrame = new CGRect(32, 0, frame.Width - 32, frame.Height);
            webAuthnLabel = new NSTextField(textFrame)
            {
                StringValue = Localize("TextBlock_WebAuthnRedirect"),
                Bordered = false,
                DrawsBackground = false,
                Editable = false,
                Selectable = false,
                Font = NSFont.SystemFontOfSize(16),
                TextColor = NSColor.ControlText
            };

            // Clicking anywhere in the container, label included, toggles the flag through
            // WebAuthnCheckboxClicked.
            var tapGesture = new NSClickGestureRecognizer(WebAuthnCheckboxClicked);
            webAuthnCheckboxContainer.AddGestureRecognizer(tapGesture);

            webAuthnCheckboxContainer.AddSubview(webAuthnCheckboxImage);
            webAuthnCheckboxContainer.AddSubview(webAuthnCheckmarkImage);
            webAuthnCheckboxContainer.AddSubview(webAuthnLabel);
            Alert.Content.AddSubview(webAuthnCheckboxContainer);
        }

        [Export("webAuthnCheckboxClicked:")]
        public void WebAuthnCheckboxClicked(NSClickGestureRecognizer sender)
        {
            // Flips the view model flag first, so the fill color and checkmark below follow its
            // new value.
            ViewModel.IsWebAuthnRedirectionEnabled = !ViewModel.IsWebAuthnRedirectionEnabled;
            webAuthnCheckboxImage.Layer.BackgroundColor = ViewModel.IsWebAuthnRedirectionEnabled ? IUtils.ColorNamed("WebAuthnCheckboxFillColor").CGColor : NSColor.Clear.CGColor;

            // Fades the checkmark's alpha over 0.2 seconds, and the Hidden flag is then set to
            // match the new state.
            NSAnimationContext.RunAnimation(context =>
            {
                context.Duration = 0.2;
                ((NSImageView)webAuthnCheckmarkImage.Animator).AlphaValue = ViewModel.IsWebAuthnRedirectionEnabled ? 1.0f : 0.0f;
            }, null);
            webAuthnCheckmarkImage.Hidden = !ViewModel.IsWebAuthnRedirectionEnabled;
        }

        /// <summary>
        /// The border color comes from a named color asset rather than a fixed value.
        /// </summary>
        NSColor GetWebAuthnCheckboxColor()
        {
            return IUtils.ColorNamed("WebAuthnCheckboxColor");
        }

        [Export("itemDidSelected:clickType:event:windowID:")]
        public void ItemDidSelected(string identifier, int iconClicked, NSEvent wEvent, string windowId)
        {
            // An icon click of type 2 moves the clicked entry's content index to the end and
            // shifts the later ones left. Example: indexes {0,1,2}, clicking "0" gives {1,2,0}.
            // The item is then recreated under the same identifier. After a content update the
            // identifiers start at SettingsTabCount, so the position is taken modulo that count.
            if (iconClicked == 2)
            {
                var i = int.Parse(identifier) % AppSettings.SettingsTabCount;
                var index = indexes[i];
                // Shifts entries after position i one step to the left and puts the clicked slot
                // last; for i = 1, {0,1,2} becomes {0,2,1}.
                if (i == 0) indexes[0] = indexes[1];
                if (i <= 1) indexes[1] = indexes[2];
                indexes[2] = index;

                TabControl.RemoveItem(identifier);
                TabControl.InsertItemWithTitle(ViewModel.ExampleTabContents[index], $"{identifier}", null, null, DetailViewController.TabColors[index], views[index]);
            }
        }
    }
}
