using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHGR;
using Suica.Model.Enum;
using Suica.Model.SearchStation;
using System;
using System.Threading.Tasks;

namespace Suica.Model.GreenTicket
{
    /// <summary>
    /// Purchase state lives in subjects. A ReplaySubject replays what was pushed to each new
    /// subscriber, and callers can only read the IObservable members. SettlementInfoMode is
    /// nullable, so "nothing pushed" and "null pushed" are different states.
    /// </summary>
    public interface IBuyNewGreenTicketService : IGreenStationSearchable
    {
        /// <summary>
        /// 購入よくみる情報
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<string> DecidedDeparture { get; }

        /// <summary>
        /// 購入よくみる情報
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<string> DecidedArrival { get; }

        /// <summary>
        /// 質問など使用するSuica割り当て
        /// </summary>
        IObservable<string> CurrentSuicaCardIdm { get; }

        /// <summary>
        /// 質問など使用するSuica割り当て
        /// </summary>
        IObservable<string> CurrentSuicaCardCid { get; }

        /// <summary>
        /// 緑の窓口のフロー（新規・よくみる区間・配布履歴
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<PurchaseGreenWay> PurchaseGreenWay { get; }

        /// <summary>
        /// 取得した条件情報
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<GetGreenFareResponse.Condition> ConditionSubject { get; }

        /// <summary>
        /// 取得した券面情報
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<GetGreenFareResponse.TicketFace> TicketFaceSubject { get; }

        /// <summary>
        /// SF利用情報の決済支払い方法
        /// GetGreenFareResponse.SettlementInfoと同一内容
        /// 「緑の窓口ご利用開始」押下で関係ないため問題なし
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<RequestGreenPurchaseRequest.eSettlementInfoMode?> SettlementInfoMode { get; }

        /// <summary>
        /// 選択されたSuicaに登録されているクレジットカード情報
        /// </summary>
        IObservable<GetSuicaCardInfoResponse.UserInfoCreditCard> SelectedSuicaRegisteringCreditCard { get; }


        /// <summary>
        /// Gooleアカウントが登録されているか
        /// </summary>
        IObservable<bool> CanPurchaseByGPay { get; }

        /// <summary>
        /// クレジットカードが登録されているか
        /// </summary>
        IObservable<bool> CanPurchaseByCreditCard { get; }

        /// <summary>
        /// 初期購入時の取得
        /// </summary>
        Task<BusinessResultCode> GetGreenFareAsync();

        /// <summary>
        /// 購入
        /// </summary>
        Task<BusinessResultCode> PurchaseGreenTicket(string token, string tdsrTransId);

        /// <summary>
        /// 購入処理で会員ステータスをWillに変更する
        /// </summary>
        Task CheckModeGreenTicket();
        /// <summary>
        /// The ReplaySubject members keep replaying values already pushed, so a new purchase flow
        /// starts from whatever state this leaves behind.
        /// </summary>
        void Initialize();

        /// <summary>
        /// １．出場駅・入場駅を入れ替える処理
        /// 入場駅、出場駅、入場駅（会員見通し確認後）、出場駅（会員見通し確認後）の文字列を入替する
        /// 会員種別がWillの場合、輸送サービス算出結果（運賃種別）を条件として、
        /// CheckModeGreenTicket()を再実行し会員種別を判定しなおす
        /// </summary>
        Task SwitchInputtedStationsAsync();
    }

    /// <summary>
    /// New is 0, Favorite is 1 and History is 2. The PurchaseGreenWay subject carries one of these
    /// to pick the flow.
    /// </summary>
    public enum PurchaseGreenWay
    {
        /// <summary>
        /// 緑の窓口配布指定から来た場合
        /// </summary>
        New,

        /// <summary>
        /// よくみる区間は指定して改札を通過とした場合
        /// </summary>
        Favorite,
        /// <summary>
        /// This is the third flow named in the PurchaseGreenWay property comment, the distribution
        /// history.
        /// </summary>
        History,
    }
}
