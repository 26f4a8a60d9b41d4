/*
 * Shows the main page's startup notices and opens ticket dialogs. TransitionStart loads the notice
 * list, may raise the device authentication settings popup once, and then runs
 * ShowNotificationPop. ShowNotificationPop shows personal notice banners first, one per message
 * ID, and then public notices that fall within their date window. Opening a banner's detail
 * navigates away and ends the whole sequence. StartRedemptionProcess picks a dialog from the
 * ticket type of the selected ticket face.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive.Linq;
using ReactiveUI;
using Suica.Model.Infomations;
using SuicaModel = MobileSuicaNGAPI.API.NAIQCI;
using System.Web;
using Newtonsoft.Json;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model;
using Xamarin.Essentials;
using Suica.Debug.Utility;
using System.Net;
using Newtonsoft.Json.Linq;
using DynamicData.Binding;
using Suica.ViewModel.ADSC_04;
using static System.Net.WebRequestMethods;
using System.Net.Http;
using System.Reactive.Subjects;
using System.Reactive;
using DynamicData.Kernel;
using Suica.Model.Notifications;
using Suica.Model.ApplicationPreferences;

#pragma warning disable AvoidAsyncVoidMethod

namespace Suica.ViewModel
{
    /// <summary>
    /// SuicaMainPageのロジック
    /// </summary>
    public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
    {
        /// <summary>
        /// Every exception from loading or from the popups is caught and logged, so the awaited
        /// task completes even when the notice list cannot be fetched.
        /// </summary>
        internal async Task TransitionStart()
        {
            try
            {
                Logger.Debug($"NoticeList load on thread: {Environment.CurrentManagedThreadId}");
                await _suicaInfomationProvider.GetNoticeListAsync();
                // Fingerprint login is switched on and auto-login off before the popup is awaited.
                // The flag is cleared on both branches, so a later call takes the else branch.
                if (_preferencesManager.IsFirstEnteringAfterEvdenex == true && _preferencesManager.IsUseFingerprintLoginEnabled == false) // JREID初回起動時は生体認証設定ポップアップを表示
                {
                    _preferencesManager.IsUseFingerprintLoginEnabled = true;
                    _autoLoginSettingsManager.IsAutoLoginEnabled = false;
                    _preferencesManager.IsFirstEnteringAfterEvdenex = false;
                    await DeviceAuthenticationSettingsPopup.Handle(Unit.Default);
                }
                else
                {
                    _preferencesManager.IsFirstEnteringAfterEvdenex = false;
                }                
                await ShowNotificationPop();
            }
            catch (Exception e) { Logger.Error(e, "Failed to Get NoticeList"); }
        }

        internal async Task ShowNotificationPop()
        {
            // LINQ's OrderBy is stable, so the second sort makes MessageID the primary key and
            // Order the tie-breaker. Grouping keeps the lowest-Order banner for each ID. For
            // example, (Order 2, ID 5), (Order 1, ID 5) and (Order 3, ID 4) give ID 4, then ID 5
            // with Order 1.
            var banners = BannerList
                .OrderBy(b => b.Order)
                .OrderBy(b => b.PersonalNotice?.MessageID)
                .Where(b => b.PersonalNotice != null)
                .GroupBy(b => b.PersonalNotice.MessageID)
                .Select(b => b.First());
            foreach (var banner in banners)
            {
                // This is re-read on each pass, because the list may have been created on an
                // earlier pass.
                bool hasNoticeList = _preferencesManager.WillShowingPersonalNotice != null;
                // Banners whose MessageID is already stored in preferences are not shown again.
                if (hasNoticeList &&
                    _preferencesManager.WillShowingPersonalNotice.Find(p => p.Id == banner.PersonalNotice.MessageID) != null)
                {
                    continue;
                }
                var result = await PersonalNoticeConfirmation.Handle(banner);
                // Both choices store the ID and save preferences, so the banner is skipped from
                // then on. A plain dismissal stores nothing, and the banner returns on the next
                // call.
                if (result.DoNotShowAgain || result.ShowDetail)
                {
                    if (!hasNoticeList)
                    {
                        _preferencesManager.WillShowingPersonalNotice = new PreferenceList<PersonalNotice>();
                    }
                    var shownNotice = new PersonalNotice(banner.PersonalNotice.MessageID.Value, false);
                    _preferencesManager.WillShowingPersonalNotice.Add(shownNotice);
                    await _preferencesManager.SavePreferences();
                }
                if (result.ShowDetail)
                {
                    SelectedPersonalNotice = new PersonalNoticeDetailEntity(banner.PersonalNotice);
                    Transition<PersonalNoticeDetailViewModel>();
                    // Returning here also skips the public notices and the download popup message
                    // for this call.
                    return;
                }
            }

            // Only notices with the popup flag set and not suppressed are kept, and StartDate to
            // EndDate must include the current local time (both ends inclusive).
            var notices = _suicaInfomationProvider.NoticeList
                .OrderBy(n => n.MessageId)
                .Where(n => n.PopupDisplayFlag && !n.PopupSuppressFlag)
                .Where(n => n.StartDate <= DateTime.Now)
                .Where(n => n.EndDate >= DateTime.Now);
            foreach (var notice in notices)
            {
                var result = await PublicInfomationConfirmation.Handle(notice);
                if (result.DoNotShowAgain)
                {
                    Logger.Debug("DoNotShowAgain");
                    await _suicaInfomationProvider.SetNoticePopupSuppress(notice.MessageId);
                }
                if (result.ShowDetail)
                {
                    Logger.Debug("ShowDetail");
                    // A notice with a URL but no message opens in the browser. Otherwise the
                    // detail page gets the values, with empty strings in place of nulls.
                    if (!string.IsNullOrEmpty(notice.Url) && string.IsNullOrEmpty(notice.Message))
                    {
                        await OpenMessageUrlOnBrowser.Handle(notice.Url);
                    }
                    else
                    {
                        _infomationDetailViewModelParam.SetParam(notice.Url ?? "", notice.Message ?? "", notice.ImageBody);
                        Transition<InfomationDetailWhenNotificationViewModel>();
                    }
                    // After detail, the notice is marked read and suppressed. Unlike the banner
                    // loop, this loop then goes on to the next notice.
                    await _suicaInfomationProvider.SetNoticeIsAlreadyRead(notice.MessageId);
                    await _suicaInfomationProvider.SetNoticePopupSuppress(notice.MessageId);
                }
            }
            // This is reached only when no banner detail was opened.
            MessageBus.Current.SendMessage(new DisplayDownloadPopUpEventArgs(1, false));
        }

        internal async Task ShowCardDetailDialog()
        {
            await ShowTicketDialogInteraction.Handle(Unit.Default);
        }

        internal async Task<Unit> StartRedemptionProcess()
        {
            // The null-conditional covers a null ticket face at the selected position. In that
            // case ticketType is null and the else branch logs.
            var ticketType = CurrentCardTicketFaces.Items.ElementAt(SelectedTicketFacePosition)?.TicketType;
            if (ticketType != null)
            {
                switch (ticketType)
                {
                    // Unknown and unlisted types only log, and no dialog appears.
                    case TicketType.Unknown:
                        Logger.Debug("invalid ticketType!");
                        break;
                    case TicketType.Green:
                        await ShowGreenTicketDialog.Handle(Unit.Default);
                        break;
                    case TicketType.Teiki:
                        // The commuter pass dialog is not shown while the card has an unfinished
                        // process. The call simply returns with no message.
                        if (CurrentCardPosition_UnfinishedState == SuicaModel.GetSuicaCardInfoResponse.eUnfinishedState.unfinished)
                        {
                            break;
                        }
                        await ShowCommuterPassDialog.Handle(Unit.Default);
                        break;
                    case TicketType.EventTicket:
                        await ShowEventTicketDialog.Handle(Unit.Default);
                        break;
                    default:
                        Logger.Debug("invalid ticketType!");
                        break;
                }
            }
            else
            {
                Logger.Debug("invalid ticketType!");
            }
            // Unit.Default is returned whatever branch ran, including the branches that only log.
            return Unit.Default;
        }

    }
}
#pragma warning restore AvoidAsyncVoidMethod
