using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKHEV;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.API.NAKAQT;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.SearchBank;
using Suica.Model.Utils;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.EventTicket
{
    /// <summary>
    /// イベントチケットサービス
    /// The event tickets of the current card: the menu (NAKHEV01), the purchase check and purchase
    /// (NAKHEV02, NAKHEV04), the refund (NAKHEV03, NAKHEV05) and the reissue of a ticket the server
    /// holds but the chip lacks (NAKHEV06, NAKHEV07). Purchases, refunds and reissues are written
    /// to the chip with the linkage data the server answers.
    /// </summary>
    public partial class EventTicketService : IEventTicketService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        private readonly ObservableCollection<EventTicketInfo> _eventTicketInfoList = new();
        /// <summary>Downloaded images (menu and ticket face), by URL.</summary>
        private readonly Dictionary<string, byte[]> _images = new();

        private readonly ReplaySubject<GetEventPurchaseInfoResponse.TicketFace> _purchaseTicketFace = new(1);
        private readonly ReplaySubject<GetEventMenuInfoResponse.TicketFace> _ticketFace = new(1);
        private readonly ReplaySubject<GetEventMenuInfoResponse.Condition> _condition = new(1);
        private readonly ReplaySubject<GetEventRefundInfoResponse.RefundInfo> _refundInfo = new(1);

        public ReplaySubject<string> Idm { get; } = new(1);
        public ReplaySubject<string> Cid { get; } = new(1);
        public ReplaySubject<int> SelectedItemPosition { get; } = new(1);
        public ReplaySubject<bool> ShowPurchaseButton { get; } = new(1);
        public ReplaySubject<int?> EventCode { get; } = new(1);

        public ReplaySubject<BankInfo> DecideBankInfo { get; } = new(1);
        public ReplaySubject<BankInfo> DecideBranchInfo { get; } = new(1);
        public ReplaySubject<int?> SelectedAccountType { get; } = new(1);
        public ReplaySubject<string> InputAccountNumber { get; } = new(1);
        public ReplaySubject<string> InputAccountLastName { get; } = new(1);
        public ReplaySubject<string> InputAccountFirstName { get; } = new(1);
        public ReplaySubject<CheckAccountInputResponse.BankAccount> DisplayBankAccountInfo { get; } = new(1);

        public EventTicketService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            EventTicketInfoList = new ReadOnlyObservableCollection<EventTicketInfo>(_eventTicketInfoList);

            // Screens read the ticket face at once (a null face: no ticket on the card).
            _ticketFace.OnNext(null);
            _purchaseTicketFace.OnNext(null);
            _refundInfo.OnNext(null);
            EventCode.OnNext(null);
        }

        public ReadOnlyObservableCollection<EventTicketInfo> EventTicketInfoList { get; }
        public IObservable<GetEventPurchaseInfoResponse.TicketFace> PurchaseTicketFace => _purchaseTicketFace.AsObservable();
        public IObservable<GetEventMenuInfoResponse.TicketFace> TicketFace => _ticketFace.AsObservable();
        public IObservable<GetEventMenuInfoResponse.Condition> Condition => _condition.AsObservable();
        public IObservable<GetEventRefundInfoResponse.RefundInfo> RefundInfo => _refundInfo.AsObservable();

        /// <summary>
        /// NAKHEV01: the tickets on sale (with their images), the current card's ticket and what
        /// the card may do with it. Screens read the condition's flags, so a missing condition is
        /// published as one with no flags.
        /// </summary>
        public async Task<bool> GetEventMenuInfo()
        {
            var (idm, cid) = await CurrentCard();
            var request = new GetEventMenuInfoRequest();
            request.AddCard(idm, cid);
            var response = await _webAPI.GetEventMenuInfoAsync(request);
            if (!BusinessResultCodeConstants.IsSuccessCode(BusinessResultCodeConverter.Convert(response?.Header?.ResultCode)))
            {
                return false;
            }
            var info = response.CardList?.FirstOrDefault(card => card.Cid == cid)?.EventTicketInfo;
            if (info == null)
            {
                Logger.Debug("Required response value:eventTicketInfo is null");
                return false;
            }

            _eventTicketInfoList.Clear();
            foreach (var item in info.EventTicketInfoList ?? new List<GetEventMenuInfoResponse.EventTicketInfos>())
            {
                _eventTicketInfoList.Add(new EventTicketInfo
                {
                    eventCode = item.EventCode.GetValueOrDefault(),
                    eventCommodityName = item.EventCommodityName,
                    imageUrl = item.ImageUrl,
                    notes = item.Notes,
                    eventUrl = item.EventUrl,
                    ImageBody = await DownloadImage(item.ImageUrl),
                });
            }
            if (info.TicketFace?.ImageUrl != null)
            {
                await DownloadImage(info.TicketFace.ImageUrl);
            }
            _ticketFace.OnNext(info.TicketFace);
            _condition.OnNext(info.Condition ?? new GetEventMenuInfoResponse.Condition());
            return true;
        }

        /// <summary>
        /// NAKHEV02: whether the card may buy the ticket. Null when it may (the ticket face is then
        /// published); else the condition with the reason, one with no reason when the check failed.
        /// </summary>
        public async Task<GetEventPurchaseInfoResponse.Condition> GetEventPurchaseInfo(PurchaseEventTicketInfoBusinessType businessType, int eventCode, string originalDate)
        {
            var (idm, cid) = await CurrentCard();
            var request = new GetEventPurchaseInfoRequest();
            if (businessType == PurchaseEventTicketInfoBusinessType.History)
            {
                request.Header.BusinessType = GetEventPurchaseInfoRequest.BusinessType_02;
                request.AddCard(idm, cid, eventCode, originalDate);
            }
            else
            {
                request.Header.BusinessType = GetEventPurchaseInfoRequest.BusinessType_01;
                request.AddCard(idm, cid, eventCode);
            }

            var response = await _webAPI.GetEventPurchaseInfoAsync(request);
            var info = response?.CardList?.FirstOrDefault(card => card.Cid == cid)?.EventTicketInfo;
            if (!BusinessResultCodeConstants.IsSuccessCode(BusinessResultCodeConverter.Convert(response?.Header?.ResultCode)) || info == null)
            {
                return new GetEventPurchaseInfoResponse.Condition();
            }
            _purchaseTicketFace.OnNext(info.TicketFace);
            return info.Condition?.DisableReason == null ? null : info.Condition;
        }

        /// <summary>NAKHEV04: buys the ticket and writes it to the chip.</summary>
        public async Task<BusinessResultCode> EventPurchase(int eventCode, int amount, eSettlementInfoMode settlementInfoMode, string token, string tdsrTransId)
        {
            var (idm, cid) = await CurrentCard();
            var request = new RequestEventPurchaseRequest();
            request.AddCard(idm, cid,
                new RequestEventPurchaseRequest.EventTicketInfo { EventCode = eventCode, Amount = amount },
                new RequestEventPurchaseRequest.SettlementInfo
                {
                    Mode = settlementInfoMode,
                    Token = token,
                    CreditCard = tdsrTransId == null ? null : new RequestEventPurchaseRequest.CreditCard { TdsrTransID = tdsrTransId },
                });
            var response = await _webAPI.RequestEventPurchaseAsync(request);
            var code = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(code))
            {
                return code;
            }
            return await WriteToChip(cid, response.CardList?.FirstOrDefault(c => c.Cid == cid)?.LinkageData) ? code : BusinessResultCode.Default;
        }

        /// <summary>NAKHEV03: what refunding the current card's ticket returns, and where to.</summary>
        public async Task<BusinessResultCode> GetRefundEventTicketInfo()
        {
            var (idm, cid) = await CurrentCard();
            Idm.OnNext(idm);
            Cid.OnNext(cid);
            var request = new GetEventRefundInfoRequest();
            request.AddCard(idm, cid);
            var response = await _webAPI.GetEventRefundInfoAsync(request);
            var code = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(code))
            {
                return code;
            }
            var refundInfo = response.CardList?.FirstOrDefault(card => card.Cid == cid)?.RefundInfo;
            if (refundInfo?.Event == null)
            {
                Logger.Debug("Required response value:refundInfo.event is null");
                return BusinessResultCode.Default;
            }
            _refundInfo.OnNext(refundInfo);
            return code;
        }

        /// <summary>NAKHEV05: refunds the ticket and removes it from the chip.</summary>
        public async Task<BusinessResultCode> RequestEventRefundAsync(string idm, string cid, RequestEventRefundRequest.RefundInfoContents contents, RequestEventRefundRequest.BankAccount bankAccount)
        {
            var request = new RequestEventRefundRequest();
            request.AddCard(idm, cid, contents, bankAccount);
            var response = await _webAPI.RequestEventRefundAsync(request);
            var code = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(code))
            {
                return code;
            }
            return await WriteToChip(cid, response.CardList?.FirstOrDefault(c => c.Cid == cid)?.LinkageData) ? code : BusinessResultCode.Default;
        }

        /// <summary>
        /// NAKHEV06: a ticket the server holds for the card but has not yet written to its chip.
        /// When there is one, it is written and NAKHEV07 tells the server it is done.
        /// </summary>
        public async Task<BusinessResultCode> GetEventIcChipInfo()
        {
            var (idm, cid) = await CurrentCard();
            var request = new GetEventIcChipInfoRequest();
            request.AddCard(idm, cid);
            var response = await _webAPI.GetEventIcChipInfoAsync(request);
            var code = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(code))
            {
                return code;
            }
            var linkageData = response.CardList?.FirstOrDefault(c => c.Cid == cid)?.LinkageData;
            if (string.IsNullOrEmpty(linkageData))
            {
                return code;
            }
            await _felicaProvider.CardAccess(cid, linkageData);

            var complete = new GetEventIcChipInfoCompleteRequest();
            complete.AddCard(idm, cid);
            var completeResponse = await _webAPI.GetEventIcChipInfoCompleteAsync(complete);
            return BusinessResultCodeConverter.Convert(completeResponse?.Header?.ResultCode);
        }

        /// <summary>The image downloaded for this URL by the last menu fetch; null when none was.</summary>
        public byte[] GetTickeFaceImageBody(string imageUrl) =>
            imageUrl != null && _images.TryGetValue(imageUrl, out var body) ? body : null;

        private async Task<(string idm, string cid)> CurrentCard() =>
            (await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault(1500),
             await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault(1500));

        private async Task<byte[]> DownloadImage(string imageUrl)
        {
            if (string.IsNullOrEmpty(imageUrl) || !Uri.TryCreate(imageUrl, UriKind.Absolute, out var uri))
            {
                return null;
            }
            try
            {
                using var response = await _webAPI.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    _images[imageUrl] = await response.Content.ReadAsByteArrayAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Event ticket image download failed: {imageUrl}");
            }
            return GetTickeFaceImageBody(imageUrl);
        }

        private async Task<bool> WriteToChip(string cid, string linkageData)
        {
            if (string.IsNullOrEmpty(linkageData))
            {
                Logger.Debug("LinkageData is null");
                return false;
            }
            await _felicaProvider.CardAccess(cid, linkageData);
            // The screens read the ticket from the chip and the card list: both are read again.
            await _appStateService.GetSuicaCardInfoAsync(true);
            return true;
        }
    }
}
