
/*
 * Keeps one static, settable result that any caller can read or replace.
 */
namespace Suica.Model.Charge;

public static class LatestChargeResultProvider
{
    /// <summary>
    /// 最新のチャージ結果
    /// </summary>
    public static ChargeResultEntity LatestChargeResultEntity { get; set; }
}
