/*
 * Keeps the latest optimistic-lock value for each card, keyed by IDm, in two lists filled from two
 * different card-list responses. SetOptimist replaces a list from a fresh response, UpdateOptimist
 * overwrites one card's value after a reply that carries a new one, and GetOptimist looks the
 * value up for a request. The request header's ApiID and BusinessType, joined together, pick the
 * list: each checklist names the services that use its list, and the two checklists share no
 * entry. Until SetOptimist has run, lookups find nothing and updates change nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAVAMC;
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Interfaces;

namespace MobileSuicaNGAPI.Util
{
    public class OptimistContainer
    {
        /// <summary>
        /// One card's entry: IDm is fixed, while Optimist is replaced in place by UpdateOptimist.
        /// </summary>
        public class OptimistInfo
        {
            public string IDm { get; }
            public string Optimist { get; set; }

            public OptimistInfo(string idm, string optimist)
            {
                IDm = idm;
                Optimist = optimist;
            }
        }

        const string TAG = "OptimistContainer";

        ILogger _logger;

        /// <summary>
        /// Null until the matching SetOptimist runs, and reset to null when a response has no card
        /// list.
        /// </summary>
        List<OptimistInfo> _NAIQCI01_OptimistInfoList;
        List<OptimistInfo> _NAVAMC01_OptimistInfoList;

        /// <summary>
        /// Service IDs that read and update values in the NAIQCI01 list; both update and lookup
        /// ignore this list for a service not named here.
        /// </summary>
        List<string> _NAIQCI01_CheckList = new List<string>()
        {
            // ICカード一覧照会・ICカード詳細照会
            "NAKAMD0201", "NAKAMD0202", "NAKAMD0203", "NAKAMD0204", "NAKAMD0205",
            // ICカード登録情報表示
            "NAKAMD0211",
            // ICカード紐付け
            "NAKAMD0221", "NAKAMD0222",
            // ICカード紐付け解除
            "NAKAMD0231",
            // ICカード初期化
            "NAKAMD0301", "NAKAMD0302",
            // ICカード解約
            "NAKAMD0311",

            // 充当条件ルール確認
            "NAKAQT0301",

            // チャージ
            "NAKHTK0100", "NAKHTK0301", "NAKHTK0303", "NAKHTK0304", "NAKHTK0305",
            "NAKHTK0306", "NAKHTK0308", "NAKHTK0607", "NAKHTK0700", "NAKHTK0801",
            "NAKHTK0803", "NAKHTK0804", "NAKHTK0805", "NAKHTK0820",

            // 券売機連携キー発行
            "NAKHEV0100", "NAKHEV0201",

            // 券売機向けチャージ
            "NAKHEV0202", "NAKHEV0300", "NAKHEV0400", "NAKHEV0500",

            // 券売機向け購買(EMV)
            "NAKHEV0600",

            // 券売機向け購買(FeliCa)
            "NAKHEV0700",
        };

        List<string> _NAVAMC01_CheckList = new List<string>()
        {
            // 利用履歴明細表示
            "NAKAQT0801",

            // 定期券会計確認照会
            "NAVAMC0200"
        };

        /// <summary>
        /// OptimistContainerを生成する
        /// </summary>
        /// <param name="logger">ロガー</param>
        public OptimistContainer(ILogger logger=null)
        {
            _logger = logger;
        }

        /// <summary>
        /// NAIQCI01用の楽観ロックIDをセット
        /// </summary>
        /// <param name="response">応答</param>
        public void SetOptimist(GetSuicaCardInfoResponse response)
        {
            // Replaces the whole list and drops earlier updates; a card without concurrency info
            // gets a null value.
            _NAIQCI01_OptimistInfoList = response?.CardList?.Select(card => new OptimistInfo(card.IDm, card.ConcurrencyControlInfo?.Optimist)).ToList();

            _NAIQCI01_OptimistInfoList?.ForEach((info) => 
            {
                OutputLog($"SetOptimist - (idm:{info.IDm}, optimist:{info.Optimist})");
            });
        }

        /// <summary>
        /// NAVAMC01用の楽観ロックIDをセット
        /// </summary>
        /// <param name="response">応答</param>
        public void SetOptimist(GetBeforeChgCardInfoResponse response)
        {
            // Same as the NAIQCI01 overload, except that the value comes from each card's user
            // info group.
            _NAVAMC01_OptimistInfoList = response?.CardList?.Select(card => new OptimistInfo(card.IDm, card.UserInfo?.Group?.Optimist)).ToList();

            _NAVAMC01_OptimistInfoList?.ForEach((info) => 
            {
                OutputLog($"SetOptimist - (idm:{info.IDm}, optimist:{info.Optimist})");
            });
        }

        /// <summary>
        /// 楽観ロックIDを更新
        /// </summary>
        /// <param name="requestHeader">共通リクエストヘッダ</param>
        /// <param name="responseHeader">共通レスポンスヘッダ</param>
        /// <param name="idm">IDm</param>
        public void UpdateOptimist(CommonRequestHeader requestHeader, CommonResponseHeader responseHeader, string idm)
        {
            // Both headers must be non-null here, even when the method then returns early. The
            // joined string must equal a checklist entry exactly; for example, a joined
            // "NAVAMC0200" selects only the NAVAMC01 list.
            var serviceId = requestHeader.ApiID + requestHeader.BusinessType;
            var optimist = responseHeader.Optimist;

            // An empty IDm, or a reply without a new value, leaves the stored value unchanged.
            if(string.IsNullOrEmpty(idm)) { return; }
            if(string.IsNullOrEmpty(optimist)) { return; }

            // NAIQCI01用の楽観ロックIDを更新
            if(_NAIQCI01_CheckList.Contains(serviceId))
            {
                // If a list holds duplicate IDm values, only the first match is changed; a card
                // missing from the list is skipped without a log.
                var info = _NAIQCI01_OptimistInfoList?.FirstOrDefault(i => string.Compare(i.IDm, idm) == 0);
                if(info != null)
                {
                    info.Optimist = responseHeader.Optimist;
                    OutputLog($"UpdateOptimist - (serviceId:{serviceId}, idm:{info.IDm}, optimist:{info.Optimist})");
                }    
            }
         
            // NAVAMC01用の楽観ロックIDを更新
            if(_NAVAMC01_CheckList.Contains(serviceId))
            {
                var info = _NAVAMC01_OptimistInfoList?.FirstOrDefault(i => string.Compare(i.IDm, idm) == 0);
                if(info != null)
                {
                    info.Optimist = responseHeader.Optimist;
                    OutputLog($"UpdateOptimist - (serviceId:{serviceId}, idm:{info.IDm}, optimist:{info.Optimist})");
                }      
            }
        }

        /// <summary>
        /// 楽観ロックIDを取得
        /// </summary>
        /// <param name="requestHeader">共通リクエストヘッダ</param>
        /// <param name="idm">IDm</param>
        public string GetOptimist(CommonRequestHeader requestHeader, string idm)
        {
            // The NAIQCI01 list is checked first, but since no service ID is in both checklists,
            // at most one branch can match.
            var serviceId = requestHeader.ApiID + requestHeader.BusinessType;
         
            // NAIQCI01用の楽観ロックIDを返却
            if(_NAIQCI01_CheckList.Contains(serviceId))
            {
                var info = _NAIQCI01_OptimistInfoList?.FirstOrDefault(i => string.Compare(i.IDm, idm) == 0);
                if(info != null)
                {
                    OutputLog($"GetOptimist - (serviceId:{serviceId}, idm:{info.IDm}, optimist:{info.Optimist})");
                    return info.Optimist;
                }
            }

            // NAVAMC01用の楽観ロックIDを返却
            if(_NAVAMC01_CheckList.Contains(serviceId))
            {
                var info = _NAVAMC01_OptimistInfoList?.FirstOrDefault(i => string.Compare(i.IDm, idm) == 0);
                if(info != null)
                {
                    OutputLog($"GetOptimist - (serviceId:{serviceId}, idm:{info.IDm}, optimist:{info.Optimist})");
                    return info.Optimist;
                }
            }

            // Reached when the service uses neither list, the list is still unset, or no card
            // matches; the caller gets null.
            OutputLog($"GetOptimist - not found. (serviceId:{serviceId}, idm:{idm})");

            return null;
        }

        private void OutputLog(string message)
        {
            // Logging is skipped entirely when no logger was supplied.
            _logger?.Debug(TAG, message);
        }
    }
}
