using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAVARI;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.API.NAVAUR;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Util;
using Suica.Debug.Utility;
using Suica.Model.Constants;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.Model.Recovery
{
    /// <summary>
    /// レジュームサービス.
    /// Asks the server to finish or undo a process the card did not complete, and confirms what
    /// the card access did. The card's in-station and nega states are read from the chip at the
    /// time of each request.
    /// </summary>
    public class RecoveryService : IRecoveryService
    {
        readonly IWebAPI _webAPI;
        readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecoveryService(IWebAPI webAPI, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _felicaProvider = felicaProvider;
        }

        /// <summary>
        /// レジューム申請情報登録.
        /// </summary>
        public async Task<RequestRecoveryProcessResponse> RequestRecoveryProcessAsync(string currentIdm, string currentCid)
        {
            var cardProperty = await GetCardPropertyAsync(currentCid);
            var request = new RequestRecoveryProcessRequest();
            request.AddCard(currentIdm, currentCid, cardProperty?.IsInStation ?? false, cardProperty?.IsInBulletTrainStation ?? false);
            return await _webAPI.RequestRecoveryProcessAsync(request);
        }

        /// <summary>
        /// SF次日内チャージ受取り要求処理.
        /// </summary>
        public async Task<RequestNextDaySFChargeResponse> RequestNextDaySFChargeAsync(string currentIdm, string currentCid)
        {
            var request = new RequestNextDaySFChargeRequest();
            request.AddCard(currentIdm, currentCid);
            return await _webAPI.RequestNextDaySFChargeAsync(request);
        }

        /// <summary>
        /// 発行系利用日変更要求.
        /// </summary>
        public async Task<RequestUseDateRenewResponse> RequestUseDateRenewAsync(string currentIdm, string currentCid)
        {
            var cardProperty = await GetCardPropertyAsync(currentCid);
            var request = new RequestUseDateRenewRequest();
            request.AddCard(currentIdm, currentCid, cardProperty?.IsInStation ?? false, cardProperty?.IsInBulletTrainStation ?? false);
            return await _webAPI.RequestUseDateRenewAsync(request);
        }

        /// <summary>
        /// ネガリスト登録.
        /// Reports the card's nega state as the chip holds it; true when the server accepted it.
        /// </summary>
        public async Task<bool> RegisterNegaObservable(string currentIdm, string currentCid)
        {
            var cardProperty = await GetCardPropertyAsync(currentCid);
            var request = new RegistNegaRequest();
            request.AddCard(currentIdm, currentCid, cardProperty?.NegaState ?? false);
            var response = await _webAPI.RegistNegaAsync(request);
            return WebApiUtil.Succeeded(response?.Header);
        }

        /// <summary>
        /// 処理結果照会.
        /// Retried while the server has not settled the process yet.
        /// </summary>
        public async Task<CheckSSSResultProcessResponse> CheckSSSResultProcessAsync(string idm, string cid, int businessID)
        {
            var request = new CheckSSSResultProcessRequest();
            request.AddCard(idm, cid, businessID);
            return await _webAPI.CheckSSSResultProcessWithRetryAsync(request, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
        }

        /// <summary>
        /// カード削除.
        /// The server forgets the card by its IDm.
        /// </summary>
        public async Task<DeleteCardResponse> DeleteCard(string idm, string cid)
        {
            var request = new DeleteCardRequest();
            request.AddCard(idm);
            return await _webAPI.DeleteCardAsync(request);
        }

        /// <summary>The card's properties as the chip holds them now, or null when the chip does not list it.</summary>
        private async Task<MFCCommonLibrary.Models.CardProperty> GetCardPropertyAsync(string cid)
        {
            var cardProperty = (await _felicaProvider.GetCardProperties(new List<string> { cid }))?.FirstOrDefault();
            if (cardProperty == null)
            {
                Logger.Debug($"CardProperty not found. (cid:{cid})");
            }
            return cardProperty;
        }
    }
}
