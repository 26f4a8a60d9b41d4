/*
 * Lists the pending agreements from the launch service's shared AgreementList and opens the detail
 * screen for the one the user taps. The constructor builds AgreementInfoList as a live mirror of
 * that list, so removals made elsewhere in the same collection show up here. When the
 * item-selected command runs, it reads SelectedItemIndex, stores the matching agreement in
 * AgreementInfoDetail and moves to AgreementDetailViewModel.
 */
using DynamicData;
using DynamicData.Binding;
using MobileSuicaNGAPI.Interfaces;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.AgreementInfo;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.LaunchApplication;
using Suica.Model.Services;
using System.Reactive;
using MobileSuicaNGAPI.Constants;
using Suica.ViewModel.ADSC_10;

namespace Suica.ViewModel.ADSC_12
{
    /// <summary>
    /// AgreementListViewModel
    /// </summary>
    public class AgreementListViewModel : SuicaBaseViewModel
	{
        private const string TAG = nameof(AgreementListViewModel);
        private readonly ILaunchAppService _launchAppService;
        private AgreementInfo _agreementInfoDetail;
        public IObservableList<AgreementInfo> AgreementInfoList;

        /// <summary>
        /// The view sets this index before it invokes Cmd_Adapter_ItemSelected; it must be a valid
        /// position in AgreementList at that moment.
        /// </summary>
        private int _selectedItemIndex;
        public AgreementInfo AgreementInfoDetail
        {
            get => _agreementInfoDetail;
            set => this.RaiseAndSetIfChanged(ref _agreementInfoDetail, value);
        }
        public int SelectedItemIndex
        {
            get => _selectedItemIndex;
            set => this.RaiseAndSetIfChanged(ref _selectedItemIndex, value);
        }

        public Interaction<Unit, Unit> ShowInsideLocalGateWhenRefundEventTicket = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowInsideBulletGateWhenRefundEventTicket = new Interaction<Unit, Unit>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AgreementListViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ILaunchAppService launchAppService, ILogger logger = null)
            : base(backgroundTaskService, appStateService, logger)
        {
            _backgroundTaskService = backgroundTaskService;
            _appStateService = appStateService;
            _launchAppService = launchAppService;
            // AgreementInfoList follows changes to AgreementList through a change set, and the
            // identity Transform keeps the same AgreementInfo instances.
            AgreementInfoList = _launchAppService.AgreementList.ToObservableChangeSet().Transform(x => x).AsObservableList();
            Cmd_Adapter_ItemSelected = CreateMSAsyncCommand(ExecuteItemSelectTaskImpl);
        }

        public ReactiveCommand<Unit, Unit> Cmd_Adapter_ItemSelected { get; private set; }

        /// <summary>
        /// 一覧選択イベント
        /// </summary>
        /// <returns></returns>
        private Task ExecuteItemSelectTaskImpl()
        {
            // 選択したindexの同意事項を詳細情報に
            AgreementInfoDetail = _launchAppService.AgreementList[SelectedItemIndex];
            // 詳細遷移
            Transition<AgreementDetailViewModel>();

            return Task.CompletedTask;
        }

        /// <summary>
        /// 割り込み遷移
        /// </summary>
        private eScreenID? getScreenID()
        {
            var screenID = _launchAppService.LaunchViewParam.StartUpID;
            if (_launchAppService.LaunchViewParam.StartUpID == eScreenID.StartApp)
            {
                screenID = _launchAppService.LaunchViewParam.ScreenWhenUpdateCancelled;
            }
            Logger.Debug("ScreenID:" + screenID.ToString());
            return screenID;
        }
    }
}
