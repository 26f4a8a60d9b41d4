/*
 * Wraps the web API calls that get and set transaction IDs for selected Suica cards.
 * GetTransactionIDAsync replaces the contents of CardList with the cards from the response. The
 * SetSettlementID, SetSuicaPocketID and SetTelegramID methods send an ID and, on success, publish
 * the first coordination entry's TransactionID on a subject specific to that purpose. Each of
 * those subjects replays only its latest value, so a late subscriber receives just the most recent
 * ID. SetTelegramIDAsync reads SelectedSuicaIDm and SelectedSuicaCid at call time and also
 * publishes ReturnURL. Every method returns the converted business result code.
 */
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Util;
using Suica.Model.Enum;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.MemberStoreService
{
    /// <summary>
    /// 会員ストアサービス
    /// </summary>
    public class MemberStoreService : IMemberStoreService
    {
        /// <summary>
        /// WebAPIのインスタンスのフィールド
        /// </summary>
        private readonly IWebAPI _webApi;

        /// <summary>
        /// TransactionIDの取得 CardList
        /// </summary>
        public ObservableCollection<GetTransactionIDResponse.Card> CardList { get; } = [];

        /// <summary>
        /// [Net決済]TransactionIDの取得Observable
        /// 1件だけキューに保存し、取り込む。
        /// 過去に通知されたobserver経由のデータも、過去の値と現在のデータを比較して
        /// 変更した処理が行われたかを判定できるように、タイミングをずらして取り込んでおく。
        /// </summary>
        private ReplaySubject<string> _transactionIDForNetPayment { get; } = new(1);

        /// <summary>
        /// [SuicaPocket]TransactionIDの取得Observable
        /// 1件だけキューに保存し、取り込む。
        /// 過去に通知されたobserver経由のデータも、過去の値と現在のデータを比較して
        /// 変更した処理が行われたかを判定できるように、タイミングをずらして取り込んでおく。
        /// </summary>
        private ReplaySubject<string> _transactionIDForSuicaPocket { get; } = new(1);

        /// <summary>
        /// [IssueID]TransactionIDの取得Observable
        /// 1件だけキューに保存し、取り込む。
        /// 過去に通知されたobserver経由のデータも、過去の値と現在のデータを比較して
        /// 変更した処理が行われたかを判定できるように、タイミングをずらして取り込んでおく。
        /// </summary>
        private ReplaySubject<string> _transactionIDForIssueID { get; } = new(1);

        /// <summary>
        /// [IssueID]契約解除前会誘導先URLの取得Observableフィールド
        /// 得られたURLはキューに保存し、取り込む。
        /// </summary>
        private ReplaySubject<string> _returnURL { get; } = new(1);

        /// <summary>
        /// 選択されたSuicaのCIDのObservable
        /// nullが通知されることもありうる
        /// </summary>
        public BehaviorSubject<string?> SelectedSuicaCid { get; } = new(null);

        /// <summary>
        /// 選択されたSuicaのIDmのObservable
        /// nullが通知されることもありうる
        /// </summary>
        public BehaviorSubject<string?> SelectedSuicaIDm { get; } = new(null);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="api">WebAPIインスタンス</param>
        public MemberStoreService(IWebAPI api)
        {
            // The web API instance is the only dependency. All other state lives in the subjects
            // and in CardList.
            _webApi = api;
        }

        /// <summary>
        /// [Net決済]TransactionIDの取得Observable
        /// </summary>
        public IObservable<string> TransactionIDForNetPayment => _transactionIDForNetPayment.AsObservable();

        /// <summary>
        /// [SuicaPocket]TransactionIDの取得Observable
        /// </summary>
        public IObservable<string> TransactionIDForSuicaPocket => _transactionIDForSuicaPocket.AsObservable();

        /// <summary>
        /// [IssueID]TransactionIDの取得Observable
        /// </summary>
        public IObservable<string> TransactionIDForIssueID => _transactionIDForIssueID.AsObservable();

        /// <summary>
        /// [IssueID]契約解除前会誘導先URLの取得Observable
        /// </summary>
        public IObservable<string> ReturnURL => _returnURL.AsObservable();

        /// <summary>
        /// TransactionIDの取得
        /// </summary>
        /// <param name="cardList">
        /// 取得したいカード情報リスト<br/>
        /// [Tuple1] idm:IDm<br/>
        /// [Tuple2] cid:CID（「Mobile Suica新規入会サービスを利用した本会員登録」の場合はnullかemptyでも可）
        /// </param>
        public async Task<BusinessResultCode> GetTransactionIDAsync(List<(string idm, string cid)> cardList)
        {
            var request = new GetTransactionIDRequest();
            // The business type is fixed to "00" for every call, whatever cards are passed.
            request.Header.BusinessType = "00";   // 電子決済
            request.SetCard(cardList);
            var response = await _webApi.GetTransactionIDAsync(request);
            // A null response or header reaches the converter as a null code.
            BusinessResultCode result = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            // A failure code is returned before CardList is touched, so the previous cards remain.
            if (!BusinessResultCodeConstants.IsSuccessCode(result))
            {
                return result;
            }

            // A success with no cards returns Default instead of the success code, and CardList is
            // again left unchanged.
            if (response is null || ((response.CardList == null) || !response.CardList.Any()))
            {
                // 現状はresponse.CardList.Countは1になるはず
                return BusinessResultCode.Default;
            }

            // The list is cleared and refilled, not merged. A response with two cards leaves
            // exactly those two, and subscribers see a reset followed by one add per card.
            CardList.Clear();
            foreach (var card in response.CardList)
            {
                CardList.Add(card);
            }

            return result;
        }

        /// <summary>
        /// TransactionIDの設定
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">CID</param>
        /// <param name="transactionID">TransactionID</param>
        /// <returns>業務結果コード</returns>
        public async Task<BusinessResultCode> SetTransactionIDAsync(string idm, string cid, string transactionID)
        {
            // Nothing is published from this call. Only the result code is returned.
            var request = new SetTransactionIDRequest();
            request.SetTransactionID(idm, cid, transactionID);
            var response = await _webApi.SetTransactionIDAsync(request);
            return BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
        }

        /// <summary>
        /// [Net決済]SettlementIDの設定&TransactionIDの取得記憶
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">CID</param>
        /// <param name="settlementID">settlementID</param>
        /// <returns>業務結果コード</returns>
        public async Task<BusinessResultCode> SetSettlementIDAsync(string idm, string cid, int settlementID)
        {
            var request = new SetTransactionIDRequest();
            request.SetSettlementID(idm, cid, settlementID);
            var response = await _webApi.SetTransactionIDAsync(request);
            BusinessResultCode result = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (BusinessResultCodeConstants.IsSuccessCode(result))
            {
                // Only the first card's first coordination entry is used. Any further cards or
                // entries are ignored.
                var coordinationInfo = response?.CardList?.FirstOrDefault()?.CoordinationInfoList?.FirstOrDefault();
                // TransactionIDを記憶する
                if (coordinationInfo != null)
                {
                    // If that entry is missing, the result is still returned as success and the
                    // subject keeps its previous value.
                    _transactionIDForNetPayment.OnNext(coordinationInfo.TransactionID);
                }
            }
            return result;
        }

        /// <summary>
        /// [SuicaPocket]SuicaPocketIDの設定&TransactionIDの取得記憶
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">CID</param>
        /// <param name="suicaPocketID">settlementID</param>
        /// <returns>業務結果コード</returns>
        public async Task<BusinessResultCode> SetSuicaPocketIDAsync(string idm, string cid, int suicaPocketID)
        {
            var request = new SetTransactionIDRequest();
            request.SetSuicaPocketID(idm, cid, suicaPocketID);
            var response = await _webApi.SetTransactionIDAsync(request);
            BusinessResultCode result = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (BusinessResultCodeConstants.IsSuccessCode(result))
            {
                var coordinationInfo = response?.CardList?.FirstOrDefault()?.CoordinationInfoList?.FirstOrDefault();
                // TransactionIDを記憶する
                if (coordinationInfo != null)
                {
                    _transactionIDForSuicaPocket.OnNext(coordinationInfo.TransactionID);
                }
            }
            return result;
        }

        /// <summary>
        /// [LANNOZA_ID連携]TelegramIDの設定&TransactionIDの取得
        /// </summary>
        /// <param name="telegramId">TelegramID</param>
        /// <returns>業務結果コード</returns>
        public async Task<BusinessResultCode> SetTelegramIDAsync(string telegramId)
        {
            var request = new SetTransactionIDRequest();
            // The IDm and CID are the BehaviorSubjects' current values, which are null until set,
            // so they must be pushed before this call.
            request.SetTelegramID(SelectedSuicaIDm.Value, SelectedSuicaCid.Value, telegramId);
            var response = await _webApi.SetTransactionIDAsync(request);
            BusinessResultCode result = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (BusinessResultCodeConstants.IsSuccessCode(result))
            {
                var coordinationInfo = response?.CardList?.FirstOrDefault()?.CoordinationInfoList?.FirstOrDefault();
                // TransactionIDを記憶する
                if (coordinationInfo != null)
                {
                    // The TransactionID is published before ReturnURL. A subscriber that reacts to
                    // the new ID synchronously still finds the previous URL replayed.
                    _transactionIDForIssueID.OnNext(coordinationInfo.TransactionID);
                    // 契約解除前会誘導先URLを記憶する
                    _returnURL.OnNext(coordinationInfo.ReturnURL);
                }
            }
            return result;
        }
    }
}
