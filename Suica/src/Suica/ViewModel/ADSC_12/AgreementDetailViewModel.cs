/*
 * Shows one agreement and lets the user accept it only after scrolling to the end and clearing any
 * extra check items. It then records the acceptance through the launch service and removes the
 * agreement from the shared pending list. The scroll-end and item-selected commands recompute
 * IsFooterButtonEnabled from IsAllScrolled and IsAllChecked. The footer command updates the
 * agreement token unless the resolved screen is cont_assentToUseSuica, removes the item and
 * registers ToTransition as a callback. ToTransition uses the remaining count and the resolved
 * launch screen ID to pick the next screen.
 */
using DynamicData;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.AgreementInfo;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.LaunchApplication;
using Suica.Model.Services;
using System.Reactive;
using System.Resources;
using Suica.ViewModel.ADSC_04;
using Suica.ViewModel.ADSC_10;
using Suica.ViewModel.ADSC_12;

namespace Suica.ViewModel.ADSC_12
{
    /// <summary>
    /// AgreementDetailViewModel
    /// </summary>
    public class AgreementDetailViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Holds the shared AgreementList, AgreementListMst and LaunchViewParam that this view
        /// model reads and changes.
        /// </summary>
        private readonly ILaunchAppService _launchAppService;
        private readonly IPreferencesManager _preferencesManager;

        /// <summary>
        /// A read-only view of AgreementInfoDetail.AddCheckList for the view to bind to; it is set
        /// once in the constructor and is empty when that list is null.
        /// </summary>
        public IObservableList<string> OptionalCheckList;

        /// <summary>
        /// 全てのチェックボックスが選択されているか
        /// </summary>
        private bool _isAllChecked;
        public bool IsAllChecked
        {
            get => _isAllChecked;
            set => this.RaiseAndSetIfChanged(ref _isAllChecked, value);
        }
        /// <summary>
        /// 全て表示された場合に選択しないと次に進めないため、このフラグを使って制御する
        /// </summary>
        private bool _isAllScrolled;
        public bool IsAllScrolled
        {
            get => _isAllScrolled;
            set => this.RaiseAndSetIfChanged(ref _isAllScrolled, value);
        }
        /// <summary>
        /// 次に進むボタンが活性か
        /// </summary>
        private bool _isFooterButtonEnabled;
        public bool IsFooterButtonEnabled
        {
            get => _isFooterButtonEnabled;
            set => this.RaiseAndSetIfChanged(ref _isFooterButtonEnabled, value);
        }
        /// <summary>
        /// 表示する同意事項が保持される
        /// </summary>
        private AgreementInfo _agreementInfoDetail;
        public AgreementInfo AgreementInfoDetail
        {
            get => _agreementInfoDetail;
            set => this.RaiseAndSetIfChanged(ref _agreementInfoDetail, value);
        }

        public bool IsShowBackButton;

        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> ScrollEnd { get; private set; }

        /// <summary>
        /// A.12.2  コンストラクタ
        /// </summary>
        public AgreementDetailViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IPreferencesManager preferencesManager, ILaunchAppService launchAppService, AgreementInfo agreementInfo)
            : base(backgroundTaskService, appState)
        {
            AgreementInfoDetail = agreementInfo;

            _flagResultCode3xxxToAppFinish = true;
            _launchAppService = launchAppService;
            _preferencesManager = preferencesManager;
            
            // 次へボタン押下
            FooterButton_Click = CreateMSAsyncCommand(FooterButtonTaskImpl);

            // The view invokes this when the agreement text has been scrolled to its end; it is
            // the only way IsAllScrolled becomes true here.
            ScrollEnd = CreateMSAsyncCommand(ScrollEndImpl);

            // A null AddCheckList yields an empty list, so the null check further down still applies.
            OptionalCheckList = AgreementInfoDetail.AddCheckList == null
                ? new SourceList<string>().AsObservableList()
                : AgreementInfoDetail.AddCheckList.AsObservableChangeSet().Transform(x => x).AsObservableList();

            IsAllScrolled = false;
            // With no extra check items, only scrolling is needed. With two items, IsAllChecked
            // starts false and this class never sets it to true, so it can only become true
            // through its public setter.
            if (AgreementInfoDetail.AddCheckList == null || AgreementInfoDetail.AddCheckList.Count == 0)
            {
                IsAllChecked = true;
            }
            else
            {
                IsAllChecked = false;
            }

            Cmd_Adapter_ItemSelected = CreateMSAsyncCommand(ExecuteItemSelectTaskImpl);
            Cmd_Adapter_ItemSelected = CreateMSCommand(UpdateFooterBotton);

            // The back button is shown unless the master list has exactly one agreement; for
            // example, with 0 or 3 entries it is shown.
            if(_launchAppService.AgreementListMst.Count != 1)
                IsShowBackButton = true;
            else
                IsShowBackButton = false;

            // Because IsAllScrolled was just set to false, this always leaves the footer button
            // disabled at first.
            UpdateFooterBotton();
        }

        /// <summary>
        /// Marks the text as fully read and refreshes the button, completing synchronously.
        /// </summary>
        private Task ScrollEndImpl()
        {
            IsAllScrolled = true;
            UpdateFooterBotton();
            return Task.CompletedTask;
        }

        /// <summary>
        /// フッター押下
        /// </summary>
        private async Task FooterButtonTaskImpl()
        {
            // On cont_assentToUseSuica no token is sent. On other screens the token update runs as
            // a background task and is awaited before the agreement is removed, with the update
            // date formatted as yyyy-MM-dd.
            if (getScreenID() != eScreenID.cont_assentToUseSuica)
            {
                await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    await _launchAppService.UpdateAgreementToken(AgreementInfoDetail.Id, AgreementInfoDetail.UpdateDate.ToString("yyyy-MM-dd"));
                });
            }

            // The removal must happen before ToTransition runs, because ToTransition decides the
            // next screen from the list count that remains.
            _launchAppService.AgreementList.Remove(AgreementInfoDetail);

            await RegisterCallBack(ToTransition);
        }

        /// <summary>
        /// 使用許諾画面遷移判断
        /// </summary>
        private async Task ToTransition()
        {
            var screenID = getScreenID();

            // If no agreements are left, the next screen depends on how the app was launched;
            // otherwise the user is sent back to handle the rest.
            if (_launchAppService.AgreementList.Count == 0)
            {
                if (screenID == eScreenID.loginCID_after5 || screenID == eScreenID.LCR || screenID == eScreenID.LOR || screenID == eScreenID.loginCID_after5LCR_Warning)
                {
                    Transition<SelectProcessSuicaCardViewModel>();
                    return;
                }
                else if (screenID == eScreenID.cont_assentToUseSuica)
                {
                    Transition<RegisterMemberInfoViewModel>();
                    return;
                }
                else if (screenID == eScreenID.PushNotification && _launchAppService.IsAutoLogin)
                {
                    Transition<InfomationDetailWhenNotificationViewModel>();
                    return;
                }
                // 画面遷移
                await GoMainImpl();

            }
            else
            {
                GoBackImpl();
            }
        }

        public ReactiveCommand<Unit, Unit> Cmd_Adapter_ItemSelected { get; private set; }

        /// <summary>
        /// チェックボックス選択イベント
        /// </summary>
        /// <returns></returns>
        private Task ExecuteItemSelectTaskImpl()
        {
            UpdateFooterBotton();
            return Task.CompletedTask;
        }

        /// <summary>
        /// フッターボタンの状態を更新
        /// </summary>
        private void UpdateFooterBotton()
        {
            // Both conditions are required: if the text is scrolled but IsAllChecked is false, the
            // button stays disabled.
            IsFooterButtonEnabled = IsAllChecked && IsAllScrolled;
        }

        /// <summary>
        /// 割り込み遷移
        /// </summary>
        private eScreenID? getScreenID()
        {
            var screenID = _launchAppService.LaunchViewParam.StartUpID;
            // Uses the startup screen ID, but when the app started as StartApp it falls back to
            // the screen recorded when an update was cancelled; the result may be null.
            if (_launchAppService.LaunchViewParam.StartUpID == eScreenID.StartApp)
            {
                screenID = _launchAppService.LaunchViewParam.ScreenWhenUpdateCancelled;
            }
            Logger.Debug("ScreenID:" + screenID.ToString());
            return screenID;
        }

    }
}
