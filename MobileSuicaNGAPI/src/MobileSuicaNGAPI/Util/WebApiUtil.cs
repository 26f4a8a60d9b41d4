/*
 * Checks the result code in a Web API response header and turns a failure into a WebApiException.
 * The failure test is either the default success check or a predicate supplied by the caller.
 */
using System;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Exceptions;

namespace MobileSuicaNGAPI.Util
{
    /// <summary>
    /// WebAPIユーティリティ
    /// </summary>
    public static class WebApiUtil
    {
        /// <summary>
        /// 成功ステータスコードか
        /// </summary>
        /// <param name="header">応答ヘッダ</param>
        /// <returns>応答ヘッダがnullの場合false</returns>
        public static bool Succeeded(CommonResponseHeader header)
        {
            if(header == null) { return false; }

            // Only the exact code "0000" counts as success; any other code, including null, is a
            // failure.
            return string.Compare(header.ResultCode, "0000") == 0;
        }

        /// <summary>
        /// SSS通信エラーかどうか
        /// </summary>
        /// <param name="header">応答ヘッダ</param>
        /// <returns>応答ヘッダがnullの場合false</returns>
        /// <remarks>
        /// 基本的に成功時同様の処理を行うが、WebAPIレベルのエラー(SSS通信エラー)の場合は成功時と同様ではなく、特別な処理(再送処理など)をさせる。
        /// </remarks>
        public static bool CheckSSSError(CommonResponseHeader header)
        {
            if(header == null) { return false; }

            // True only for "9305"; such a header also fails Succeeded, so ThrowIfError without a
            // predicate throws for it.
            return string.Compare(header.ResultCode, "9305") == 0;
        }

        /// <summary>
        /// エラーかどうか
        /// </summary>
        /// <param name="header">応答ヘッダ</param>
        /// <param name="isError">任意のエラー判定</param>
        public static void ThrowIfError(CommonResponseHeader header, Func<CommonResponseHeader, bool> isError = null)
        {
            // A supplied predicate replaces the success test entirely; for example, with
            // CheckSSSError as the predicate, only "9305" throws, and any other code passes.
            if(isError != null)
            {
                if(isError(header))
                {
                    // Always the base WebApiException rather than a subtype; it carries the
                    // header's code, message ID and message.
                    throw new WebApiException(header);
                }
            }
            else
            {
                if(!Succeeded(header))
                {
                    throw new WebApiException(header);
                }
            }
        }

        /// <summary>
        /// エラーかどうか
        /// </summary>
        /// <param name="header">応答ヘッダ</param>
        /// <param name="isErrorAsync">任意のエラー判定</param>
        public static async Task ThrowIfErrorAsync(CommonResponseHeader header, Func<CommonResponseHeader, Task<bool>> isErrorAsync = null)
        {
            // Follows the same rules as ThrowIfError, except that the predicate is awaited before
            // deciding.
            if(isErrorAsync != null)
            {
                if(await isErrorAsync(header))
                {
                    throw new WebApiException(header);
                }
            }
            else
            {
                if(!Succeeded(header))
                {
                    throw new WebApiException(header);
                }
            }
        }
    }
}
