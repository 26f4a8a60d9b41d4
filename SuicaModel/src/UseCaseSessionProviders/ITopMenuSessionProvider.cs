/*
 * Declares the top-menu session provider, with one getter per use-case service: login and password
 * reset, membership, credit cards, card import, commuter passes, green tickets, refunds,
 * unreceived cards, new issue, events and 3D Secure settlement. Each getter takes an optional
 * withInit flag that defaults to false. A plain call therefore passes false, and what passing true
 * changes is left to the implementation. Initialize is a separate parameterless call.
 */
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Charge;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.ChangeMembership;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.CommuterPassStudent;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.EventTicket;
using Suica.Model.GreenTicket;
using Suica.Model.GreenTicketPresentReceive;
using Suica.Model.ImportSuica;
using Suica.Model.Login;
using Suica.Model.MemberStoreService;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.ModelChange;
using Suica.Model.NewIssueSuica;
using Suica.Model.OneShotCreditCard;
using Suica.Model.RefundCommuterPass;
using Suica.Model.RegisterCreditCard;
using Suica.Model.RegisterMembership;
using Suica.Model.Reservation;
using Suica.Model.ResetPassword;
using Suica.Model.SearchBank;
using Suica.Model.SFRefund;
using Suica.Model.SearchStation;
using Suica.Model.Recovery;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Redelivery;
using Suica.Model.SettlementThreeDSecure;
using Suica.Model.UnReceivedCard;
using Suica.StoredFareHistory;

namespace Suica.Model.UseCaseSessionProviders
{
    public interface ITopMenuSessionProvider
    {
        ILoginService GetLoginService(bool withInit = false);
        IResetPasswordService GetResetPasswordService(bool withInit = false);
        IModelChangeService GetModelChangeService(bool withInit = false);
        IRegisterMembershipService GetRegisterMembershipService(bool withInit = false);
        IRegisterCreditCardService GetRegisterCreditCardService(bool withInit = false);
        /// <summary>
        /// Credit-card registration comes in three variants, a general one and one each for new
        /// issue and membership registration, each with its own getter.
        /// </summary>
        IRegisterCreditCardWhenNewIssueSuicaService GetRegisterCreditCardWhenNewIssueSuicaService(bool withInit = false);
        IRegisterCreditCardWhenRegisterMembershipService GetRegisterCreditCardWhenRegisterMembershipService(bool withInit = false);
        IImportSuicaCardService GetImportSuicaCardService(bool withInit = false);
        IMembershipMenuSelectedSuicaCardService GetMembershipMenuSelectedSuicaCardService(bool withInit = false);
        /// <summary>
        /// Both this getter and GetCommuterPassPurchaseService return ICommuterPassPurchaseService;
        /// whether they yield the same instance depends on the implementation.
        /// </summary>
        ICommuterPassPurchaseService GetCommuterPassPurchaseSession(bool withInit = false);
        IChangeMembershipService GetChangeMembershipService(bool withInit = false);
        /// <summary>
        /// Commuter-pass state and the current pass are provided by two separate interfaces.
        /// </summary>
        ICommuterPassStateProvider GetCommuterPassStateProvider(bool withInit = false);
        ICurrentCommuterPassProvider GetCurrentCommuterPassProvider(bool withInit = false);

        ICommuterPassPurchaseService GetCommuterPassPurchaseService(bool withInit = false);
        IContinuePassPurchaseService GetContinuePassPurchaseService(bool withInit = false);
        /// <summary>
        /// 経路変更サービスの取得
        /// </summary>
        /// <param name="withInit"></param>
        /// <returns></returns>
        IChangePassSectionService GetChangePassSectionService(bool withInit = false);
        /// <summary>
        /// Returns a factory rather than a service, so each caller creates a search service bound
        /// to its own ICommuterPassSearchable state; the green and bank search getters follow the
        /// same pattern.
        /// </summary>
        ICommuterPassStationSearchServiceFactory GetCommuterPassStationSearchServiceFactory(bool withInit = false);

        IRefundCommuterPassService GetRefundCommuterPassService(bool withInit = false);

        IRedeliveryCommuterPassService GetRedeliveryCommuterPassService(bool withInit = false);

        /// <summary>
        /// The returned service also carries the bank-search, transition-check and purchase
        /// contracts through its base interfaces.
        /// </summary>
        IReservationCommuterPassService GetReservationCommuterPassService(bool withInit = false);

        IRecoveryService GetRecoveryService(bool withInit = false);

        IBuyNewGreenTicketService GetBuyNewGreenTicketService(bool withInit = false);

        IRefundGreenTicketService GetRefundGreenTicketService(bool withInit = false);
        IFavoriteGreenSectionManager GetFavoriteGreenSectionManager(bool withInit = false);
        IGreenTicketPresentReceiveService GetGreenTicketPresentReceiveService(bool withInit = false);
        /// <summary>
        /// The factory takes an IGreenStationSearchable, so each green-ticket screen can supply its
        /// own departure and arrival subjects.
        /// </summary>
        IGreenStationSearchServiceFactory GetGreenStationSearchServiceFactory(bool withInit = false);
        IGreenTicketPurchaseHistory GetGreenTicketPurchaseHistory(bool withInit = false);

        IReceiveSuicaPocketService GetReceiveSuicaPocketService(bool withInit = false);
        /// <summary>
        /// The factory binds a bank search to any IBankSearchable, such as the SF refund,
        /// reservation or unreceived-card services.
        /// </summary>
        ISearchBankServiceFactory GetSearchBankServiceFactory(bool withInit = false);
        /// <summary>
        /// The only return type here from the Suica.StoredFareHistory namespace rather than from
        /// Suica.Model.
        /// </summary>
        IStoredFareHistoryService GetStoredFareHistoryService(bool withInit = false);
        /// <summary>
        /// Three getters cover unreceived cards: listing and selection, reissue, and disposal with
        /// refund.
        /// </summary>
        IUnreceivedSuicaCardProvider GetUnreceivedSuicaCardProvider(bool withInit = false);
        IReissueUnreceivedSuicaCardService GetReissueUnreceivedSuicaCardService(bool withInit = false);
        IDeleteUnreceivedSuicaCardService GetDeleteUnreceivedSuicaCardService(bool withInit = false);
        /// <summary>
        /// The new-issue flow is split across several services for the card, its pass, charging,
        /// purchase, a credit-card container and card import.
        /// </summary>
        INewIssueSuicaService GetNewIssueSuicaService(bool withInit = false);
        INewIssueCommuterPassService GetNewIssueCommuterPassService(bool withInit = false);
        INewIssueSuicaChargeService GetNewIssueSuicaChargeService(bool withInit = false);
        ICommuterPassPurchaseWhenIssueNewSuicaService GetCommuterPassPurchaseWhenIssueNewSuicaService(bool withInit = false);
        INewCreditCardInfoContainer GetNewCreditCardInfoContainer(bool withInit = false);
        IImportSuicaCardWhenNewIssueSuicaService GetImportSuicaCardWhenNewIssueSuicaService(bool withInit = false);
        /// <summary>
        /// The SF refund manager also implements IBankSearchable, so it can be handed to the
        /// bank-search factory.
        /// </summary>
        ISFRefundManager GetSFRefundManager(bool withInit = false);
        IMemberStoreService GetMemberStoreService(bool withInit = false);
        IEventTicketService GetEventTicketService(bool withInit = false);
        ICommuterPassStudentService GetCommuterPassStudentService(bool withInit = false);
        IOneShotCreditCardService GetOneShotCreditCardService(bool withInit = false);
        /// <summary>
        /// The 3D Secure settlement service is obtained here like the other use-case services.
        /// </summary>
        ISettlementThreeDSecureService GetSettlementThreeDSecureService(bool withInit = false);
        void Initialize();
    }
}
