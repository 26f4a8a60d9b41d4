using MobileSuicaNGAPI.API.NAKHOC;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Client.WebAPI;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.AutoChargeSetting
{
    /// <summary>
    /// オートチャージ情報サービス
    /// </summary>
    public interface IAutoChargeSettingService
    {

        /// <summary>
        /// 利用中Suicaカード情報(cardID)
        /// </summary>
        /// <value>The automatic charge setting card identifier.</value>
        ReplaySubject<string> AutoChargeSettingCardIDm { get; }
        /// <summary>
        /// CID counterpart of AutoChargeSettingCardIDm. Both, along with SettingCard and
        /// IsAutoChargeEnabled, are ReplaySubjects, so late subscribers receive earlier values. All
        /// three requests take the same idm and cid pair, despite the Observable suffix in their
        /// names, and return a Task of Unit. The judgement and amount lists are
        /// ObservableCollections, so pickers bound to them update when items are added or removed.
        /// </summary>
        ReplaySubject<string> AutoChargeSettingCardCid { get; }

        /// <summary>
        /// オートチャージ情報カード情報
        /// </summary>
        /// <value>The setting card.</value>
        ReplaySubject<GetAChargeInfoResponse.Card> SettingCard { get; }

        /// <summary>
        /// オートチャージ利用中/利用停止中
        /// </summary>
        ReplaySubject<bool> IsAutoChargeEnabled { get; }

        /// <summary>
        /// オートチャージ発動判定金額のセレクタ用リスト
        /// </summary>
        /// <value>The automatic charge judgement list.</value>
        ObservableCollection<int> AutoChargeJudgementList { get; }

        /// <summary>
        /// オートチャージ設定金額のセレクタ用リスト
        /// </summary>
        ObservableCollection<int> AutoChargeAmountList { get; }

        /// <summary>
        /// オートチャージ情報取得(01_GetAChargeInfo)
        /// </summary>
        /// <returns>The a charge information observable.</returns>
        Task<Unit> GetAChargeInfoObservable(string idm, string cid);
        /// <summary>
        /// オートチャージ登録/変更申し込み(02_RequestAChargeApply)
        /// </summary>
        /// <returns>The a charge apply observable.</returns>
        Task<Unit> RequestAChargeApplyObservable(string idm, string cid, int judgementAmount, int chargeAmount);

        /// <summary>
        /// オートチャージ利用停止申し込み(03_RequestAChargeStop)
        /// </summary>
        /// <returns>The a charge stop observable.</returns>
        Task<Unit> RequestAChargeStopObservable(string idm, string cid);
    }
}
