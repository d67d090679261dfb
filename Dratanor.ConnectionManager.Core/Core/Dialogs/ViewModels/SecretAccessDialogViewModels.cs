using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.SecretServer.Models;
using Dratanor.ConnectionManager.SecretServer.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using TicketOptions = Dratanor.ConnectionManager.SecretServer.Models.SecretServer.ForceRequireTicketSystemOptions;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Meets the access rule of a Secret Server secret: reads it, and when the server refuses it for
    /// its rule, shows the dialog of the access error; keeps the step-up MFA tokens for the reads.
    /// </summary>
    public static class SecretAccessWorkflow
    {
        private static readonly Dictionary<(string ServerId, int SecretId), string> platformTokens = new Dictionary<(string, int), string>();

        /// <summary>
        /// The step-up MFA token to present when reading the secret (null: none).
        /// </summary>
        public static string PlatformToken(string serverId, int secretId)
        {
            lock (platformTokens)
            {
                return platformTokens.GetValueOrDefault((serverId, secretId));
            }
        }

        /// <summary>
        /// The secret read with all its fields: at once, or after the dialogs of its access rule granted
        /// it; null when it was not granted.
        /// </summary>
        public static async Task<SecretServerSecret> Grant(string serverId, int secretId)
        {
            var manager = Mvx.IoCProvider.Resolve<ISecretServerManager>();
            for (var attempt = 0; attempt < 3; attempt++)
            {
                try
                {
                    return await manager.Call(serverId, (client, url, token) => client.GetSecret(url, token, secretId, PlatformToken(serverId, secretId))).ConfigureAwait(true);
                }
                catch (SecretServerException exception) when (exception.Code != null)
                {
                }
                if ((await Unlock(serverId, secretId).ConfigureAwait(true))?.Unlocked != true)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the dialog of the secret's access error as the server states it now: comment (and
        /// check-out), check-out, double lock, step-up MFA or access request; other states (pending,
        /// checked out by another user) are told in a notice. Null when nothing was granted or sent.
        /// </summary>
        public static async Task<UnlockSecretResponse> Unlock(string serverId, int secretId)
        {
            var manager = Mvx.IoCProvider.Resolve<ISecretServerManager>();
            var navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            var secret = await manager.Call(serverId, (client, url, token) => client.SecretAccess(url, token, secretId, null)).ConfigureAwait(true);
            var error = SecretServerAccessState.ErrorOf(secret.Access?.Error);
            if (error == null)
            {
                return new UnlockSecretResponse { Unlocked = true };
            }
            var request = new UnlockSecretRequest
            {
                ServerId = serverId,
                SecretId = secretId,
                SecretName = secret.Name,
                Email = manager.Servers.FirstOrDefault(server => server.Id == serverId)?.UserName,
                Error = error.Value,
                Access = secret.Access
            };
            Task<UnlockSecretResponse> Show<TViewModel>() where TViewModel : DialogViewModelBase<UnlockSecretRequest, UnlockSecretResponse>
                => navigationService.Navigate<TViewModel, UnlockSecretRequest, UnlockSecretResponse>(request);
            var response = error.Value switch
            {
                AccessSecretError.ValidateSecretAccessCommentRequired or AccessSecretError.RequiresCheckoutAndComment => await Show<SecretCommentRequiredDialogViewModel>().ConfigureAwait(true),
                AccessSecretError.RequiresCheckout => await Show<SecretCheckoutRequiredDialogViewModel>().ConfigureAwait(true),
                AccessSecretError.SecretAccessDoubleLock => await Show<SecretDoubleLockAccessDialogViewModel>().ConfigureAwait(true),
                AccessSecretError.SecretAccessMfaRequired => await Show<SecretStepUpMfaDialogViewModel>().ConfigureAwait(true),
                AccessSecretError.AccessApprovalRequired or AccessSecretError.SecretAccessApprovalDenied or AccessSecretError.AccessDenied => await Show<SecretAccessRequestDialogViewModel>().ConfigureAwait(true),
                _ => null
            };
            if (response?.Token?.AccessToken is { } platformToken)
            {
                lock (platformTokens)
                {
                    platformTokens[(serverId, secretId)] = platformToken;
                }
            }
            var pending = response?.Pending == true || error == AccessSecretError.SecretAccessApprovalPending;
            if (pending || (response == null && error is AccessSecretError.SecretCheckedOut or AccessSecretError.UnknownErrorCode))
            {
                await navigationService.Navigate<NotifyDialogViewModel, NotificationRequest, NotificationResponse>(new NotificationRequest(
                    pending ? "access_pending_title" : "access_refused_title", response?.Pending == true ? "access_pending_message" : secret.Access.Message)).ConfigureAwait(true);
            }
            return response;
        }
    }

    /// <summary>
    /// A dialog of the access workflow: the secret and the user, the ticket systems and the comment
    /// where the rule asks them, and the call that meets the rule.
    /// </summary>
    public abstract class SecretAccessDialogViewModelBase : DialogViewModelBase<UnlockSecretRequest, UnlockSecretResponse>
    {
        private readonly ISecretServerManager secretServerManager;
        private bool busy;

        protected SecretAccessDialogViewModelBase(ISecretServerManager secretServerManager)
        {
            this.secretServerManager = secretServerManager;
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public string SecretName => Request?.SecretName;

        public string Email => Request?.Email;

        public IList<SecretServerTicketSystem> TicketSystems => Request?.Access?.TicketSystems ?? new List<SecretServerTicketSystem>();

        public bool IsTicketSystemRequired => TicketSystems.Count > 0;

        public SecretServerTicketSystem SelectedTicketSystem { get; set; }

        public string TicketSystemField { get; set; }

        /// <summary>
        /// The ticket field's caption (marked when the selected system requires a number).
        /// </summary>
        public string TicketSystemFieldName => GetText("TextBlock_TicketNumber") + (TicketRequired ? " *" : string.Empty);

        /// <summary>
        /// The comment's caption; a system with ChangeDescription asks it as the change's description.
        /// </summary>
        public virtual string ReasonFieldName => GetText(SelectedTicketSystem?.ForceRequireTicketNumber == TicketOptions.ChangeDescription ? "TextBlock_ChangeDescription" : "TextBlock_Comment");

        public string Comment { get; set; }

        public IMvxCommand CancelCommand { get; }

        private bool TicketRequired => IsTicketSystemRequired && SelectedTicketSystem?.ForceRequireTicketNumber != TicketOptions.Optional;

        public override void Prepare(UnlockSecretRequest parameter)
        {
            base.Prepare(parameter);
            SelectedTicketSystem = TicketSystems.FirstOrDefault();
        }

        /// <summary>
        /// The comment, and the ticket number where the selected system requires one, are given (the
        /// server's last refusal is cleared).
        /// </summary>
        protected bool Validate()
        {
            SetError(nameof(Request), null);
            SetError(nameof(TicketSystemField), TicketRequired && string.IsNullOrWhiteSpace(TicketSystemField) ? string.Format(GetText("Error_Required"), GetText("TextBlock_TicketNumber")) : null);
            SetError(nameof(Comment), string.IsNullOrWhiteSpace(Comment) ? string.Format(GetText("Error_Required"), ReasonFieldName) : null);
            return !HasErrors;
        }

        /// <summary>
        /// Makes an access call on the secret; a refusal is the dialog's error (false).
        /// </summary>
        protected async Task<bool> Call(string call, object body)
        {
            if (busy)
            {
                return false;
            }
            busy = true;
            try
            {
                await secretServerManager.Call(Request.ServerId, (client, url, token) => client.SecretAccess(url, token, Request.SecretId, call, body)).ConfigureAwait(true);
                SetError(nameof(Request), null);
                return true;
            }
            catch (SecretServerException exception)
            {
                SetError(nameof(Request), exception.Message);
                return false;
            }
            finally
            {
                busy = false;
            }
        }
    }

    /// <summary>
    /// A comment (with a ticket) before the secret is read; with IsCheckoutRequired it then checks the secret out.
    /// </summary>
    public class SecretCommentRequiredDialogViewModel : SecretAccessDialogViewModelBase
    {
        public SecretCommentRequiredDialogViewModel(ISecretServerManager secretServerManager) : base(secretServerManager)
        {
            SaveCommand = new MvxAsyncCommand(Save);
        }

        public bool IsCheckoutRequired => Request?.Error == AccessSecretError.RequiresCheckoutAndComment;

        public IMvxCommand SaveCommand { get; }

        private async Task Save()
        {
            if (Validate() && await Call("comment", new { comment = Comment, ticketSystemId = SelectedTicketSystem?.Id, ticketNumber = TicketSystemField }).ConfigureAwait(true)
                && (!IsCheckoutRequired || await Call("checkout", null).ConfigureAwait(true)))
            {
                await CloseWithResponse(new UnlockSecretResponse { Unlocked = true }).ConfigureAwait(true);
            }
        }
    }

    /// <summary>
    /// Checks the secret out (for the interval of its rule) before it is read.
    /// </summary>
    public class SecretCheckoutRequiredDialogViewModel : SecretAccessDialogViewModelBase
    {
        public SecretCheckoutRequiredDialogViewModel(ISecretServerManager secretServerManager) : base(secretServerManager)
        {
            SubmitCommand = new MvxAsyncCommand(async () => await CloseWithResponse(new UnlockSecretResponse { Unlocked = await Call("checkout", null).ConfigureAwait(true) }).ConfigureAwait(true));
        }

        public IMvxCommand SubmitCommand { get; }
    }

    /// <summary>
    /// The secret's double-lock password; a wrong one is refused and the dialog stays.
    /// </summary>
    public class SecretDoubleLockAccessDialogViewModel : SecretAccessDialogViewModelBase
    {
        public SecretDoubleLockAccessDialogViewModel(ISecretServerManager secretServerManager) : base(secretServerManager)
        {
            ContinueCommand = new MvxAsyncCommand(Continue);
        }

        public string Password { get; set; }

        public IMvxCommand ContinueCommand { get; }

        private async Task Continue()
        {
            SetError(nameof(Request), null);
            SetError(nameof(Password), string.IsNullOrEmpty(Password) ? string.Format(GetText("Error_Required"), GetText("TextBlock_Password")) : null);
            if (!HasErrors && await Call("doublelock", new { password = Password }).ConfigureAwait(true))
            {
                await CloseWithResponse(new UnlockSecretResponse { Unlocked = true }).ConfigureAwait(true);
            }
        }
    }

    /// <summary>
    /// Requests access to a secret that needs approval, for a period (a quick pick or start and end,
    /// in UTC) with a reason; the request then waits for an approver.
    /// </summary>
    public class SecretAccessRequestDialogViewModel : SecretAccessDialogViewModelBase
    {
        private TimeRange timeRange;
        private DateTime startDateTime;
        private DateTime endDateTime;

        public SecretAccessRequestDialogViewModel(ISecretServerManager secretServerManager) : base(secretServerManager)
        {
            startDateTime = Now();
            endDateTime = startDateTime.AddHours(1);
            SubmitCommand = new MvxAsyncCommand(Submit);
        }

        public string TimeZoneName => TimeZoneInfo.Local.StandardName;

        public override string ReasonFieldName => GetText("TextBlock_Reason");

        /// <summary>
        /// A quick pick starts the period now and ends it as the pick says.
        /// </summary>
        public TimeRange TimeRange
        {
            get => timeRange;
            set
            {
                timeRange = value;
                if (value != TimeRange.QuickPick)
                {
                    startDateTime = Now();
                    endDateTime = EndOf(value, startDateTime);
                }
            }
        }

        /// <summary>
        /// The start (not before now); with a quick pick the end follows it.
        /// </summary>
        public DateTime StartDateTime
        {
            get => startDateTime;
            set
            {
                startDateTime = value < Now() ? Now() : value;
                if (timeRange != TimeRange.QuickPick)
                {
                    endDateTime = EndOf(timeRange, startDateTime);
                }
            }
        }

        /// <summary>
        /// The end; the quick pick becomes the one that ends there (else none).
        /// </summary>
        public DateTime EndDateTime
        {
            get => endDateTime;
            set
            {
                endDateTime = value;
                timeRange = Enum.GetValues<TimeRange>().FirstOrDefault(range => range != TimeRange.QuickPick && EndOf(range, startDateTime) == value);
            }
        }

        public IMvxCommand SubmitCommand { get; }

        private async Task Submit()
        {
            var valid = Validate();
            SetError(nameof(EndDateTime), endDateTime <= startDateTime ? GetText("Error_Period") : null);
            if (valid && !HasErrors && await Call("request", new
            {
                reason = Comment,
                startDate = DateTime.SpecifyKind(startDateTime, DateTimeKind.Utc),
                endDate = DateTime.SpecifyKind(endDateTime, DateTimeKind.Utc),
                ticketSystemId = SelectedTicketSystem?.Id,
                ticketNumber = TicketSystemField
            }).ConfigureAwait(true))
            {
                await CloseWithResponse(new UnlockSecretResponse { Pending = true }).ConfigureAwait(true);
            }
        }

        private static DateTime Now()
        {
            var now = DateTime.UtcNow;
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
        }

        private static DateTime EndOf(TimeRange range, DateTime start)
        {
            DateTime LocalDayEnd(int days)
            {
                var local = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(start, DateTimeKind.Utc), TimeZoneInfo.Local);
                return DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeToUtc(local.Date.AddDays(days).AddMinutes(-1), TimeZoneInfo.Local), DateTimeKind.Unspecified);
            }
            return range switch
            {
                TimeRange.ThirtyMinutes => start.AddMinutes(30),
                TimeRange.OneHour => start.AddHours(1),
                TimeRange.FourHours => start.AddHours(4),
                TimeRange.EightHours => start.AddHours(8),
                TimeRange.EndOfDay => start.Date.AddDays(1).AddMinutes(-1),
                TimeRange.TwentyFourHours => start.AddHours(24),
                TimeRange.EndOfNextDay => start.Date.AddDays(2).AddMinutes(-1),
                TimeRange.OneWeek => start.AddDays(7),
                TimeRange.OneMonth => start.AddMonths(1),
                TimeRange.EndOfDayLocal => LocalDayEnd(1),
                TimeRange.EndOfNextDayLocal => LocalDayEnd(2),
                _ => start
            };
        }
    }

    /// <summary>
    /// Shows the platform's step-up MFA page (the server's /stepup) and keeps the token it returns.
    /// </summary>
    public class SecretStepUpMfaDialogViewModel : DialogViewModelBase<UnlockSecretRequest, UnlockSecretResponse>
    {
        private readonly ISecretServerManager secretServerManager;

        public SecretStepUpMfaDialogViewModel(ISecretServerManager secretServerManager)
        {
            this.secretServerManager = secretServerManager;
            CloseDialogCommand = new MvxCommand(() => CloseWithResponse(new UnlockSecretResponse { Unlocked = Token?.AccessToken != null, Token = Token }));
        }

        public string StepUpMfaUrl { get; private set; }

        public PlatformToken Token { get; set; }

        public IMvxCommand CloseDialogCommand { get; }

        public override void Prepare(UnlockSecretRequest parameter)
        {
            base.Prepare(parameter);
            var server = secretServerManager.Servers.First(item => item.Id == parameter.ServerId);
            StepUpMfaUrl = $"{server.Url?.TrimEnd('/')}/stepup?secretId={parameter.SecretId}&user={Uri.EscapeDataString(server.UserName ?? string.Empty)}";
        }
    }
}
