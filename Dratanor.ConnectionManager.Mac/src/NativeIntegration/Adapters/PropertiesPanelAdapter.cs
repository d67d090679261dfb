/*
 * Turns an explorer view model's selected item into data for a native properties panel and sends
 * the panel's actions back to that view model. The constructor resolves an AutoMapper instance
 * from the MvvmCross container and subscribes to the view model's PropertyChanged. It then maps
 * the current selection into SelectedItem and derives PropertiesInaccessibleInfo from the mapped
 * item's access error. Each later SelectedItem change repeats that mapping and raises
 * OnDataChanged. Cleanup detaches the handler; until it runs, the view model holds a reference to
 * this adapter.
 */
using System;
using System.Linq;
using AutoMapper;
using Dratanor.ConnectionManager.Common.Utils;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;
using MvvmCross;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public class PropertiesPanelAdapter : NSObject, IPropertiesPanelAdapter
{
    private readonly ExplorerViewModelBase explorerViewModel;
    private readonly Action closePropertiesPanel;
    private readonly IMapper mapper;

    public PropertiesPanelAdapter(ExplorerViewModelBase explorerViewModel, Action closePropertiesPanel)
    {
        this.explorerViewModel = explorerViewModel;
        this.closePropertiesPanel = closePropertiesPanel;

        // The mapper is resolved before the null check, so it is set even when no view model is
        // supplied.
        mapper = Mvx.IoCProvider.Resolve<IMapper>();

        // With a null view model there is no subscription, both data properties stay null, CanEdit
        // is false, and every action method does nothing.
        if (explorerViewModel == null)
            return;
        this.explorerViewModel.PropertyChanged += ExplorerViewModelOnPropertyChanged;
        MapData();
    }

    public void Cleanup()
    {
        if (explorerViewModel == null)
            return;
        explorerViewModel.PropertyChanged -= ExplorerViewModelOnPropertyChanged;
    }

    /// <summary>
    /// When nothing is selected, the method returns before assigning anything, so SelectedItem and
    /// PropertiesInaccessibleInfo keep the values they last held.
    /// </summary>
    private void MapData()
    {
        var selected = explorerViewModel?.SelectedItem;
        if (selected == null)
            return;
        SelectedItem = mapper.Map<RepositoryEntityModel>(selected);
        // This must follow the mapping on the previous line, because
        // CreatePropertiesInaccessibleInfo reads the access error from the newly mapped
        // SelectedItem.
        PropertiesInaccessibleInfo = CreatePropertiesInaccessibleInfo();
    }

    private void ExplorerViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Changes to any other view model property are ignored. OnDataChanged fires after MapData,
        // so listeners read the updated values.
        if (e.PropertyName == nameof(explorerViewModel.SelectedItem))
        {
            MapData();
            OnDataChanged?.Invoke();
        }
    }

    public RepositoryEntityModel SelectedItem { get; private set; }

    public PropertiesInaccessibleInfo PropertiesInaccessibleInfo { get; private set; }

    /// <summary>
    /// This is evaluated on every read instead of being cached, so it follows the view model's
    /// current state.
    /// </summary>
    public bool CanEdit => explorerViewModel?.CanEdit() ?? false;

    public Action OnDataChanged { get; set; }

    public void Edit()
    {
        explorerViewModel?.EditSelectedItemCommand?.Execute();
    }

    public void Refresh()
    {
        explorerViewModel?.RefreshSecretCommand?.Execute();
    }

    public void Close()
    {
        closePropertiesPanel?.Invoke();
    }

    public void CheckIn()
    {
        explorerViewModel?.CheckinCommand?.Execute();
    }

    public void ExtendCheckout()
    {
        explorerViewModel?.ExtendCheckoutCommand?.Execute();
    }

    /// <summary>
    /// The nint is narrowed to int and formatted by GetDayHourMinute using the view model's text
    /// source. The localized check-in message and a single space are placed in front of the result.
    /// </summary>
    public string CheckInText(nint minutesRemaining)
    {
        var duration = ((int)minutesRemaining).GetDayHourMinute(explorerViewModel?.TextSource);
        return Localize("Property_CheckInMessage") + " " + duration;
    }

    /// <summary>
    /// The launcher passed in is matched by Id against the view model's selected item, so the
    /// command receives the view model's own launcher object. If no Id matches, FirstOrDefault
    /// yields null and the command is executed with null.
    /// </summary>
    public void OnLauncherSelected(SecretLauncher launcher)
    {
        var matchingLauncher = explorerViewModel?.SelectedItem?.Launchers?.FirstOrDefault(l => l.Id == launcher.Id);
        explorerViewModel?.LaunchSecretCommand?.Execute(matchingLauncher);
    }

    /// <summary>
    /// Returns null when there is no view model or text source.
    /// </summary>
    private string Localize(string text)
    {
        return explorerViewModel?.TextSource?.GetText(text);
    }

    /// <summary>
    /// A null result means there is no inaccessible notice. That happens when there is no access
    /// error, for Trashed, None, NotInFolder and UnknownError, and for any value not listed here.
    /// Each other case builds localized messages and, where the user can act, a button title and
    /// action.
    /// </summary>
    private PropertiesInaccessibleInfo CreatePropertiesInaccessibleInfo()
    {
        var accessError = SelectedItem?.AccessSecretError;
        if (!accessError.HasValue)
            return null;
        switch (accessError.GetValueOrDefault())
        {
            case AccessSecretError.Trashed:
            case AccessSecretError.None:
            case AccessSecretError.NotInFolder:
            case AccessSecretError.UnknownError:
                return null;
            case AccessSecretError.Inactive:
                return new PropertiesInaccessibleInfo
                {
                    Title = Localize("Property_SecretInactiveTitle"),
                    Messages = new[] { Localize("Property_SecretInactiveMessage") },
                };
            case AccessSecretError.CheckedOutByAnotherUser:
                // Checkout details come from the live view model's SecretData, not from the mapped
                // model. If the selection is not a SecretServerSecretViewModel, both values below
                // are null.
                var checkedOutSecret = explorerViewModel?.SelectedItem as SecretServerSecretViewModel;
                var checkedOutUserDisplayName = checkedOutSecret?.SecretData.CheckedOutUserDisplayName;
                var checkOutIntervalMinutes = checkedOutSecret?.SecretData.CheckOutIntervalMinutes;
                CheckedOutByOtherUserInfo checkedOutInfo = null;
                // The checked-out block is filled only when both the user's display name and the
                // interval are known; otherwise the notice shows just its general title and
                // message.
                if (checkedOutUserDisplayName != null && checkOutIntervalMinutes.HasValue)
                {
                    checkedOutInfo = new CheckedOutByOtherUserInfo
                    {
                        Title = Localize("Property_CheckedOutCaption"),
                        Name = checkedOutUserDisplayName,
                        Message = string.Format(Localize("Property_AccessExpiresMessage"),
                            checkOutIntervalMinutes.Value.GetDayHourMinute(explorerViewModel.TextSource))
                    };
                }
                return new PropertiesInaccessibleInfo
                {
                    Title = Localize("Property_CheckedOutTitle"),
                    Messages = new[]
                    {
                        Localize("Property_CheckedOutMessage")
                    },
                    CheckedOutInfo = checkedOutInfo,
                };
            case AccessSecretError.CheckOutRequired:
                var checkOutSecret = explorerViewModel?.SelectedItem as SecretServerSecretViewModel;
                var checkOutIntervalMin = checkOutSecret?.SecretData.CheckOutIntervalMinutes;
                // When the interval is known, its formatted duration is inserted into the message
                // template; otherwise a fixed alternate message is used.
                var checkOutMessage = checkOutIntervalMin.HasValue
                    ? string.Format(Localize("Property_CheckOutMessage"), checkOutIntervalMin.Value.GetDayHourMinute(explorerViewModel.TextSource))
                    : Localize("Property_CheckOutAlternateMessage");
                // The button lambdas capture explorerViewModel and run the command only when
                // pressed. The check-out, comment, approval, approval-comment and double-lock
                // cases all use UnlockSecretCommand and differ only in their text.
                return new PropertiesInaccessibleInfo
                {
                    Messages = new[]
                    {
                        checkOutMessage
                    },
                    ButtonTitle = Localize("Property_CheckOutButton"),
                    ButtonAction = () => explorerViewModel.UnlockSecretCommand.Execute()
                };
            case AccessSecretError.CommentRequired:
                return new PropertiesInaccessibleInfo
                {
                    Messages = new[]
                    {
                        Localize("Property_CheckOutEnterCommentMessage")
                    },
                    ButtonTitle = Localize("Property_EnterCommentButton"),
                    ButtonAction = () => explorerViewModel.UnlockSecretCommand.Execute()
                };
            case AccessSecretError.AccessApprovalRequired:
                return new PropertiesInaccessibleInfo
                {
                    Messages = new[]
                    {
                        Localize("Property_RequestApproveMessage")
                    },
                    ButtonTitle = Localize("Property_RequestApproveButton"),
                    ButtonAction = () => explorerViewModel.UnlockSecretCommand.Execute()
                };
            case AccessSecretError.ApprovalCommentRequired:
                return new PropertiesInaccessibleInfo
                {
                    Messages = new[]
                    {
                        Localize("Property_EnterCommentMessage")
                    },
                    ButtonTitle = Localize("Property_EnterCommentButton"),
                    ButtonAction = () => explorerViewModel.UnlockSecretCommand.Execute()
                };
            case AccessSecretError.DoubleLockRequiresChallenge:
                return new PropertiesInaccessibleInfo
                {
                    Messages = new[]
                    {
                        Localize("Property_DoubleLockMessage")
                    },
                    ButtonTitle = Localize("Property_DoubleLockButton"),
                    ButtonAction = () => explorerViewModel.UnlockSecretCommand.Execute()
                };
            // This case offers no button, so there is no action for the user here.
            case AccessSecretError.QuantumAccessDenied:
                return new PropertiesInaccessibleInfo
                {
                    Messages = new[]
                    {
                        Localize("Property_QuantumLockAccessDenied")
                    },
                };
            // Pending approval shows the request message plus a confirmation that it was sent, and
            // its button cancels the request instead of unlocking.
            case AccessSecretError.AccessApprovalPending:
                return new PropertiesInaccessibleInfo
                {
                    Messages = new[]
                    {
                        Localize("Property_RequestApproveMessage"),
                        Localize("Property_RequestWasSentMessage")
                    },
                    ButtonTitle = Localize("Property_CancelButton"),
                    ButtonAction = () => explorerViewModel.CancelSecretAccessRequestCommand.Execute()
                };
            // MFA uses its own challenge command instead of UnlockSecretCommand.
            case AccessSecretError.RequiresMFA:
                return new PropertiesInaccessibleInfo
                {
                    Messages = new[]
                    {
                        Localize("Property_SecretAccessMfaRequiredMessage")
                    },
                    ButtonTitle = Localize("Property_Challenge"),
                    ButtonAction = () => explorerViewModel.ChallengeMfaSecretCommand.Execute()
                };
            default:
                return null;
        }
    }
}
