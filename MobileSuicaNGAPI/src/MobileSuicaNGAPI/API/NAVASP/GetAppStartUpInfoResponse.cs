/*
 * Parses a NAVASP01 response into a header, a StartupInfo describing what the app should show at
 * launch, and a list of other cards. Parse reads the header if present, then maps
 * payload.startupInfo onto StartupInfo through its JsonProperty names and converts each
 * payload.cardList element into an OtherCard. In StartupInfo, enum values are read as strings by
 * StringEnumConverter, and most flags are nullable so a missing key can be told apart from false.
 * ArticlesInformationListItem holds non-nullable ArticlesId and UpdateDate, which fall back to 0
 * and DateTime.MinValue when their keys are absent.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;

namespace MobileSuicaNGAPI.API.NAVASP
{
    /// <summary>
    /// 起動情報取得(APIID:NAVASP01)
    /// </summary>
    public class GetAppStartUpInfoResponse
    {
        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// 起動情報を取得、設定します。
        /// </summary>
        public StartupInfo Result { get; set; }

        /// <summary>
        /// 他カード発行確認
        /// </summary>
        public List<OtherCard> OtherIssueCardList { get; set; }

        /// <summary>
        /// JSON文字列を解析して、新しいオブジェクトを生成して返します。
        /// </summary>
        /// <param name="json">JSON文字列</param>
        public static GetAppStartUpInfoResponse Parse(string json)
        {
            // All three properties start null; each is filled only when its source key exists.
            var res = new GetAppStartUpInfoResponse();
            // Throws if the text is not valid JSON or its root is not an object.
            var obj = Newtonsoft.Json.Linq.JObject.Parse(json);

            // Without a header key, Header stays null.
            if (obj.ContainsKey("header"))
            {
                res.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // Any payload key, even a null one, enters this branch and makes OtherIssueCardList
            // non-null.
            if (obj.ContainsKey("payload"))
            {
                // Null when startupInfo is absent. An enum string that matches no eScreenID or
                // eDecisionCode member makes ToObject throw. EvdeNexLinkState keeps its initial 0
                // when the key is missing, but becomes null when the key is present with JSON
                // null.
                res.Result = obj.SelectToken("payload.startupInfo")?.ToObject<GetAppStartUpInfoResponse.StartupInfo>();

                // The server's payload.cardList is exposed as OtherIssueCardList.
                var list = new List<OtherCard>();
                // Returns null for a missing path, which fails the JArray test.
                var cardList = obj.SelectToken("payload.cardList");

                // A cardList that is not an array is skipped, leaving the list empty.
                if (cardList is JArray)
                {
                    foreach (var card in cardList as JArray)
                    {
                        // Each element is mapped through OtherCard's JsonProperty names idm and
                        // cid; keys missing from an element leave that property null.
                        list.Add(card.ToObject<OtherCard>());
                    }
                }

                // Assigned even when empty, so a present payload always yields a list.
                res.OtherIssueCardList = list;
            }

            // The result can therefore be partly filled; callers should null-check Header, Result
            // and OtherIssueCardList separately.
            return res;
        }


        /// <summary>
        /// 起動情報取得(APIID:NAVASP01)
        /// </summary>
        public class StartupInfo
        {
            /// <summary>
            /// 起動時に表示するスクリーンID
            /// </summary>
            [JsonProperty(PropertyName = "screenID"), JsonConverter(typeof(StringEnumConverter))]
            public eScreenID? ScreenID { get; set; }

            /// <summary>
            /// スクリーンへ引き渡すパラメータ
            /// </summary>
            [JsonProperty(PropertyName = "screenParam")]
            public String ScreenParam { get; set; }

            /// <summary>
            /// 判定コード
            /// </summary>
            [JsonProperty(PropertyName = "decisionCode"), JsonConverter(typeof(StringEnumConverter))]
            public eDecisionCode? DecisionCode { get; set; }

            /// <summary>
            /// ストアアプリURL
            /// </summary>
            [JsonProperty(PropertyName = "url")]
            public String Url { get; set; }

            /// <summary>
            /// バージョンアップ未実施時に表示すべきインフォメーション
            /// </summary>
            [JsonProperty(PropertyName = "screenWhenUpdateCancelled"), JsonConverter(typeof(StringEnumConverter))]
            public eScreenID? ScreenWhenUpdateCancelled { get; set; }

            /// <summary>
            /// ウォッチ一覧表示フラグ
            /// </summary>
            [JsonProperty(PropertyName = "suicaListWatchDisplayFlag")]
            public Boolean? SuicaListWatchDisplayFlag { get; set; }

            /// <summary>
            /// お知らせ情報表示フラグ
            /// </summary>
            [JsonProperty(PropertyName = "articlesDisplayFlag")]
            public Boolean? ArticlesDisplayFlag { get; set; }

            /// <summary>
            /// お知らせ情報
            /// </summary>
            [JsonProperty(PropertyName = "articlesInformation")]
            public List<ArticlesInformationListItem> ArticlesInformation { get; set; }

            /// <summary>
            /// カード追加不可フラグ
            /// </summary>
            [JsonProperty(PropertyName = "cardAddDeterFlag")]
            public Boolean? CardAddDeterFlag { get; set; }

            /// <summary>
            /// JRE-ID紐付かず状態
            /// </summary>
            [JsonProperty(PropertyName = "evdeNexLinkState")]
            public int? EvdeNexLinkState { get; set; } = 0;
        }

        /// <summary>
        /// 他カード発行確認
        /// </summary>
        public class OtherCard
        {
            /// <summary>
            /// IDm
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public String IDm { get; set; }

            /// <summary>
            /// 交通系ICカードCID
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public String Cid { get; set; }
        }


        /// <summary>
        /// お知らせ情報リストアイテム
        /// </summary>
        public class ArticlesInformationListItem
        {
            /// <summary>
            /// お知らせ情報ID
            /// </summary>
            [JsonProperty(PropertyName = "articlesId")]
            public int ArticlesId { get; set; }

            /// <summary>
            /// お知らせ情報タイトル
            /// </summary>
            [JsonProperty(PropertyName = "articlesTitle")]
            public String ArticlesTitle { get; set; }

            /// <summary>
            /// 移動先URL
            /// </summary>
            [JsonProperty(PropertyName = "articlesUrl")]
            public String ArticlesUrl { get; set; }

            /// <summary>
            /// 公開日時
            /// </summary>
            [JsonProperty(PropertyName = "updateDate")]
            public DateTime UpdateDate { get; set; }

            /// <summary>
            /// 更新通知チェックボックス
            /// </summary>
            [JsonProperty(PropertyName = "articlesCheckBoxList")]
            public List<string> ArticlesCheckBoxList { get; set; }
        }

    }
}
