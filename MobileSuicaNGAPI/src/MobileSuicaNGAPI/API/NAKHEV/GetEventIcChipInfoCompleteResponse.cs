/*
 * Reads the NAKHEV07 reply and keeps only its header; any payload in the JSON is not read. Parse
 * fails with a Json.NET exception when the text is not a JSON object.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHEV
{
    /// <summary>
    /// 取得完了-イベントICチップ情報 Response
    /// </summary>
    public class GetEventIcChipInfoCompleteResponse
    {
        #region プロパティ

        /// <summary>
        /// ヘッダ部（クライアント情報）
        /// </summary>
        public CommonResponseHeader Header { get; set; }
        #endregion

        #region メソッド
        /// <summary>
        /// Json文字列解析
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static GetEventIcChipInfoCompleteResponse Parse(string json)
        {
            GetEventIcChipInfoCompleteResponse response = new GetEventIcChipInfoCompleteResponse();

            JObject root = JObject.Parse(json);

            // Without a header key, Header stays null, so callers must check it before use.
            if (root.ContainsKey("header"))
            {
                response.Header = root["header"].ToObject<CommonResponseHeader>();
            }

            return response;
        }

        #endregion
    }
}
