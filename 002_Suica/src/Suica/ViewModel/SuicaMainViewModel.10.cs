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
        internal async Task TransitionStart()
        {
            try
            {
                Logger.Debug($"NoticeList load on thread: {Environment.CurrentManagedThreadId}");
                await _suicaInfomationProvider.GetNoticeListAsync();
                // The flags are written before the pop-up is awaited, so the biometric setup
                // prompt is offered only once even if the pop-up fails. This path also turns
                // auto-login off.
                if (_preferencesManager.IsFirstEnteringAfterEvdenex == true && _preferencesManager.IsUseFingerprintLoginEnabled == false) // JREID初回起動時は生体認証設定ポップアップを表示
                {
                    _preferencesManager.IsUseFingerprintLoginEnabled = true;
                    _autoLoginSettingsManager.IsAutoLoginEnabled = false;
                    _preferencesManager.IsFirstEnteringAfterEvdenex = false;
                    await DeviceAuthenticationSettingsPopup.Handle(Unit.Default);
                }
                else
                {
                    // The first-entry flag is cleared on both paths, so this check applies to the
                    // first entry only.
                    _preferencesManager.IsFirstEnteringAfterEvdenex = false;
                }                
                await ShowNotificationPop();
            }
            catch (Exception e) { Logger.Error(e, "Failed to Get NoticeList"); }
        }

        internal async Task ShowNotificationPop()
        {
            // The last OrderBy sets the final order, by personal notice message ID. Because the
            // sort is stable, banners with the same ID stay in Order sequence, and GroupBy/First
            // keeps the one with the lowest Order. For example, two banners with ID 5 and Order 3
            // and 1 become a single pop-up for the Order 1 banner. Banners without a personal
            // notice are never shown.
            var banners = BannerList
                .OrderBy(b => b.Order)
                .OrderBy(b => b.PersonalNotice?.MessageID)
                .Where(b => b.PersonalNotice != null)
                .GroupBy(b => b.PersonalNotice.MessageID)
                .Select(b => b.First());
            foreach (var banner in banners)
            {
                // This is re-read on every pass, so a list created in an earlier pass is seen
                // here.
                bool hasNoticeList = _preferencesManager.WillShowingPersonalNotice != null;
                // A message ID already stored in preferences is never shown again.
                if (hasNoticeList &&
                    _preferencesManager.WillShowingPersonalNotice.Find(p => p.MessageID == banner.PersonalNotice.MessageID) != null)
                {
                    continue;
                }
                var result = await PersonalNoticeConfirmation.Handle(banner);
                // Closing the pop-up without either choice stores nothing, so the notice appears
                // again on the next entry.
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
                    // Opening a detail ends the whole method. The remaining personal notices, all
                    // public notices and the download pop-up message are skipped until the next
                    // call.
                    return;
                }
            }

            // Both ends of the date window are inclusive. A suppressed notice is never offered
            // again.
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
                    // A notice that has only a URL opens in the browser. Any other notice goes to
                    // the in-app detail screen, where a null URL or message is passed as an empty
                    // string.
                    if (!string.IsNullOrEmpty(notice.Url) && string.IsNullOrEmpty(notice.Message))
                    {
                        await OpenMessageUrlOnBrowser.Handle(notice.Url);
                    }
                    else
                    {
                        _infomationDetailViewModelParam.SetParam(notice.Url ?? "", notice.Message ?? "", notice.ImageBody);
                        Transition<InfomationDetailWhenNotificationViewModel>();
                    }
                    // Viewing the detail marks the notice as read and also suppresses its pop-up,
                    // so it does not appear again even without "do not show again".
                    await _suicaInfomationProvider.SetNoticeIsAlreadyRead(notice.MessageId);
                    await _suicaInfomationProvider.SetNoticePopupSuppress(notice.MessageId);
                }
            }
            // This is reached only when no personal notice detail was opened.
            MessageBus.Current.SendMessage(new DisplayDownloadPopUpEventArgs(1, false));
        }

        internal async Task ShowCardDetailDialog()
        {
            await ShowTicketDialogInteraction.Handle(Unit.Default);
        }

        internal async Task<Unit> StartRedemptionProcess()
        {
            // SelectedTicketFacePosition must index an existing item in CurrentCardTicketFaces.
            var ticketType = CurrentCardTicketFaces.Items.ElementAt(SelectedTicketFacePosition)?.TicketType;
            if (ticketType != null)
            {
                switch (ticketType)
                {
                    case TicketType.None:
                        Logger.Debug("invalid ticketType!");
                        break;
                    case TicketType.GreenTicket:
                        await ShowGreenTicketDialogImpl();
                        break;
                    case TicketType.BasicCommuterPass:
                        // The commuter pass dialog is not shown while the card's unfinished state
                        // is a standalone refund or a bus value check. The call simply returns
                        // with no message.
                        if (CurrentCardPosition_UnfinishedState == SuicaModel.GetSuicaCardInfoResponse.eUnfinishedState.単体払戻中 ||
                            CurrentCardPosition_UnfinishedState == SuicaModel.GetSuicaCardInfoResponse.eUnfinishedState.バス評価額確認中)
                        {
                            break;
                        }
                        await ShowCommuterPassDialog.Handle(Unit.Default);
                        break;
                    case TicketType.EventTicket:
                        await ShowEventTicketDialogImpl();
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
            return Unit.Default;
        }

        internal async Task StartQuitFeeSettingAsync()
        {
            var confirmResult = await ConfirmQuitFeeSettingDialogInteraction.Handle(Unit.Default);
            if (confirmResult == true)
            {
                // トップメニューで退会手数料設定が選択された際に表示されたカードが選択する初期値
                var memberShipMenuSelectedSuicaProvider = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
                ((SubjectBase<string>)memberShipMenuSelectedSuicaProvider.SelectedSuicaIDm).OnNext(CurrentIDm);
                ((SubjectBase<string>)memberShipMenuSelectedSuicaProvider.SelectedSuicaCid).OnNext(CurrentCid);
                // 退会手数料設定で共通的に利用する値を初期化しておく
                var suicaDeleteService = _suicaManageTopSessionProvider.GetSuicaDeleteService(true);
                // The task returns false on cancellation, on a card info error or on a failed
                // station query. Any false result sends the user back to this main screen.
                var result = await ExecuteBackGroundTask<bool>(token =>
                {
                    return Task.Run(() =>
                    {
                        // MFC08_SuicaGetが呼び出された場合は処理を中断する
                        if (token.IsCancellationRequested == true) return false;
                        // エラー時は情報ダイアログを表示しTOPメニュー画面に戻る
                        var suicaInfo = Getting_SuicaInfo(out bool errorOccurd);
                        if (suicaInfo == null || errorOccurd == true) return false;
                        // 現在地の手数料駅に関する情報を取得
                        var queryForQuitFeeStation = _suicaManageTopSessionProvider.PopQuitFeeDisplayUseStationQuery();
                        /*
                         * 退会手数料だと手数料駅から申し込みなので、連続運賃は利用できず
                         * ３種から登録範囲を探す場合p32の条件でのチェックが不要のため事前に使用機が限定できる３種をリクエストしている
                         */
                        queryForQuitFeeStation.StationUseLimitType = PI07_GetQuitFeeStationInfoList.eStationUseLimitType.利用制限駅３種;
                        // The limit type must be set before Select, because the query reads it.
                        var stationResult = queryForQuitFeeStation.Select();
                        if (stationResult.Code != RestRequestResult.ResultCode.Success)
                        {
                            // エラー時は情報ダイアログを表示しTOPメニュー画面に戻る
                            // DBの検索に失敗しました。
                            OpenInformationMessageDialog(
                                "DBの検索に失敗しました。",
                                stationResult,
                                isPrintLog: true
                            );
                            return false;
                        }
                        // ログイン日時履歴の編集
                        var historyOfLoginDateAndTimeProvider = _suicaManageTopSessionProvider.PopHistoryOfLoginDateAndTimeProvider();
                        // Login history is updated only when the session provider holds one.
                        if (historyOfLoginDateAndTimeProvider != null)
                        {
                            historyOfLoginDateAndTimeProvider.UpdateAndSaveHistory();
                        }
                        
                        // SuicaInfo and the query are stored before the start signal below, so
                        // subscribers to that signal see a fully populated service.
                        suicaDeleteService.SuicaInfo = suicaInfo;
                        suicaDeleteService.QueryForQuitFeeStation = queryForQuitFeeStation;
                        ((Subject<bool>)suicaDeleteService.ResultOfStartingDeleteProcess).OnNext(true);
                        return true;
                    });
                }, "");
                
                if (result == true)
                {
                    // The transition is registered as a callback instead of being run here, so it
                    // happens after the background task has finished.
                    RegisterCallBack(() =>
                    {
                        Transition<Suica.ViewModel.ADSD_50.AdsdFirstPageViewModel>();
                    }, "StartQuitFeeSettingAsync");
                }
                else
                {
                    RegisterCallBack(() =>
                    {
                        Suica.Debug.Utility.Logger.Debug("StartQuitFeeSettingAsync handle register");
                        Transition<SuicaMainViewModel>();
                    }, "StartQuitFeeSettingAsync");
                }
            }
        }
    }
}
#pragma warning restore AvoidAsyncVoidMethod
