/*
 * Holds card data for web requests, and a service that runs the settlement web calls and publishes
 * their results as observable state for UI bindings. GetSfSettlementInfoAsync fetches info for one
 * card, keeps the matching card entry, refills three observable collections and pushes the info
 * into a one-item replay subject. RequestSfSettlementAsync reads the card's transit balance from
 * the FeliCa provider and sends the settlement request. It then reads Price, republishes the
 * balance and writes the response's linkage data to the card through CardAccess.
 * ReloadTransitBalanceAsync republishes the balance on its own, and CheckSSSResultProcessAsync
 * wraps a retried web call.
 */
using SimpleInjector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Suica.Debug.Utility;
using MobileSuicaNGAPI.API.NASPSE;
using MobileSuicaNGAPI.Client;
using Suica.Model.ApplicationStates;
using MFCCommonLibrary.Interfaces;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.Constants;
using System.Collections.ObjectModel;
using MobileSuicaNGAPI.API.NACMSB;
using MFCCommonLibrary.Models;

namespace Suica.Model.NetPayment
{
    #region Model Classes

    /// <summary>
    /// Identifies the card whose settlement information GetSfSettlementInfoAsync requests and
    /// matches in the response.
    /// </summary>
    public class NetPaymentCard
    {
        public string IDm { get; set; }
        public string Cid { get; set; }
    }

    /// <summary>
    /// Input to RequestSfSettlementAsync, which overwrites SfBalance with the balance read from the
    /// card.
    /// </summary>
    public class SettlementCard
    {
        public string IDm { get; set; }
        public string Cid { get; set; }
        public int SettlementID { get; set; }
        public int SfBalance { get; set; }
    }

    public class SSSResultProcessCard
    {
        public string IDm { get; set; }
        public string Cid { get; set; }
        public int BusinessID { get; set; }
    }
    #endregion

    #region Service
    /// <summary>
    /// Class to centralize essential properties for the NetPayment feature.
    /// </summary>
    public class NetPaymentService : INetPaymentService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;
        /// <summary>
        /// Buffer size 1 means a late subscriber gets only the most recent settlement info.
        /// </summary>
        public ReplaySubject<GetSfSettlementInfoResponse.SfSettlementInfo> SfSettlementInfo { get; } = new ReplaySubject<GetSfSettlementInfoResponse.SfSettlementInfo>(1);
        public ObservableCollection<GetSfSettlementInfoResponse.UnpaidList> NetPaymentUnpaidItem { get; } = new ObservableCollection<GetSfSettlementInfoResponse.UnpaidList>();
        public ObservableCollection<GetSfSettlementInfoResponse.PaidList> NetPaymentPaidItem { get; } = new ObservableCollection<GetSfSettlementInfoResponse.PaidList>();
        public ObservableCollection<GetSfSettlementInfoResponse.ExpiredList> NetPaymentExpiredItem { get; } = new ObservableCollection<GetSfSettlementInfoResponse.ExpiredList>();
        public List<CheckSSSResultProcessResponse.Card> SSSResultProcessCardList { get; } = new List<CheckSSSResultProcessResponse.Card>();
        /// <summary>
        /// Published after a settlement and on reload, always from a fresh card read, with 0 when
        /// no card is returned.
        /// </summary>
        public BehaviorSubject<decimal> TransitBalance { get; } = new BehaviorSubject<decimal>(decimal.Zero);
        /// <summary>
        /// Must still yield a value when RequestSfSettlementAsync reads it after the settlement
        /// request, or that method throws.
        /// </summary>
        public BehaviorSubject<decimal> Price { get; } = new BehaviorSubject<decimal>(decimal.Zero);
        public BehaviorSubject<string> SelectedItemIndexKey { get; } = new BehaviorSubject<string>("");
        public BehaviorSubject<int> NetPaymentBusinessID { get; } = new BehaviorSubject<int>(0);

        public NetPaymentService(IWebAPI webAPI, IAppStateService appStateService,
            IFelicaProvider felicaProvider, IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
        }
        /// <summary>
        /// Get the NetPayment's selected IDm directly from the service.
        /// The MembershipMenu centralizes the NetPayment's selected Suica
        /// </summary>
        public ReplaySubject<string> CurrentNetPaymentIDm => _membershipMenuSelectedSuicaCardService.SelectedSuicaIDm;
        /// <summary>
        /// Get the NetPayment's selected Cid directly from the service.
        /// The MembershipMenu centralizes the NetPayment's selected Suica
        /// </summary>
        public ReplaySubject<string> CurrentNetPaymentCid => _membershipMenuSelectedSuicaCardService.SelectedSuicaCid; 
        public CheckSSSResultProcessResponse.SfSettlementCompleteInfo SfSettlementCompleteInfoWhenRecovered { get; set; }
        public DisplayTabMode DisplayTabMode { get; set; }

        /// <summary>
        /// Implementation of the API for requesting settlement information.
        /// </summary>
        public async Task<GetSfSettlementInfoResponse> GetSfSettlementInfoAsync(NetPaymentCard cards)
        {
            var request = new GetSfSettlementInfoRequest();
            request.AddCard(cards.IDm, cards.Cid);
            request.AddTarget(GetSfSettlementInfoRequest.eTarget.all);
            var result = await _webAPI.GetSfSettlementInfoAsync(request);
            // Both Cid and IDm must match; a null result, a null CardList or no match all end in
            // the exception below.
            var card = result?.CardList?.FirstOrDefault(c => c.Cid == cards.Cid && c.IDm == cards.IDm);

            if (card == null)
            {
                Logger.Debug("Required value cardList is null");
                throw new Exception("Required value cardList is null");
            }

            var sfSettlementInfo = card.SfSettlementInfo;

            // The lists are cleared before the null check, so a card without settlement info
            // leaves all three empty while SfSettlementInfo keeps replaying its previous value.
            NetPaymentUnpaidItem.Clear();
            NetPaymentPaidItem.Clear();
            NetPaymentExpiredItem.Clear();

            if(sfSettlementInfo != null)
            {
                SfSettlementInfo.OnNext(sfSettlementInfo);

                // Each list is copied item by item into the bound collection, and a null list
                // simply adds nothing.
                sfSettlementInfo.UnpaidList?.ForEach(s => NetPaymentUnpaidItem.Add(s));
                sfSettlementInfo.PaidList?.ForEach(s => NetPaymentPaidItem.Add(s));
                sfSettlementInfo.ExpiredList?.ForEach(s => NetPaymentExpiredItem.Add(s));
            }
            
            // Returns the whole response, not only the matched card.
            return result;
        }

        /// <summary>
        /// Implementation of the API for requesting settlement.
        /// </summary>
        public async Task<RequestSfSettlementResponse> RequestSfSettlementAsync(SettlementCard settlementCard)
        {

            // Only the first returned card property is used; the balance falls back to 0 when the
            // provider returns nothing.
            var cards = (await _felicaProvider.GetCardProperties(new List<string>{settlementCard.Cid}))?.FirstOrDefault();
            // decimal.ToInt32 truncates toward zero, so a balance of 1234.9 is sent as 1234, and a
            // value outside the int range throws OverflowException.
            settlementCard.SfBalance = decimal.ToInt32(cards?.TransitBalance ??  decimal.Zero);

            var response = await this.RequestSfSettlementImpl(settlementCard);
            // Checked only after the settlement request has already been sent, so a failure here
            // happens after the server call.
            if (!Price.TryGetValue(out var price))
            {
                Logger.Debug("Failed to get Price");
                throw new Exception("Failed to get Price");
            }
            // The response returned is the same object that came back from the settlement request.
            response = await this.ExecutePayment(settlementCard.IDm, settlementCard.Cid, (Decimal)price, response);
            return response;

        }
        /// <summary>
        /// Builds a request with one card entry carrying the settlement ID and the card's current
        /// balance.
        /// </summary>
        private async Task<RequestSfSettlementResponse> RequestSfSettlementImpl(SettlementCard settlementCard)
        {
            var request = new RequestSfSettlementRequest();
            request.AddCard(
                settlementCard.IDm,
                settlementCard.Cid,
                settlementCard.SettlementID,
                settlementCard.SfBalance
            );
            return await _webAPI.RequestSfSettlementAsync(request);
        }


        /// <summary>
        /// Post-payment processing.
        /// </summary>
        private async Task<RequestSfSettlementResponse> ExecutePayment(string idm, string cid, Decimal price, RequestSfSettlementResponse response)
        {
            // Reads the card again so the published balance is whatever the card reports at this
            // point.
            var card = (await _felicaProvider.GetCardProperties(new List<string> {cid}))?.FirstOrDefault();
            this.TransitBalance.OnNext(card?.TransitBalance ?? decimal.Zero);

            // Unlike GetSfSettlementInfoAsync, the response card is matched on Cid alone.
            var payment = response?.CardList?.FirstOrDefault(c => c.Cid == cid);
            if (payment == null)
            {
                Logger.Debug("PaymentCard not found in response");
                throw new Exception("PaymentCard not found in response");
            }
            // Passes the server-issued linkage data to the card; the method returns only after
            // this access completes.
            await _felicaProvider.CardAccess(payment.Cid, payment.LinkageData);

            return response;
        }

        /// <summary>
        /// Check SSS result process.
        /// </summary>
        public async Task<CheckSSSResultProcessResponse> CheckSSSResultProcessAsync(string idm, string cid, int businessID)
        {
            CheckSSSResultProcessRequest request = new CheckSSSResultProcessRequest();
            request.AddCard(idm, cid, businessID);
            // Retry count and interval come from WebAccessConstants, so how many attempts are made
            // is set there rather than here.
            return await _webAPI.CheckSSSResultProcessWithRetryAsync(request, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
        }

        /// <summary>
        /// Reload the transit balance of the card.
        /// </summary>
        public async Task<Unit> ReloadTransitBalanceAsync(string cid)
        {

            // A missing card leaves amount at 0, so subscribers see a zero balance rather than an
            // error.
            var card = (await _felicaProvider.GetCardProperties(new List<string> {cid}))?.FirstOrDefault();
            var amount = 0;
            if(card is not null)
            {
                // Truncates the balance to a whole number before it is republished as a decimal.
                amount =  decimal.ToInt32(card.TransitBalance);
            }
            this.TransitBalance.OnNext((Decimal)amount);
            // Unit.Default signals completion only; the balance itself is delivered through
            // TransitBalance.
            return await Task.FromResult(Unit.Default);
        }
    }
    #endregion
}
