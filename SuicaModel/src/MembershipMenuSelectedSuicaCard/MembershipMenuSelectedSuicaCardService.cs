using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Util;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.MembershipMenuSelectedSuicaCard
{
    /// <summary>
    /// 会員メニュー選択Suicaカードサービス
    /// </summary>
    public class MembershipMenuSelectedSuicaCardService : IMembershipMenuSelectedSuicaCardService
    {
        /// <summary>
        /// Webapi
        /// </summary>
        readonly IWebAPI _webAPI;

        /// <summary>
        /// アプリケーション状態サービス
        /// </summary>
        readonly IAppStateService _appStateService;

        /// <summary>
        /// felicalibプロバイダ
        /// </summary>
        readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// 選択されたSuicaのCIDのフィールド
        /// * 遷移してきたViewModelはPassingParamを使用し、遷移先のViewModelは本値を購読して選択されたSuicaのCIDを取得する
        /// </summary>
        public ReplaySubject<string> SelectedSuicaCid { get; } = new(1);

        /// <summary>
        /// 選択されたSuicaのIDmのフィールド
        /// * 遷移してきたViewModelはPassingParamを使用し、遷移先のViewModelは本値を購読して選択されたSuicaのIDｍを取得する
        /// </summary>
        public ReplaySubject<string> SelectedSuicaIDm { get; } = new(1);

        /// <summary>
        /// Suicaカード情報Observableプロパティ
        /// * 通知したSuicaのCIDに紐づくそのカード情報を通知する
        /// </summary>
        public IObservable<GetSuicaCardInfoResponse.Card> SuicaCardInfo =>
            SelectedSuicaCid.CombineLatest(_appStateService.GetSuicaCardInfoCompletedObservable, (x, _) => x)
                            .Select(cid => _appStateService.CardList.FirstOrDefault(c => c.Cid == cid));

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="webAPI">WebApiインスタンス</param>
        /// <param name="appStateService">アプリケーション状態サービス</param>
        /// <param name="felicaProvider">MFCCommonLibrary FelicaProvider</param>
        public MembershipMenuSelectedSuicaCardService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
        }

        /// <summary>
        /// SuicaカードのCIDに紐づくカード情報を更新する
        /// </summary>
        public async Task GetSuicaCardInfoAsync()
        {
            // This method returns nothing. Callers get the refreshed card through SuicaCardInfo,
            // which re-evaluates whenever GetSuicaCardInfoCompletedObservable fires. SuicaCardInfo
            // emits nothing until both a CID and a completion have arrived, and it emits null if
            // the CID is not in CardList.
            await _appStateService.GetSuicaCardInfoAsync(isReadChip: true);
        }

        /// <summary>
        /// [Suicaカード顔変更選択]バックエンド顔変更データ選択情報更新要求
        /// </summary>
        /// <param name="idm">idm</param>
        /// <param name="cid">cid（本処理ではcidは必ず設定される想定）</param>
        /// <param name="selectedCampaignCode">選択キャンペーンコード（nullやemptyの場合はキャンペーンを適用しない）</param>
        public async Task UpdateCradFaceSelectInfo(string idm, string cid, string selectedCampaignCode)
        {
            Logger.Debug("*** UpdateCradFaceSelectInfo - Start");

            // リクエスト作成
            var request = new UpdateCardFaceRequest();
            // Each request carries exactly one card, and the campaign code set next applies to
            // that card.
            request.AddCard(idm, cid);
            request.SetCardFaceInformation(selectedCampaignCode);

            // バックエンド顔変更データ選択情報更新
            var response = await _webAPI.UpdateCardFaceAsync(request);
            // An error result code throws, so the caller shows no change confirmation.
            WebApiUtil.ThrowIfError(response?.Header);
            // The card tab shows the design from the cards read again.
            await _appStateService.GetSuicaCardInfoAsync(false);

            Logger.Debug("*** UpdateCradFaceSelectInfo - End");
        }
    }
}
