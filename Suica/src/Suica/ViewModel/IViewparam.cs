using MobileSuicaNGAPI.API.NAKHGR;

namespace Suica.ViewModel;

/// <summary>
/// エラーメッセージの要求および判定可否表示、グリンチケット購入、表示、プレビューなどの画面表示をもつ画面（以降向けインターフェース）
/// </summary>
public interface IGreenTicketViewParam
{
    /// <summary>
    /// グリンチケットの表示方式
    /// （購入画面、表示画面、プレビュー表示）
    /// </summary>
    public GreenTicketDisplayType GreenTicketViewType { get; set; }

    /// <summary>
    /// グリーン券の利用可否
    /// </summary>
    public bool Purchasable { get; }

    /// <summary>
    /// トップページからの遷移
    /// </summary>
    public bool FromTopFlag { get; set; }

    /// <summary>
    /// 8.5.40	E・特急券購入可否判定
    /// API(MorPut)レスポンス結果[98005303：情報取得不可)
    /// </summary>
    public string ErrorMessage { get; }

    /// <summary>
    /// 取得情報の格納
    /// </summary>
    /// <param name="response">取得したレスポンス</param>
    /// <returns>成功はtrue、失敗はfalse</returns>
    public bool SetCheckGreenConditionResponse(CheckGreenConditionResponse response);     
}
/// <summary>
/// グリーン券の表示方式
/// </summary>
public enum GreenTicketDisplayType
{
    /// <summary>
    /// 購入画面（CheckGreenConditionResponseにブランクか）
    /// </summary>
    BuyTicket,

    /// <summary>
    /// 購入内容表示画面（CheckGreenConditionResponseに値があるかの場合）
    /// </summary>
    DisplayTicket,

    /// <summary>
    /// プレビュー表示画面（運賃計算結果リクエストの判定※）
    /// </summary>
    PresentList
}
