using MobileSuicaNGAPI.API.NAKAEN;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using static MobileSuicaNGAPI.API.NAKAEN.RegistUserInfoTempProcessRequest;

namespace Suica.Model.NewIssueSuica
{
    /// <summary>
    /// Service for buying a commuter pass while a new Suica is issued. Its state is held in
    /// ReplaySubjects, so a subscriber that attaches later still receives values pushed earlier.
    /// PurchaseNew reports only success as a bool, while the temporary registration returns the
    /// full response, and checkMode stays null when omitted.
    /// </summary>
    public interface INewIssueCommuterPassService
    {

        /// <summary>
        /// 新規発行利用者情報登録支払方法保持モード.
        /// </summary>
        ReplaySubject<eSettlementMode> SelectSettlementSubject { get; }

        /// <summary>
        /// Suica名保持.
        /// </summary>
        ReplaySubject<string> SuicaName { get; }

        /// <summary>
        /// Suica新規発行定期購入 実施処理.
        /// </summary>
        /// <param name="idm">IDm.</param>
        /// <param name="cid">CID.</param>
        /// <param name="passRouteInfo">購入区間.</param>
        /// <param name="isOffPeak">オフピーク定期フラグ.</param>
        /// <returns>購入成否.</returns>
        Task<bool> PurchaseNew(string idm, string cid, List<string> passRouteInfo, bool isOffPeak);

        /// <summary>
        /// 新規発行利用者情報登録（仮発行）
        /// </summary>
        /// <returns>処理結果.</returns>
        Task<RegistUserInfoTempProcessResponse> RequestRegisterUserInfoTempProcessAsync(bool isOffPeak, bool? checkMode = null);

        /// <summary>
        /// 発行SUICAカードのCID.
        /// </summary>
        ReplaySubject<string> IssuedSuicaCardCid { get; }

        /// <summary>
        /// 発行SUICAカードのIDm.
        /// </summary>
        ReplaySubject<string> IssuedSuicaCardIdm { get; }

        /// <summary>
        /// googlePayのトークン情報.
        /// </summary>
        ReplaySubject<string> GooglePayTokenSubject { get; }
    }
}
