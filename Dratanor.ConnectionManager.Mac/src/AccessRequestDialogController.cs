/*
 * Builds and drives a native alert dialog for requesting access to a secret. Each control change
 * is copied into SecretAccessRequestDialogViewModel, and the dates the view model computes are
 * written back into the controls. The constructor adds the fields in a fixed order, and the rest
 * of the class addresses them by index, shifted by 4 when the ticket system rows are added.
 * StateWasChanged handles user edits. Update pushes the start and end dates into the date pickers
 * and restarts an 11-second timer that calls Update again on the main thread. Errors arrive
 * through a binding on ErrorMessage.
 */
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Dratanor.ConnectionManager.Mac
{
    [MvxViewFor(typeof(SecretAccessRequestDialogViewModel))]
    [Register("AccessRequestDialogController")]
    public class AccessRequestDialogController : DialogController<AccessRequestDialogController, SecretAccessRequestDialogViewModel, UnlockSecretRequest, UnlockSecretResponse>, INSToolTipOwner
    {
        /// <summary>
        /// Backing value for the bound ErrorMessage property; the dialog itself displays the view
        /// model's message.
        /// </summary>
        private string errorMessage;
        /// <summary>
        /// Source for the pending refresh delay; UpdateTick cancels it and replaces it on every
        /// restart, so at most one delay is live.
        /// </summary>
        private CancellationTokenSource cancelTokenSource;

        public AccessRequestDialogController() : base()
        {
            Commands[0] = new ViewToModelCommand<AccessRequestDialogController, SecretAccessRequestDialogViewModel>(this, vm => vm.CancelCommand);
            Commands[1] = new ViewToModelCommand<AccessRequestDialogController, SecretAccessRequestDialogViewModel>(this, vm => vm.SubmitCommand);

            UpdateControlsInteraction = new ModelToViewInteraction<AccessRequestDialogController, SecretAccessRequestDialogViewModel, UpdateCommandsRequest>(this, vm => vm.UpdateCommandsInteraction, UpdateCommandsAction);

            // Larger size values are passed when the ticket system popup and ticket field will be
            // added, since the dialog then holds more rows.
            Alert = new IAlert(Localize("TextBlock_Header"), null, Localize("Button_Submit"), Localize("Button_Cancel"), ViewModel.IsTicketSystemRequired ? 8.5 : 6.5, ViewModel.IsTicketSystemRequired ? 15 : 11, this);
            Alert.AddTextField(Localize("TextBlock_SecretName"), new NSDictionary("value", ViewModel.SecretName, "disabled", new NSNumber(true)));
            Alert.AddTextField(Localize("TextBlock_Email"), new NSDictionary("value", ViewModel.Email, "disabled", new NSNumber(true)));

            if (ViewModel.IsTicketSystemRequired)
            {
                // Names are collected in TicketSystems order, so the popup's selected index maps
                // straight back to TicketSystems[index] in StateWasChanged.
                var names = new string[ViewModel.TicketSystems.Count];
                for (var i = 0; i < names.Length; i++)
                {
                    names[i] = ViewModel.TicketSystems[i].Name;
                }

                var nsNameArray = NSArray.FromStrings(names);
                Alert.AddPopUpButton(Localize("TextBlock_TicketSystem"), null, nsNameArray, 1, 0);
                Alert.AddTextField(ViewModel.TicketSystemFieldName.Objc(), new NSDictionary("required", new NSNumber(true), "mutable", new NSNumber(true)));

                // Index 4 is the ticket field's label. It truncates in the middle, so the tooltip
                // from GetStringForToolTip supplies the full name.
                var ticketFieldLabel = (NSTextField)Alert.FieldAtIndex(4);
                ticketFieldLabel.LineBreakMode = NSLineBreakMode.TruncatingMiddle;

                ticketFieldLabel.AddToolTip(ticketFieldLabel.Bounds, this, IntPtr.Zero);
            }

            // The selected position is cast directly to TimeRange in StateWasChanged, so this
            // order must match that enum's values.
            var nsRange = NSArray.FromStrings("<Quick Pick>", "30 minutes", "One Hour", "Four Hours", "Eight Hours", "End of Day", "24 Hours", "End of Next Day", "One Week", "One Month", "End of Day (Local)", "End of Next Day (Local)");
            Alert.AddPopUpButton(Localize("TextBlock_QuickPick"), null, nsRange, 1, 0);
            Alert.Y -= 15;
            Alert.AddLink(null, Localize("TextBlock_Utc"), 0, NSTextAlignment.Left, null, new CGRect(208, 285, 170, 24));
            Alert.AddLink(null, ViewModel.TimeZoneName.Objc(), 0, NSTextAlignment.Left, null, new CGRect(402, 285, 170, 24));
            Alert.AddDatePicker(Localize("TextBlock_Start"));
            Alert.AddDatePicker(Localize("TextBlock_Expire"));
            Alert.AddTextField(ViewModel.ReasonFieldName.Objc(), new NSDictionary("wide", new NSNumber(true), "required", new NSNumber(true), "mutable", new NSNumber(true)));

            // Starts the first refresh cycle; see UpdateTick.
            Task.Run(UpdateTick);
            var set = this.CreateBindingSet<AccessRequestDialogController, SecretAccessRequestDialogViewModel>();
            set.Bind(this).For(v => v.ErrorMessage).To(vm => vm.ErrorMessage);
            set.Apply();
        }

        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                this.errorMessage = value;
                if (ViewModel.HasErrors)
                {
                    // Shows the view model's message rather than the assigned value, passing 5
                    // when ticket rows are present and 9 otherwise.
                    Utils.ShowError(this.Alert, ViewModel.ErrorMessage, (ViewModel.IsTicketSystemRequired ? 5 : 9), ".");
                }
            }
        }

        public string GetStringForToolTip(NSView view, nint tag, CGPoint point, nint data)
        {
            // Returns the untruncated ticket field name for the middle-truncated label.
            return ViewModel.TicketSystemFieldName;
        }

        public override void StateWasChanged(int idx, int type)
        {
            // Ticket system and ticket number are re-read on every change, whichever control
            // fired.
            if (ViewModel.IsTicketSystemRequired)
            {
                ViewModel.SelectedTicketSystem = ViewModel.TicketSystems[(int)(NSNumber)Alert.ValueAtIndex(3)];
                ViewModel.TicketSystemField = Alert.ValueAtIndex(5).ToString();
            }

            // Worked example: with ticket rows the quick pick is index 7, start date 8, expiry 10
            // and reason 13; without them these are 3, 4, 6 and 9.
            int idxOffset = (ViewModel.IsTicketSystemRequired ? 4 : 0);
            if (idx == idxOffset + 3)
            {
                ViewModel.TimeRange = (TimeRange)(int)(NSNumber)Alert.ValueAtIndex(idxOffset + 3);
                Update();
            }
            else if (idx == idxOffset + 4)
            {
                ViewModel.StartDateTime = NSDateToDateTime((NSDate)Alert.ValueAtIndex(idxOffset + 4));
                Update();
            }
            else if (idx == idxOffset + 6)
            {
                // After the expiry changes, the quick pick is set back from the view model's
                // TimeRange, and the expiry date is written to both of its indices.
                ViewModel.EndDateTime = NSDateToDateTime((NSDate)Alert.ValueAtIndex(idxOffset + 6));
                Alert.SetValue(new NSNumber((int)ViewModel.TimeRange), idxOffset + 3);
                var date2 = DateTimeToNSDate(ViewModel.EndDateTime);
                Alert.SetValue(date2, idxOffset + 6);
                Alert.SetValue(date2, idxOffset + 7);
            }

            // The reason text is copied on every change, not only when its own field fires.
            ViewModel.Comment = Alert.ValueAtIndex(idxOffset + 9).ToString();

            if (ViewModel.IsTicketSystemRequired)
            {
                // Resets the ticket label and index 12 to the current field names when the ticket
                // system popup changed or the selected system forces a ticket number.
                if (idx == 3 || ViewModel.SelectedTicketSystem.ForceRequireTicketNumber == SecretServer.Models.SecretServer.ForceRequireTicketSystemOptions.Required)
                {
                    Alert.SetValue(ViewModel.TicketSystemFieldName.Objc(), 4);
                    Alert.SetValue(ViewModel.ReasonFieldName.Objc(), 12);
                }
            }
        }

        private void Update()
        {
            var idxOffset = (ViewModel.IsTicketSystemRequired ? 4 : 0);
            // Assigning the property to itself runs its setter again with the current value before
            // the date is read back.
            ViewModel.StartDateTime = ViewModel.StartDateTime;
            var date2 = DateTimeToNSDate(ViewModel.StartDateTime);
            // The same date goes to two indices; the end date below does the same with 6 and 7.
            Alert.SetValue(date2, idxOffset + 4);
            Alert.SetValue(date2, idxOffset + 5);

            date2 = DateTimeToNSDate(ViewModel.EndDateTime);
            Alert.SetValue(date2, idxOffset + 6);
            Alert.SetValue(date2, idxOffset + 7);

            Task.Run(UpdateTick);
        }

        /// <summary>
        /// Restarts a single 11-second refresh timer, cancelling any pending one so only the latest
        /// timer can call Update. Update starts it again, so the dates refresh about every 11
        /// seconds while the dialog is open; once it has closed, the timer ends.
        /// </summary>
        private async Task UpdateTick()
        {
            if (cancelTokenSource != null)
            {
                cancelTokenSource.Cancel();
            }

            cancelTokenSource = new CancellationTokenSource();
            var task = Task.Delay(11000, cancelTokenSource.Token);
            await task;
            if (!task.IsCanceled)
            {
                // Update touches AppKit controls, so it is marshalled onto the main thread.
                BeginInvokeOnMainThread(() => { if (AppPresenter.ActiveAlerts.Contains(this)) Update(); });
            }
        }

        public static DateTime NSDateToDateTime(NSDate date)
        {
            var referenceDate = new DateTime(2001, 1, 1, 0, 0, 0);
            // NSDate counts seconds from 2001-01-01 00:00:00; for example 86400 seconds gives
            // 2001-01-02 00:00:00. The result has an unspecified DateTimeKind.
            return referenceDate.AddSeconds(date.SecondsSinceReferenceDate);
        }

        public static NSDate DateTimeToNSDate(DateTime date)
        {
            var referenceDate = new DateTime(2001, 1, 1, 0, 0, 0);
            // DateTime subtraction ignores Kind, so a local-kind value is converted as if its
            // clock time were on the reference scale.
            return NSDate.FromTimeIntervalSinceReferenceDate((date - referenceDate).TotalSeconds);
        }

        protected override void ShowError()
        {
            // Calls the same helper with no message, using the same 5 or 9 index choice as
            // ErrorMessage.
            Utils.ShowError(this.Alert, null, (ViewModel.IsTicketSystemRequired ? 5 : 9), "");
        }
    }
}
