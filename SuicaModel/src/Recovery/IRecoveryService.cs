using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAVARI;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.API.NAVAUR;
using System.Threading.Tasks;

namespace Suica.Model.Recovery
{
    /// <summary>
    /// レジュームサービスインターフェース.
    /// </summary>
    public interface IRecoveryService
    {
        /// <summary>
        /// レジューム申請情報登録.
        /// </summary>
        /// <param name="currentIdm">IDm.</param>
        /// <param name="currentCid">CID.</param>
        /// <returns>処理結果.</returns>
        Task<RequestRecoveryProcessResponse> RequestRecoveryProcessAsync(string currentIdm, string currentCid);

        /// <summary>
        /// SF次日内チャージ受取り要求処理.
        /// </summary>
        /// <param name="currentIdm">IDm.</param>
        /// <param name="currentCid">CID.</param>
        /// <returns>処理結果.</returns>
        Task<RequestNextDaySFChargeResponse> RequestNextDaySFChargeAsync(string currentIdm, string currentCid);

        /// <summary>
        /// 発行系利用日変更要求.
        /// </summary>
        /// <param name="currentIdm">IDm.</param>
        /// <param name="currentCid">CID.</param>
        /// <returns> 処理結果</returns>
        Task<RequestUseDateRenewResponse> RequestUseDateRenewAsync(string currentIdm, string currentCid);

        /// <summary>
        /// ネガリスト登録.
        /// </summary>
        /// <param name="currentIdm">IDm.</param>
        /// <param name="currentCid">CID.</param>
        /// <returns>処理成否.</returns>
        Task<bool> RegisterNegaObservable(string currentIdm, string currentCid);
        /// <summary>
        /// 処理結果照会.
        /// </summary>
        /// <param name="idm">IDm.</param>
        /// <param name="cid">CID.</param>
        /// <param name="businessID">業務ID.</param>
        /// <returns>処理結果.</returns>
        Task<CheckSSSResultProcessResponse> CheckSSSResultProcessAsync(string idm, string cid, int businessID);

        /// <summary>
        /// カード削除.
        /// </summary>
        /// <param name="idm">Idm.</param>
        /// <param name="cid">Cid.</param>
        /// <returns> レスポンス </returns>
        Task<DeleteCardResponse> DeleteCard(string idm, string cid);
    }
}
