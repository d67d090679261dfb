/*
 * Builds a native alert that asks for a computer value and, when allowed, a proxy site, then
 * copies the user's choices back into the view model. The constructor maps Cancel and Connect to
 * view-model commands, then adds either a pop-up list (multi-value field with computers) or a
 * plain text field, plus a site pop-up. StateWasChanged reads these controls back by index, so the
 * popup flag and the computers and sites lists built here are shared state, and the read indices
 * must match the order controls were added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CoreGraphics;
using Foundation;
using AppKit;
using ObjCRuntime;

using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac
{
    [Register("LauncherDialogController")]
    [MvxViewFor(typeof(LauncherPromptFieldValueDialogViewModel))]
    public class LauncherDialogController : DialogController<LauncherDialogController, LauncherPromptFieldValueDialogViewModel, LauncherPromptFieldValueRequest, LauncherPromptFieldValueResponse>
    {
        bool popup;
        List<string> computers;
        List<string> sites;

        public LauncherDialogController() : base()
        {
            Commands[0] = new ViewToModelCommand<LauncherDialogController, LauncherPromptFieldValueDialogViewModel>(this, (doc) => doc.CancelCommand);
            Commands[1] = new ViewToModelCommand<LauncherDialogController, LauncherPromptFieldValueDialogViewModel>(this, (doc) => doc.ConnectCommand);
            UpdateControlsInteraction = new ModelToViewInteraction<LauncherDialogController, LauncherPromptFieldValueDialogViewModel, UpdateCommandsRequest>(this, (vm) => vm.UpdateCommandsInteraction, UpdateCommandsAction);

            // This flag picks the control type here and the read indices in StateWasChanged; an
            // empty Computers list falls back to the text field.
            popup = base.ViewModel.IsMultiValueField && base.ViewModel.Computers.Count > 0;
            // The two trailing counts vary with site selection and popup: for example 2 and 3 with
            // sites and popup, 2 and 4 with sites and a text field, 1 and 2 with a popup only.
            Alert = new IAlert(Localize("TextBlock_Header"), null, Localize("Button_Connect"), Localize("Button_Cancel"),
                base.ViewModel.IsAdSiteSelectionAllowed ? 2 : 1, (base.ViewModel.IsAdSiteSelectionAllowed ? 2 : 1) + (popup ? 1 : 2), this);
            // Trailing asterisks are trimmed before one is appended, so "Host**" becomes "Host*".
            var computerFieldLabel = String.IsNullOrWhiteSpace(base.ViewModel.FieldName) ? Localize("TextBlock_EnterComputer") : new NSString(base.ViewModel.FieldName.TrimEnd('*') + "*");

            if (popup) {
                // The list is flat, with each category followed by its children, so a pop-up index
                // maps directly to an entry here.
                computers = new List<string>(base.ViewModel.Computers.Count);
                foreach (var c in base.ViewModel.Computers) {
                    // Non-category entries get a one-character prefix and children get a tab;
                    // StateWasChanged drops that first character with Substring(1).
                    computers.Add((c.IsCategory ? "" : "\u000B") + c.Name);
                    if (c.IsCategory) {
                        foreach (var cc in c.ChildValues) computers.Add("\t" + cc.Name);
                    }
                }
                Alert.AddPopUpButton(computerFieldLabel, null, NSArray.FromStrings(computers.ToArray()), 11, -1);
            }
            else {
                Alert.AddTextField(computerFieldLabel, null);
            }

            if (base.ViewModel.IsAdSiteSelectionAllowed) {
                // Kept in pop-up order so the selected index can be turned back into a site name.
                sites = new List<string>(base.ViewModel.ADSiteNames.Count);
                foreach(var s in base.ViewModel.ADSiteNames) sites.Add(s);
                Alert.AddPopUpButton(Localize("TextBlock_ProxySite"), null, NSArray.FromStrings(sites.ToArray()), 1, -1);
            }
        }

        public override void StateWasChanged(int idx, int type)
        {
            if (popup) {
                // A negative selection index clears ComputerName instead of indexing the list.
                var s = (int)(NSNumber)Alert.ValueAtIndex(1);
                base.ViewModel.ComputerName = s < 0 ? "" : computers[s].Substring(1);
            }
            else {
                base.ViewModel.ComputerName = Alert.ValueAtIndex(1).ToString();
            }

            if (base.ViewModel.IsAdSiteSelectionAllowed) {
                // The site control is read at index 2 with the pop-up and at index 3 with the text
                // field.
                var s = (int)(NSNumber)Alert.ValueAtIndex(popup ? 2 : 3);
                base.ViewModel.SelectedADSite = s < 0 ? "" : sites[s];
            }
        }
    }
}
