using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAVAMC;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using System.Reactive.Subjects;

namespace Suica.Model.SettlementThreeDSecure;

/// <summary>業態のパターン</summary>
public enum BusinessTypePattern
{
    /// <summary>
    /// Sent with every 3-D Secure call. With no explicit values, AddCard is 0 and PurchaseGoods is
    /// 1, so adding a member in front renumbers them.
    /// </summary>
    AddCard,
    PurchaseGoods
}

/// <summary>
/// Use case sent with the fare on each 3-D Secure call. The values run from 0 for SF to 3 for
/// EventTicket in declaration order, so reordering changes them.
/// </summary>
public enum SettlementTdsUseCase
{
    SF,
    CommuterPass,
    GreenTicket,
    EventTicket
}

/// <summary>
/// 3Dセキュアな決済にあたっての基幹情報関連の処理をハンドルするサービスインターフェース
/// </summary>
public interface ISettlementThreeDSecureService
{
    /// <summary>IssuerACSのHTML出力に当たって取得したtdsrTransID</summary>
    BehaviorSubject<string> TdsrTransID { get; }
    /// <summary>3Dセキュア本人認証処理が完了して返却されたリダイレクトURLのRESクエリパラメータに含まれるカード名義人。</summary>
    BehaviorSubject<string> CardholderName { get; }

    /// <summary>
    /// カード登録時点で3Dセキュアの必要性を判定する。
    /// </summary>
    /// <param name="idm">IDm</param>
    /// <param name="cid">CID</param>
    /// <param name="creditCard">POST時にInputStreamに格納する文字列のJSON表現。</param>
    /// <param name="useCase">3Dセキュアを用いるユースケース。enum SettlementTdsUseCaseを使用。</param>
    /// <param name="fare">3Dセキュアを使用するユースケースの料金を指定。</param>
    /// <param name="businessTypePattern">業態のパターン（クレジットカード追加か商品購入か）</param>
    Task<bool> GetSettlementTdsNecessityAsync(string idm, string cid, CheckCreditCardInfoDataRequest.CreditCard creditCard, SettlementTdsUseCase useCase, int fare, BusinessTypePattern businessTypePattern);

    /// <summary>
    /// カードブランドに応じたIssuerACSの決済画面のURLを返却する。
    /// </summary>
    /// <param name="idm">IDm</param>
    /// <param name="cid">CID</param>
    /// <param name="creditCard">POST時にInputStreamに格納する文字列のJSON表現。</param>
    /// <param name="useCase">3Dセキュアを用いるユースケース。enum SettlementTdsUseCaseを使用。</param>
    /// <param name="fare">3Dセキュアを使用するユースケースの料金を指定。</param>
    /// <param name="businessTypePattern">業態のパターン（クレジットカード登録かオンライン決済か）</param>
    /// <returns>カードブランドに応じたIssuerACSの3Dセキュア認証画面のURL</returns>
    Task<string> GetMethodUrlAsync(string idm, string cid, GetMethodUrlRequest.CreditCard creditCard, SettlementTdsUseCase useCase, int fare, BusinessTypePattern businessTypePattern);

    /// <summary>
    /// カード本人認証処理結果を取得する。
    /// </summary>
    /// <param name="idm">IDm</param>
    /// <param name="cid">CID</param>
    /// <param name="tdsrTransID">ACSへ渡される一意なID</param>
    /// <param name="creditCard">POST時にInputStreamに格納する文字列のJSON表現。</param>
    /// <param name="useCase">3Dセキュアを用いるユースケース。enum SettlementTdsUseCaseを使用。</param>
    /// <param name="fare">3Dセキュアを使用するユースケースの料金を指定。</param>
    /// <param name="businessTypePattern">業態のパターン（クレジットカード登録かオンライン決済か）</param>
    Task<bool> GetSettlementTdsResultAsync(string idm, string cid, string tdsrTransID, CheckCreditCardInfoDataRequest.CreditCard creditCard, SettlementTdsUseCase useCase, int fare, BusinessTypePattern businessTypePattern);

    /// <summary>クレジットカード1件の情報を初期化する。</summary>
    void InitCreditCardInfo();
}
