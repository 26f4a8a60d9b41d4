/*
 * Three card judgement outcomes, numbered 0, 1 and 2 by declaration order, so reordering them
 * changes their values.
 */
using MobileSuicaNGAPI.API.Common;


using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NAVASP
{
    /// <summary>
    /// カードの判定結果
    /// </summary>
    public enum eJudgeCardResult
    {
        migrateCard,            // カード移行
        deleteLegacyCard,       // カード削除
        unfinishedCard          // 未完了カード
    }
}
