/*
 * Builds a tabbed native alert for creating an SSH secret, fills it from the view model and copies
 * user edits back into the view model. CreateAlert must run before anything else that touches
 * Alert, because it creates Alert and sets up the tunnel binding; the TunnelsCount and
 * PresetColors setters tolerate a null Alert. Fields are addressed by position in the order
 * CreateAlert adds them, and StateWasChanged, UpdateColors and ButtonWasClicked read and write
 * those same positions, so adding or moving a field shifts every later index. Button tag 4 adds a
 * tunnel and tag 3 opens a file picker. State type 2 removes a tunnel row, type 1 toggles custom
 * colors, and any other type copies the form back.
 */
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.ViewModels;
using ObjCRuntime;
using System;
using System.Linq.Expressions;
using System.Linq;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// Shared controller for SSH secret dialogs; the view model must derive from
    /// CreateSshSecretDialogViewModel, which provides the connection, font, color, key and tunnel
    /// properties used here.
    /// </summary>
    public class SshDialogController<TDialogController, TDialogViewModel> : DialogController<TDialogController, TDialogViewModel, SshSecretRequest, SshSecretResponse>
        where TDialogController : DialogController<TDialogController, TDialogViewModel, SshSecretRequest, SshSecretResponse>
        where TDialogViewModel : CreateSshSecretDialogViewModel
    {
        /// <summary>
        /// Backing value for TunnelsCount; CreateAlert also reads it to fill field 25 when the
        /// alert is built.
        /// </summary>
        private string tunnelsCount;

        private string presetColors;
        /// <summary>
        /// Passed to the BindingContext alongside the view model's Tunnels; StateWasChanged maps a
        /// clicked table row index to an entry in this collection.
        /// </summary>
        public MvxObservableCollection<SshTunnel> tunnels;

        /// <summary>
        /// Run by ButtonWasClicked only after the three tunnel fields pass the local emptiness
        /// checks.
        /// </summary>
        protected ViewToModelCommand<TDialogController, TDialogViewModel> addTunnelCommand;

        protected ViewToModelCommandWithArgument<TDialogController, TDialogViewModel, SshTunnel> removeTunnelCommand;

        /// <summary>
        /// Owns the credential fields on the General tab and receives every state change that is
        /// neither type 1 nor type 2.
        /// </summary>
        private CredentialsController<SshSecretRequest, SshSecretResponse> Credentials;

        private BindingContext<SshDialogController<TDialogController, TDialogViewModel>, TDialogViewModel, SshTunnel> Tunnels;

        protected void CreateAlert(string title)
        {
            // Alert is created first because every later Add call and the binding at the end
            // depend on it.
            Alert = new IAlert(Localize("TextBlock_Header"), null, null, Localize(title), Localize("Button_Cancel"), 6d, 32, 3, this);

            Alert.AddTab(Localize("Tab_General"));

            Alert.AddTextField(Localize("TextBlock_ConnectionName"), new NSDictionary("value", ViewModel.ConnectionName));

            Alert.AddTextField(Localize("TextBlock_ComputerName"), new NSDictionary("description", Localize("TextBlock_EnterName"), "value", ViewModel.ComputerName));

            Alert.AddTextField(Localize("TextBlock_Port"), new NSDictionary("numbers", new NSNumber(true), "value", ViewModel.Port));

            Credentials = new CredentialsController<SshSecretRequest, SshSecretResponse>(Alert, ViewModel, 7, 0, ViewModel.DisableStoreCredentials);

            Alert.AddTab(Localize("Tab_Advanced"));

            Utils.UpdateTextInfo(ViewModel.FontSizes);

            Alert.AddPopUpButton(Localize("TextBlock_CharacterSet"), null, Utils.CharacterSetsInfo, 2, Array.IndexOf(Utils.CharacterSets, ViewModel.SelectedCharacterSet));

            // "Random Once" is replaced by a concrete font name, so the font popup below can be
            // searched for a real entry.
            if (ViewModel.SelectedFont == "Random Once")
            {
                ViewModel.SelectedFont = TerminalAssistant.RandomFontFamilyName;
            }

            int fontIndex = (int)Utils.AvailableFonts.IndexOf(Utils.Objc(ViewModel.SelectedFont));

            Alert.AddPopUpButton(Localize("TextBlock_FontFamily"), null, Utils.AvailableFonts, 6, fontIndex);

            Alert.AddPopUpButton(Localize("TextBlock_FontSize"), null, Utils.FontSizes, 17, Array.IndexOf(ViewModel.FontSizes, ViewModel.SelectedFontSize));

            // Checkbox becomes field 17; StateWasChanged reads it for type 1 changes.
            Alert.AddCheckboxes(Localize("TextBlock_SetLocalColors"), 0, null, NSArray.FromStrings(""), ViewModel.CustomColors ? 1 : 0);

            // Position is moved only for the presets popup, then X goes back to 30 for the color
            // wells.
            Alert.X = 330;

            Alert.Y = 71;

            Alert.AddPopUpButton(Localize("TextBlock_Presets"), null, Utils.Objc(ViewModel.PresetColors.Values), 35, ViewModel.PresetColors);

            Alert.X = 30;

            Alert.AddColorWell(Localize("TextBlock_BackgroundColor"), Utils.Objc(ViewModel.BackgroundColor));
            // Bold and underlined wells are hidden but still take indices 20 and 22, so
            // UpdateColors and StateWasChanged can read and write them; a null color falls back to
            // "0".
            int boldIndex = Alert.AddColorWell(new NSString(""), Utils.Objc((string)ViewModel.BoldColor ?? "0"));
            Alert.FieldAtIndex(boldIndex).Hidden = true;
            Alert.AddColorWell(Localize("TextBlock_ForegroundColor"), Utils.Objc(ViewModel.ForegroundColor));
            int underlinedIndex = Alert.AddColorWell(new NSString(""), Utils.Objc((string)ViewModel.UnderlinedColor ?? "0"));
            Alert.FieldAtIndex(underlinedIndex).Hidden = true;

            // Indices 18 through 22 are the presets popup and the four color wells; they are
            // disabled and dimmed until custom colors are switched on.
            if (!ViewModel.CustomColors)
            {
                for (int i = 18; i < 23; i ++)
                {
                    if (Alert.FieldAtIndex(i) is NSControl nSControl)
                    {
                        nSControl.Enabled = false;
                        nSControl.AlphaValue = 0.5f;
                    }
                }
            }

            Alert.AddTab(Localize("Tab_PrivateKey"));

            // A "disabled" value of 0.5 dims the key path when credential storage is disabled or
            // URLs are not editable.
            Alert.AddTextField(Localize("Tab_PrivateKey"), new NSDictionary("value", ViewModel.PrivateKeyFile, "disabled", ViewModel.DisableStoreCredentials || !AppSettings.EditableUrls ? 0.5 : 0d));

            // Browse link uses tag 3, which ButtonWasClicked handles by opening a ppk picker that
            // targets field 23.
            if (!ViewModel.DisableStoreCredentials)
            {
                Alert.AddLink(Localize("TextBlock_Browse"), null, 3, NSTextAlignment.Right, null, new CGRect(555f, 398f, 54f, 20f));
            }

            Alert.AddTextField(Localize("TextBlock_Passphrase"), new NSDictionary("secure", new NSNumber(true), "value", Utils.Decrypt(ViewModel.SecurePassphrase), "disabled", ViewModel.DisableStoreCredentials ? 0.5 : 0d));

            Alert.AddTab(Localize("Tab_Tunnels"));

            Alert.AddLink(null, Localize("TextBlock_AvailableTunnels"), 0, NSTextAlignment.Left, null, new CGRect(32f, 475f, 200f, 20f));

            // Empty label that becomes field 25 and shows the tunnels count.
            Alert.AddLink(null, Utils.Objc(""), 0, NSTextAlignment.Left, null, new CGRect(211f, 475f, 200f, 20f));

            Alert.SetValue(Utils.Objc(tunnelsCount), 25);

            Alert.AddTableView(1, 30, 90, 243);

            Alert.TableContent = Content();

            Alert.Y = 3;

            // Add-tunnel inputs follow as fields 26, 28 and 30, which ButtonWasClicked reads.
            Alert.AddLink(null, Localize("TextBlock_AddTunnel"), 0, NSTextAlignment.Left, null, new CGRect(32f, 220f, 200f, 20f));

            Alert.AddTextField(Localize("TextBlock_LocalPort"), new NSDictionary("numbers", new NSNumber(true), "required", new NSNumber(true)));

            Alert.AddTextField(Localize("TextBlock_DestinationServer"), new NSDictionary("required", new NSNumber(true)));

            Alert.AddTextField(Localize("TextBlock_DestinationPort"), new NSDictionary("numbers", new NSNumber(true), "required", new NSNumber(true)));

            Alert.AddLink(Utils.Objc(""), null, 4, NSTextAlignment.Left, Utils.Objc("AddButton72x72"), new CGRect(324f, 27f, 24f, 24f));
            // Created last, after the table exists, because the ReloadTunnels callback it receives
            // writes Alert.TableContent.
            Tunnels = new BindingContext<SshDialogController<TDialogController, TDialogViewModel>, TDialogViewModel, SshTunnel>(this, (v) => v.tunnels, (mv) => mv.Tunnels, ReloadTunnels, null, null);
        }

        public string TunnelsCount
        {
            get => tunnelsCount;
            // Field 25 is updated only when the alert already exists; otherwise the value waits
            // for CreateAlert.
            set
            {
                tunnelsCount = value;
                Alert?.SetValue(Utils.Objc(tunnelsCount), 25);
            }
        }

        public string PresetColors
        {
            get => presetColors;
            // When both Alert and the value are set, the color wells are reloaded from the view
            // model; with a null value and an existing alert, the presets popup shows "Custom".
            set
            {
                presetColors = value;
                if (Alert != null && presetColors != null)
                {
                    UpdateColors();
                }
                else
                {
                    Alert?.SetValue(new NSString("Custom"), 18);
                }
            }
        }

        /// <summary>
        /// Pushes the four view model colors into wells 19 to 22, so it needs Alert to be non-null.
        /// </summary>
        private void UpdateColors()
        {
            Alert.SetValue(Utils.Objc(ViewModel.BackgroundColor), 19);
            Alert.SetValue(Utils.Objc(ViewModel.BoldColor), 20);
            Alert.SetValue(Utils.Objc(ViewModel.ForegroundColor), 21);
            Alert.SetValue(Utils.Objc(ViewModel.UnderlinedColor), 22);
        }

        /// <summary>
        /// Builds one table row per tunnel, made of a summary string and a localized remove label;
        /// for example 8080 to db.local port 5432 gives "8080  -&gt;  db.local : 5432". No tunnels
        /// gives an empty array.
        /// </summary>
        private NSArray Content()
        {
            int count = ViewModel.Tunnels.Count;
            NSArray[] array = new NSArray[count];
            for (int i = 0; i < count; i++)
            {
                SshTunnel sshTunnel = ViewModel.Tunnels[i];
                array[i] = NSArray.FromStrings(Utils.Objc($"{sshTunnel.LocalPort}  ->  {sshTunnel.DestinationServer} : {sshTunnel.DestinationPort}"), Localize("Button_Remove"));
            }
            return NSArray.FromObjects(array);
        }

        private void ReloadTunnels()
        {
            Alert.TableContent = Content();
        }

        public override void ButtonWasClicked(int button)
        {
            if (button == 4)
            {
                ViewModel.LocalPort = Alert.ValueAtIndex(26).ToString();
                ViewModel.DestinationServer = Alert.ValueAtIndex(28).ToString();
                ViewModel.DestinationPort = Alert.ValueAtIndex(30).ToString();
                // Checks run in order (local port, destination server, destination port), and the
                // first empty field's message wins; for example a filled local port with an empty
                // server gives the server message.
                string text = (((ViewModel.LocalPort.Length != 0) ? ((ViewModel.DestinationServer.Length != 0) ? ((ViewModel.DestinationPort.Length != 0) ? "" : "Destination Port field can only include numbers") : "Destination Server should be a valid hostname or IP address") : "Local Port field can only include numbers"));
                if (text == "")
                {
                    // Once the local checks pass, the command's own ErrorMessage becomes the
                    // result, so an empty message means the tunnel was added.
                    addTunnelCommand.Execute();
                    text = ViewModel.ErrorMessage;
                }

                if (text == "")
                {
                    // On success, error marks are cleared and the three input fields are emptied
                    // for the next tunnel.
                    Utils.ShowError(Alert, null, 26, "", "", "");
                    Alert.SetValue(Utils.Objc(""), 26);
                    Alert.SetValue(Utils.Objc(""), 28);
                    Alert.SetValue(Utils.Objc(""), 30);
                    return;
                }

                // A field is marked with "." when its name appears in the message, which tells
                // ShowError which input to highlight.
                string localPortMark = (text.Contains("Local Port") ? "." : "");
                string destinationServerMark = (text.Contains("Destination Server") ? "." : "");
                string destinationPortMark = (text.Contains("Destination Port") ? "." : "");
                Utils.ShowError(Alert, text, 26, localPortMark, destinationServerMark, destinationPortMark);
                return;
            }
            if (button == 3)
            {
                SelectFileDialogController.Run(this, 23, "ppk", null);
            }
            else
            {
                base.ButtonWasClicked(button);
            }
        }

        public override void StateWasChanged(int idx, int type)
        {
            if (type == 2)
            {
                // For type 2, idx is the clicked table row, so the row order from Content must
                // match the tunnels collection.
                removeTunnelCommand.Execute(tunnels[idx]);
                return;
            }

            if (type == 1)
            {
                // Stores the checkbox state in the view model and keeps it locally to enable or
                // disable the color controls.
                bool customColors = (ViewModel.CustomColors.V = (bool)(NSNumber)Alert.ValueAtIndex(17));
                // The presets popup shows "Custom" when no preset is held, and otherwise shows the
                // view model's preset number minus one.
                Alert.SetValue((presetColors == null) ? (NSObject)Utils.Objc("Custom") : new NSNumber(ViewModel.PresetColors.V - 1), 18);
                UpdateColors();
                for (int i = 18; i < 23; i ++)
                {
                    if (Alert.FieldAtIndex(i) is NSControl nSControl)
                    {
                        nSControl.Enabled = customColors;
                        nSControl.AlphaValue = (customColors ? 1f : 0.5f);
                    }
                }

                return;
            }
            // Any other change copies the whole form back, so edits are never lost whichever field
            // fired.
            ViewModel.ConnectionName = Alert.ValueAtIndex(1).ToString();
            ViewModel.ComputerName = Alert.ValueAtIndex(3).ToString();
            ViewModel.Port = Alert.ValueAtIndex(5).ToString();
            // Credential fields are handled by CredentialsController between the General fields
            // and the Advanced fields.
            Credentials.StateWasChanged(idx, type);
            // Popup values arrive as NSNumber selection indices and are turned into entries of the
            // same lists used to fill the popups.
            ViewModel.SelectedCharacterSet = Utils.CharacterSets[(int)(NSNumber)Alert.ValueAtIndex(14)];
            ViewModel.SelectedFont = (string)Utils.AvailableFonts.GetItem<NSString>((nuint)(int)(NSNumber)Alert.ValueAtIndex(15));
            ViewModel.SelectedFontSize = ViewModel.FontSizes[(int)(NSNumber)Alert.ValueAtIndex(16)];
            ViewModel.PresetColors.V = (int)(NSNumber)Alert.ValueAtIndex(18);
            ViewModel.BackgroundColor.V = Alert.ValueAtIndex(19).ToString();
            ViewModel.BoldColor.V = Alert.ValueAtIndex(20).ToString();
            ViewModel.ForegroundColor.V = Alert.ValueAtIndex(21).ToString();
            ViewModel.UnderlinedColor.V = Alert.ValueAtIndex(22).ToString();
            ViewModel.PrivateKeyFile = Alert.ValueAtIndex(23).ToString();
            ViewModel.Passphrase = Alert.ValueAtIndex(24).ToString();
        }

        protected override void ShowError()
        {
            if (ViewModel.HasErrors)
            {
                // MoveNext returns true when the property has at least one error, which marks that
                // field with ".".
                string connectionIsWrong = ((ViewModel.GetErrors("ConnectionName").GetEnumerator().MoveNext()) ? "." : "");
                string computerIsWrong = ((ViewModel.GetErrors("ComputerName").GetEnumerator().MoveNext()) ? "." : "");
                string portIsWrong = ((ViewModel.GetErrors("Port").GetEnumerator().MoveNext()) ? "." : "");
                Utils.ShowError(Alert, ViewModel.ErrorMessage, connectionIsWrong, computerIsWrong, portIsWrong);
            }
        }
    }
}
