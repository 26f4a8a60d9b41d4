using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.Client;
using Suica.Debug.Utility;
using Suica.Model.Enum;
using Suica.Model.SearchBank;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.Utils;

namespace Suica.Model.UnReceivedCard
{
    /// <summary>
    /// 未受取Suicaの払戻（削除）サービス
    /// 端末に受け取られていないSuicaの払戻情報を取得し、払戻口座を添えて払戻（退会）を申し込む
    /// </summary>
    public class DeleteUnreceivedSuicaCardService : IDeleteUnreceivedSuicaCardService
    {
        private readonly IWebAPI _webAPI;
        private readonly ITopMenuSessionProvider _topMenuSessionProvider;

        /// <summary>
        /// Each subject holds one value and replays it to late subscribers. Initialize seeds them
        /// with null, so FirstAsync in RequestQuitRefundInfoUpload returns at once instead of
        /// waiting.
        /// </summary>
        private readonly ReplaySubject<string> _deleteCardIDm = new(1);
        private readonly ReplaySubject<string> _deleteCardCid = new(1);
        private readonly ReplaySubject<GetQuitRefundInfoUploadResponse.UserInfoStatus> _refundCardUserInfoStatus = new(1);
        private readonly ReplaySubject<GetQuitRefundInfoUploadResponse.SfRefundInfo> _refundCardSfRefundInfo = new(1);
        private readonly ReplaySubject<GetQuitRefundInfoUploadResponse.PassRefundInfo> _refundCardPassRefundInfo = new(1);
        private readonly ReplaySubject<GetQuitRefundInfoUploadResponse.GreenRefundInfo> _refundCardGreenRefundInfo = new(1);

        /// <summary>
        /// 払戻口座の入力値（IBankSearchable）
        /// </summary>
        public ReplaySubject<BankInfo> DecideBankInfo { get; } = new(1);
        public ReplaySubject<BankInfo> DecideBranchInfo { get; } = new(1);
        public ReplaySubject<int?> SelectedAccountType { get; } = new(1);
        public ReplaySubject<string> InputAccountNumber { get; } = new(1);
        public ReplaySubject<string> InputAccountLastName { get; } = new(1);
        public ReplaySubject<string> InputAccountFirstName { get; } = new(1);
        public ReplaySubject<CheckAccountInputResponse.BankAccount> DisplayBankAccountInfo { get; } = new(1);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="webAPI">WebAPIインスタンス</param>
        /// <param name="topMenuSessionProvider">未受取Suica一覧を保持するセッション</param>
        public DeleteUnreceivedSuicaCardService(IWebAPI webAPI, ITopMenuSessionProvider topMenuSessionProvider)
        {
            _webAPI = webAPI;
            _topMenuSessionProvider = topMenuSessionProvider;
            // Seeding here also lets RefundBankAccount, a CombineLatest over six subjects, emit
            // from the start; it would emit nothing until each subject had a value.
            Initialize();
        }

        /// <summary>
        /// AsObservable keeps subscribers from pushing values, so only this service sets the card.
        /// </summary>
        public IObservable<string> DeleteCardIDm => _deleteCardIDm.AsObservable();
        public IObservable<string> DeleteCardCid => _deleteCardCid.AsObservable();

        /// <summary>
        /// 口座名称（入力確認で得た口座名義）
        /// </summary>
        public IObservable<CheckAccountInputResponse.BankAccount> BankAccountName => DisplayBankAccountInfo.AsObservable();

        /// <summary>
        /// 払戻申込みに添える口座：入力された金融機関・支店・種別・番号・名義
        /// </summary>
        public IObservable<RequestQuitRefundInfoUploadRequest.BankAccount> RefundBankAccount =>
            Observable.CombineLatest(DecideBankInfo, DecideBranchInfo, SelectedAccountType, InputAccountNumber, InputAccountLastName, InputAccountFirstName,
                (bank, branch, type, number, lastName, firstName) => bank == null || branch == null || string.IsNullOrEmpty(number)
                    ? null
                    : new RequestQuitRefundInfoUploadRequest.BankAccount
                    {
                        BankCode = bank.Code,
                        BranchCode = branch.Code,
                        AccountType = type,
                        AccountNumber = number,
                        AccountLastName = lastName,
                        AccountFirstName = firstName,
                    });

        public IObservable<GetQuitRefundInfoUploadResponse.UserInfoStatus> RefundCardUserInfoStatus => _refundCardUserInfoStatus.AsObservable();
        public IObservable<GetQuitRefundInfoUploadResponse.SfRefundInfo> RefundCardSfRefundInfo => _refundCardSfRefundInfo.AsObservable();
        public IObservable<GetQuitRefundInfoUploadResponse.PassRefundInfo> RefundCardPassRefundInfo => _refundCardPassRefundInfo.AsObservable();
        public IObservable<GetQuitRefundInfoUploadResponse.GreenRefundInfo> RefundCardGreenRefundInfo => _refundCardGreenRefundInfo.AsObservable();

        /// <summary>
        /// SF払戻情報欄を表示するかどうか：表示状態が非表示でないとき
        /// </summary>
        public IObservable<bool> IsShowSfRefund => _refundCardUserInfoStatus.Select(s =>
            s != null && s.SfValueDisplayStatus != GetQuitRefundInfoUploadResponse.eSfValueDisplayStatus.SfNonDisplay);

        /// <summary>
        /// 保持している対象カード・払戻情報・口座入力を消去する
        /// </summary>
        public void Initialize()
        {
            // Pushing null, rather than leaving the subjects empty, means subscribers see the
            // cleared state: IsShowSfRefund turns false and RefundBankAccount goes back to null.
            _deleteCardIDm.OnNext(null);
            _deleteCardCid.OnNext(null);
            _refundCardUserInfoStatus.OnNext(null);
            _refundCardSfRefundInfo.OnNext(null);
            _refundCardPassRefundInfo.OnNext(null);
            _refundCardGreenRefundInfo.OnNext(null);
            // RefundBankAccount stays null until bank, branch and a non-empty account number are
            // set; account type and names may still be null.
            DecideBankInfo.OnNext(null);
            DecideBranchInfo.OnNext(null);
            SelectedAccountType.OnNext(null);
            InputAccountNumber.OnNext(null);
            InputAccountLastName.OnNext(null);
            InputAccountFirstName.OnNext(null);
            DisplayBankAccountInfo.OnNext(null);
        }

        /// <summary>
        /// JRE意志確認グループ｜利用者取得情報(回収時)
        /// 対象の未受取Suicaを記憶し、その払戻情報を取得して保持する
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">CID</param>
        public async Task<GetQuitRefundInfoUploadResponse> GetQuitRefundInfoUploadAsync(string idm, string cid)
        {
            // The card is stored before the request, so it stays chosen even when the fetch fails
            // or throws.
            _deleteCardIDm.OnNext(idm);
            _deleteCardCid.OnNext(cid);

            var request = new GetQuitRefundInfoUploadRequest();
            // The user number comes from the session's unreceived list, and is 0 when the Cid is
            // not in it.
            request.AddCard(idm, cid, UserNumberOf(cid), null);
            // The result code is not checked here; the caller gets the whole response.
            var response = await _webAPI.GetQuitRefundInfoUploadAsync(request);

            // The server answers for the one card asked, so the first entry is that card's.
            var card = response?.CardList?.FirstOrDefault();
            if (card != null)
            {
                _refundCardUserInfoStatus.OnNext(card.UserInfoStatus);
                _refundCardSfRefundInfo.OnNext(card.SfRefundInfo);
                _refundCardPassRefundInfo.OnNext(card.PassRefundInfo);
                _refundCardGreenRefundInfo.OnNext(card.GreenRefundInfo);
            }
            else
            {
                // Refund info from any earlier call is kept as it was.
                Logger.Debug("GetQuitRefundInfoUpload: the response holds no card.");
            }
            return response;
        }

        /// <summary>
        /// JRE意志確認グループ｜本人情報(回収時)
        /// 取得した払戻額と、口座入力が求められたときは入力された口座を添えて払戻を申し込む
        /// </summary>
        public IObservable<BusinessResultCode> RequestQuitRefundInfoUpload() => Observable.FromAsync(async () =>
        {
            // Each read gives the value held now, which is null when nothing has been fetched
            // since Initialize.
            var idm = await _deleteCardIDm.FirstAsync();
            var cid = await _deleteCardCid.FirstAsync();
            var status = await _refundCardUserInfoStatus.FirstAsync();
            var sf = await _refundCardSfRefundInfo.FirstAsync();
            var pass = await _refundCardPassRefundInfo.FirstAsync();
            var green = await _refundCardGreenRefundInfo.FirstAsync();

            // Missing refund contents send a null fee and a null amount.
            var refundInfo = new RequestQuitRefundInfoUploadRequest.RefundInfo
            {
                SfRefundFee = sf?.Contents?.RefundFee,
                SfRefundAmount = sf?.Contents?.RefundAmount,
                PassRefundFee = pass?.Contents?.RefundFee,
                PassRefundAmount = pass?.Contents?.RefundAmount,
                GreenRefundFee = green?.Contents?.RefundFee,
                GreenRefundAmount = green?.Contents?.RefundAmount,
            };
            // The account is sent only when the status asks for account input. In that case an
            // incomplete entry sends null; otherwise any entered account is left out.
            var bankAccount = status?.BankAccountInput == true ? await RefundBankAccount.FirstAsync() : null;

            var request = new RequestQuitRefundInfoUploadRequest();
            request.AddCard(idm, cid, UserNumberOf(cid), null, refundInfo, bankAccount);
            // FromAsync runs this body once per subscription, so every subscriber sends its own
            // refund request.
            var response = await _webAPI.RequestQuitRefundInfoUploadAsync(request);
            // The flow's screens stay subscribed to the values held here; a new flow takes a new instance (withInit).
            return BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
        });

        /// <summary>
        /// 未受取Suica一覧（セッションが保持する）にある、そのカードの利用者番号
        /// </summary>
        private int UserNumberOf(string cid) =>
            _topMenuSessionProvider.GetUnreceivedSuicaCardProvider().UnreceivedCardList
                .FirstOrDefault(c => c.Cid == cid)?.UserInfo?.UserNumber ?? 0;
    }
}
