using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAKHGR;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.SearchBank;
using Suica.Model.Utils;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.GreenTicket
{
    /// <summary>
    /// グリーン券払戻サービス
    /// NAKHGR04 fetches what refunding the current card's green ticket returns, and NAKHGR10
    /// refunds it (to the credit card, or to the bank account entered when the card's refund
    /// reservation asks for one); the linkage data of the answer removes the ticket from the chip.
    /// </summary>
    public class RefundGreenTicketService : IRefundGreenTicketService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;

        private readonly ReplaySubject<GetGreenRefundInfoResponse.TicketFace> _ticketFace = new(1);
        private readonly ReplaySubject<GetGreenRefundInfoResponse.Contents> _refundAmount = new(1);
        private readonly ReplaySubject<GetGreenRefundInfoResponse.CreditCard> _creditCard = new(1);

        /// <summary>The refund type the last NAKHGR04 was asked for; NAKHGR10 refunds the same way.</summary>
        private eRefundType _refundType = eRefundType.CreditCard;

        public ReplaySubject<BankInfo> DecideBankInfo { get; } = new(1);
        public ReplaySubject<BankInfo> DecideBranchInfo { get; } = new(1);
        public ReplaySubject<int?> SelectedAccountType { get; } = new(1);
        public ReplaySubject<string> InputAccountNumber { get; } = new(1);
        public ReplaySubject<string> InputAccountLastName { get; } = new(1);
        public ReplaySubject<string> InputAccountFirstName { get; } = new(1);
        public ReplaySubject<CheckAccountInputResponse.BankAccount> DisplayBankAccountInfo { get; } = new(1);

        public RefundGreenTicketService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;

            _ticketFace.OnNext(null);
            _refundAmount.OnNext(null);
            _creditCard.OnNext(null);
            DecideBankInfo.OnNext(null);
            DecideBranchInfo.OnNext(null);
            DisplayBankAccountInfo.OnNext(null);
        }

        public IObservable<GetGreenRefundInfoResponse.TicketFace> TicketFace => _ticketFace.AsObservable();
        public IObservable<GetGreenRefundInfoResponse.Contents> RefundAmount => _refundAmount.AsObservable();
        public IObservable<GetGreenRefundInfoResponse.CreditCard> CreditCard => _creditCard.AsObservable();

        /// <summary>The account the member confirmed through NAKAQT06 (as the server spelled its holder).</summary>
        public IObservable<CheckAccountInputResponse.BankAccount> BankAccount => DisplayBankAccountInfo.AsObservable();

        /// <summary>
        /// NAKHGR04 for the current card's ticket. The refund goes to a bank account when the card's
        /// refund reservation (NAIQCI01) says so, else back to the credit card.
        /// </summary>
        public async Task<BusinessResultCode> GetGreenRefundInfo()
        {
            var idm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault(1500);
            var cid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault(1500);
            var reservation = _appStateService.CardList.FirstOrDefault(card => card.Cid == cid)?.GreenTicketInfo?.Condition?.RefundReservationState;
            _refundType = reservation == GetSuicaCardInfoResponse.eRefundReservationState.bankAccount ? eRefundType.BankAccount : eRefundType.CreditCard;
            var property = _appStateService.SuicaPassProperties.FirstOrDefault(p => p.Cid == cid);

            var request = new GetGreenRefundInfoRequest();
            request.AddCard(idm, cid, _refundType, property?.GreenSaleInfo, property?.IsGreenCarTicketUsed ?? false);
            var response = await _webAPI.GetGreenRefundInfoAsync(request);
            var code = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(code))
            {
                return code;
            }

            var green = response.CardList?.FirstOrDefault(card => card.Cid == cid)?.RefundInfo?.Green;
            if (green?.TicketFace == null)
            {
                Logger.Debug("Required response value:refundInfo.green is null");
                return BusinessResultCode.Default;
            }
            _ticketFace.OnNext(green.TicketFace);
            _refundAmount.OnNext(green.Contents);
            _creditCard.OnNext(green.CreditCard);
            return code;
        }

        /// <summary>
        /// NAKHGR10 with the amounts NAKHGR04 gave and, for a bank refund, the entered account. The
        /// linkage data of the answer is written to the chip.
        /// </summary>
        public async Task<BusinessResultCode> RequestGreenRefund()
        {
            var idm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault(1500);
            var cid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault(1500);
            var contents = await _refundAmount.GetValueOrDefault(1500);
            var property = _appStateService.SuicaPassProperties.FirstOrDefault(p => p.Cid == cid);

            RequestGreenRefundRequest.BankAccount bankAccount = null;
            if (_refundType == eRefundType.BankAccount)
            {
                bankAccount = new RequestGreenRefundRequest.BankAccount
                {
                    BankCode = (await DecideBankInfo.GetValueOrDefault(1500))?.Code,
                    BranchCode = (await DecideBranchInfo.GetValueOrDefault(1500))?.Code,
                    AccountType = await SelectedAccountType.GetValueOrDefault(1500),
                    AccountNumber = await InputAccountNumber.GetValueOrDefault(1500),
                    AccountLastName = await InputAccountLastName.GetValueOrDefault(1500),
                    AccountFirstName = await InputAccountFirstName.GetValueOrDefault(1500),
                };
            }

            var request = new RequestGreenRefundRequest();
            request.AddCard(idm, cid,
                new RequestGreenRefundRequest.RefundInfo
                {
                    RefundType = _refundType,
                    RefundFee = contents?.RefundFee,
                    RefundAmount = contents?.RefundAmount,
                },
                bankAccount,
                new RequestGreenRefundRequest.GreenCarTicket
                {
                    GreenSaleInfo = property?.GreenSaleInfo,
                    Punched = property?.IsGreenCarTicketUsed,
                });
            var response = await _webAPI.RequestGreenRefundAsync(request);
            var code = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(code))
            {
                return code;
            }

            var card = response.CardList?.FirstOrDefault(c => c.Cid == cid);
            if (string.IsNullOrEmpty(card?.LinkageData))
            {
                Logger.Debug($"{nameof(response)}#LinkageData is null");
                return BusinessResultCode.Default;
            }
            await _felicaProvider.CardAccess(cid, card.LinkageData);
            // The screens read the ticket from the chip and the card list: both are read again.
            await _appStateService.GetSuicaCardInfoAsync(true);
            return code;
        }
    }
}
