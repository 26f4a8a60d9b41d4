/*
 * Acts as the per-session cache for the top menu's services, keeping one field per service
 * interface and resolving each lazily through SessionProviderBase.Resolve from the weakly held
 * container. Every getter follows the same pattern: a null field is filled on the first call and
 * returned after that, while withInit true forces a new resolve that overwrites the cached
 * reference. Initialize sets every field back to null, so the next call to any getter goes to the
 * container again. The fields are independent, so a withInit refresh of one service leaves the
 * others as they were.
 */
using Suica.Debug.Utility;
using Suica.Model.Login;
using Suica.Model.ResetPassword;
using Suica.Model.ModelChange;
using Suica.Model.RegisterMembership;
using Suica.Model.RegisterCreditCard;
using Suica.Model.NewIssueSuica;
using Suica.Model.ImportSuica;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.ChangeMembership;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.RefundCommuterPass;
using Suica.Model.Redelivery;
using Suica.Model.Reservation;
using Suica.Model.Recovery;
using Suica.Model.GreenTicket;
using Suica.Model.GreenTicketPresentReceive;
using Suica.Model.SearchStation;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.SearchBank;
using Suica.StoredFareHistory;
using SimpleInjector;
using System;
using Suica.Model.UnReceivedCard;
using Suica.Model.SFRefund;
using Suica.Model.MemberStoreService;
using Suica.Model.EventTicket;
using Suica.Model.CommuterPassStudent;
using Suica.Model.OneShotCreditCard;
using Suica.Model.SettlementThreeDSecure;

namespace Suica.Model.UseCaseSessionProviders
{
    public class TopMenuSessionProvider : SessionProviderBase,ITopMenuSessionProvider
    {

        /// <summary>
        /// Each field caches the instance its getter returned. Null means the service was not yet
        /// resolved or was cleared by Initialize.
        /// </summary>
        private ILoginService _LoginService;
        private IResetPasswordService _ResetPasswordService;
        private IModelChangeService _ModelChangeService;
        private IRegisterMembershipService _RegisterMembershipService;
        private IRegisterCreditCardService _RegisterCreditCardService;
        private IRegisterCreditCardWhenNewIssueSuicaService _RegisterCreditCardWhenNewIssueSuicaService;
        private IRegisterCreditCardWhenRegisterMembershipService _RegisterCreditCardWhenRegisterMembershipService;
        private IImportSuicaCardService _ImportSuicaCardService;
        private IMembershipMenuSelectedSuicaCardService _MembershipMenuSelectedSuicaCardService;
        /// <summary>
        /// This field and _CommuterPassPurchaseService have the same type but are separate caches.
        /// GetCommuterPassPurchaseSession fills this one and GetCommuterPassPurchaseService fills
        /// the other, so the two getters can return different instances unless the container hands
        /// back the same object.
        /// </summary>
        private ICommuterPassPurchaseService _commuterPassPurchaseService;
        private IChangeMembershipService _ChangeMembershipService;
        private ICommuterPassStateProvider _CommuterPassStateProvider;
        /// <summary>
        /// The partly qualified name Model.BusinessEntity.Tickets is looked up through the
        /// enclosing namespaces. It binds to Suica.Model.BusinessEntity.Tickets unless a closer
        /// Model is declared.
        /// </summary>
        private Model.BusinessEntity.Tickets.ICurrentCommuterPassProvider _CurrentCommuterPassProvider;
        private ICommuterPassPurchaseService _CommuterPassPurchaseService;
        private IContinuePassPurchaseService _ContinuePassPurchaseService;
        private IChangePassSectionService _ChangePassSectionService;
        /// <summary>
        /// Factory fields are cached just like the services: the factory object itself is kept, not
        /// anything it produces.
        /// </summary>
        private ICommuterPassStationSearchServiceFactory _CommuterPassStationSearchServiceFactory;
        private IRefundCommuterPassService _RefundCommuterPassService;
        private IRedeliveryCommuterPassService _RedeliveryCommuterPassService;
        private IReservationCommuterPassService _ReservationCommuterPassService;
        private IRecoveryService _RecoveryService;
        private IBuyNewGreenTicketService _BuyNewGreenTicketService;
        private IRefundGreenTicketService _RefundGreenTicketService;
        private IFavoriteGreenSectionManager _FavoriteGreenSectionManager;
        private IGreenTicketPresentReceiveService _GreenTicketPresentReceiveService;
        private IGreenStationSearchServiceFactory _GreenStationSearchServiceFactory;
        private IGreenTicketPurchaseHistory _GreenTicketPurchaseHistory;
        private IReceiveSuicaPocketService _ReceiveSuicaPocketService;
        private ISearchBankServiceFactory _SearchBankServiceFactory;
        private IStoredFareHistoryService _StoredFareHistoryService;

        /// <summary>
        /// These fields are cached the same way as those above and are cleared by the same
        /// Initialize call.
        /// </summary>
        private IUnreceivedSuicaCardProvider _UnreceivedSuicaCardProvider;
        private IReissueUnreceivedSuicaCardService _ReissueUnreceivedSuicaCardService;
        private IDeleteUnreceivedSuicaCardService _DeleteUnreceivedSuicaCardService;
        private INewIssueSuicaService _NewIssueSuicaService;
        private INewIssueCommuterPassService _NewIssueCommuterPassService;
        private INewIssueSuicaChargeService _NewIssueSuicaChargeService;
        private ICommuterPassPurchaseWhenIssueNewSuicaService _CommuterPassPurchaseWhenIssueNewSuicaService;
        private INewCreditCardInfoContainer _NewCreditCardInfoContainer;
        private IImportSuicaCardWhenNewIssueSuicaService _ImportSuicaCardWhenNewIssueSuicaService;
        private ISFRefundManager _SFRefundManager;
        private IMemberStoreService _MemberStoreService;
        private IEventTicketService _EventTicketService;
        private ICommuterPassStudentService _CommuterPassStudentService;
        private IOneShotCreditCardService _OneShotCreditCardService;
        private ISettlementThreeDSecureService _SettlementThreeDSecureService;

        /// <summary>
        /// The container is held weakly. Once it has been collected, a getter throws
        /// InvalidOperationException if its field is null or if it is called with withInit true,
        /// but it still returns an already cached field.
        /// </summary>
        public TopMenuSessionProvider(WeakReference<Container> containerReference) : base(containerReference)
        {
        }

        /// <summary>
        /// Example: GetLoginService() with the field null resolves and stores an instance, and a
        /// second call returns that same reference. GetLoginService(true) resolves again and
        /// replaces it, and after Initialize the next call resolves once more.
        /// </summary>
        public ILoginService GetLoginService(bool withInit = false)
        {
            return Resolve(ref _LoginService, withInit);
        }
        public IResetPasswordService GetResetPasswordService(bool withInit = false)
        {
            return Resolve(ref _ResetPasswordService, withInit);
        }
        public IModelChangeService GetModelChangeService(bool withInit = false)
        {
            return Resolve(ref _ModelChangeService, withInit);
        }
        public IRegisterMembershipService GetRegisterMembershipService(bool withInit = false)
        {
            return Resolve(ref _RegisterMembershipService, withInit);
        }
        public IRegisterCreditCardService GetRegisterCreditCardService(bool withInit = false)
        {
            return Resolve(ref _RegisterCreditCardService, withInit);
        }
        public IRegisterCreditCardWhenNewIssueSuicaService GetRegisterCreditCardWhenNewIssueSuicaService(bool withInit = false)
        {
            return Resolve(ref _RegisterCreditCardWhenNewIssueSuicaService, withInit);
        }
        public IRegisterCreditCardWhenRegisterMembershipService GetRegisterCreditCardWhenRegisterMembershipService(bool withInit = false)
        {
            return Resolve(ref _RegisterCreditCardWhenRegisterMembershipService, withInit);
        }
        public IImportSuicaCardService GetImportSuicaCardService(bool withInit = false)
        {
            return Resolve(ref _ImportSuicaCardService, withInit);
        }
        public IMembershipMenuSelectedSuicaCardService GetMembershipMenuSelectedSuicaCardService(bool withInit = false)
        {
            return Resolve(ref _MembershipMenuSelectedSuicaCardService, withInit);
        }
        /// <summary>
        /// Returns an ICommuterPassPurchaseService cached in _commuterPassPurchaseService, which is
        /// a different field from the one GetCommuterPassPurchaseService uses.
        /// </summary>
        public ICommuterPassPurchaseService GetCommuterPassPurchaseSession(bool withInit = false)
        {
            return Resolve(ref _commuterPassPurchaseService, withInit);
        }
        public IChangeMembershipService GetChangeMembershipService(bool withInit = false)
        {
            return Resolve(ref _ChangeMembershipService, withInit);
        }
        public ICommuterPassStateProvider GetCommuterPassStateProvider(bool withInit = false)
        {
            return Resolve(ref _CommuterPassStateProvider, withInit);
        }
        public Model.BusinessEntity.Tickets.ICurrentCommuterPassProvider GetCurrentCommuterPassProvider(bool withInit = false)
        {
            return Resolve(ref _CurrentCommuterPassProvider, withInit);
        }
        /// <summary>
        /// Uses _CommuterPassPurchaseService. A withInit refresh here leaves the instance returned
        /// by GetCommuterPassPurchaseSession untouched, and the reverse also holds.
        /// </summary>
        public ICommuterPassPurchaseService GetCommuterPassPurchaseService(bool withInit = false)
        {
            return Resolve(ref _CommuterPassPurchaseService, withInit);
        }
        public IContinuePassPurchaseService GetContinuePassPurchaseService(bool withInit = false)
        {
            return Resolve(ref _ContinuePassPurchaseService, withInit);
        }
        public IChangePassSectionService GetChangePassSectionService(bool withInit = false)
        {
            return Resolve(ref _ChangePassSectionService, withInit);
        }
        /// <summary>
        /// Returns the cached factory. Repeated calls hand back the same factory object until
        /// withInit true or Initialize replaces it.
        /// </summary>
        public ICommuterPassStationSearchServiceFactory GetCommuterPassStationSearchServiceFactory(bool withInit = false)
        {
            return Resolve(ref _CommuterPassStationSearchServiceFactory, withInit);
        }
        public IRefundCommuterPassService GetRefundCommuterPassService(bool withInit = false)
        {
            return Resolve(ref _RefundCommuterPassService, withInit);
        }
        public IRedeliveryCommuterPassService GetRedeliveryCommuterPassService(bool withInit = false)
        {
            return Resolve(ref _RedeliveryCommuterPassService, withInit);
        }
        public IReservationCommuterPassService GetReservationCommuterPassService(bool withInit = false)
        {
            return Resolve(ref _ReservationCommuterPassService, withInit);
        }
        public IRecoveryService GetRecoveryService(bool withInit = false)
        {
            return Resolve(ref _RecoveryService, withInit);
        }
        /// <summary>
        /// The green ticket services, the favourite section manager, the station search factory and
        /// the purchase history each keep their own cache and can be refreshed one at a time.
        /// </summary>
        public IBuyNewGreenTicketService GetBuyNewGreenTicketService(bool withInit = false)
        {
            return Resolve(ref _BuyNewGreenTicketService, withInit);
        }
        public IRefundGreenTicketService GetRefundGreenTicketService(bool withInit = false)
        {
            return Resolve(ref _RefundGreenTicketService, withInit);
        }
        public IFavoriteGreenSectionManager GetFavoriteGreenSectionManager(bool withInit = false)
        {
            return Resolve(ref _FavoriteGreenSectionManager, withInit);
        }
        public IGreenTicketPresentReceiveService GetGreenTicketPresentReceiveService(bool withInit = false)
        {
            return Resolve(ref _GreenTicketPresentReceiveService, withInit);
        }
        public IGreenStationSearchServiceFactory GetGreenStationSearchServiceFactory(bool withInit = false)
        {
            return Resolve(ref _GreenStationSearchServiceFactory, withInit);
        }
        public IGreenTicketPurchaseHistory GetGreenTicketPurchaseHistory(bool withInit = false)
        {
            return Resolve(ref _GreenTicketPurchaseHistory, withInit);
        }
        public IReceiveSuicaPocketService GetReceiveSuicaPocketService(bool withInit = false)
        {
            return Resolve(ref _ReceiveSuicaPocketService, withInit);
        }
        public ISearchBankServiceFactory GetSearchBankServiceFactory(bool withInit = false)
        {
            return Resolve(ref _SearchBankServiceFactory, withInit);
        }
        public IStoredFareHistoryService GetStoredFareHistoryService(bool withInit = false)
        {
            return Resolve(ref _StoredFareHistoryService, withInit);
        }
        /// <summary>
        /// The unreceived-card provider and the reissue and delete services are cached separately,
        /// so refreshing one with withInit does not refresh the others.
        /// </summary>
        public IUnreceivedSuicaCardProvider GetUnreceivedSuicaCardProvider(bool withInit = false)
        {
            return Resolve(ref _UnreceivedSuicaCardProvider, withInit);
        }
        public IReissueUnreceivedSuicaCardService GetReissueUnreceivedSuicaCardService(bool withInit = false)
        {
            return Resolve(ref _ReissueUnreceivedSuicaCardService, withInit);
        }
        public IDeleteUnreceivedSuicaCardService GetDeleteUnreceivedSuicaCardService(bool withInit = false)
        {
            return Resolve(ref _DeleteUnreceivedSuicaCardService, withInit);
        }
        public INewIssueSuicaService GetNewIssueSuicaService(bool withInit = false)
        {
            return Resolve(ref _NewIssueSuicaService, withInit);
        }
        public INewIssueCommuterPassService GetNewIssueCommuterPassService(bool withInit = false)
        {
            return Resolve(ref _NewIssueCommuterPassService, withInit);
        }
        public INewIssueSuicaChargeService GetNewIssueSuicaChargeService(bool withInit = false)
        {
            return Resolve(ref _NewIssueSuicaChargeService, withInit);
        }
        public ICommuterPassPurchaseWhenIssueNewSuicaService GetCommuterPassPurchaseWhenIssueNewSuicaService(bool withInit = false)
        {
            return Resolve(ref _CommuterPassPurchaseWhenIssueNewSuicaService, withInit);
        }
        /// <summary>
        /// This container object is cached like a service. Whatever state it holds stays reachable
        /// through this getter until withInit true or Initialize drops the reference.
        /// </summary>
        public INewCreditCardInfoContainer GetNewCreditCardInfoContainer(bool withInit = false)
        {
            return Resolve(ref _NewCreditCardInfoContainer, withInit);
        }
        public IImportSuicaCardWhenNewIssueSuicaService GetImportSuicaCardWhenNewIssueSuicaService(bool withInit = false)
        {
            return Resolve(ref _ImportSuicaCardWhenNewIssueSuicaService, withInit);
        }
        /// <summary>
        /// Like every getter here, this throws InvalidOperationException rather than returning null
        /// when the container is gone and the field is empty.
        /// </summary>
        public ISFRefundManager GetSFRefundManager(bool withInit = false)
        {
            return Resolve(ref _SFRefundManager, withInit);
        }
        public IMemberStoreService GetMemberStoreService(bool withInit = false)
        {
            return Resolve(ref _MemberStoreService, withInit);
        }
        public IEventTicketService GetEventTicketService(bool withInit = false)
        {
            return Resolve(ref _EventTicketService, withInit);
        }
        public ICommuterPassStudentService GetCommuterPassStudentService(bool withInit = false)
        {
            return Resolve(ref _CommuterPassStudentService, withInit);
        }
        public IOneShotCreditCardService GetOneShotCreditCardService(bool withInit = false)
        {
            return Resolve(ref _OneShotCreditCardService, withInit);
        }
        /// <summary>
        /// Like the rest, this getter only delegates to Resolve with its own field.
        /// </summary>
        public ISettlementThreeDSecureService GetSettlementThreeDSecureService(bool withInit = false)
        {
            return Resolve(ref _SettlementThreeDSecureService, withInit);
        }

        /// <summary>
        /// A service is re-resolved only if its field is cleared here. A field left out of this
        /// list would keep returning its old instance after Initialize.
        /// </summary>
        public void Initialize()
        {
            // Both commuter pass purchase caches are reset: this one here and
            // _CommuterPassPurchaseService further down.
            _commuterPassPurchaseService = null;
            Logger.Debug("CommuterPassPurchaseSession initialized.");
            _LoginService = null;
            _ResetPasswordService = null;
            _ModelChangeService = null;
            _RegisterMembershipService = null;
            _RegisterCreditCardService = null;
            _RegisterCreditCardWhenNewIssueSuicaService = null;
            _RegisterCreditCardWhenRegisterMembershipService =null;
            _ImportSuicaCardService = null;
            _MembershipMenuSelectedSuicaCardService = null;
            _ChangeMembershipService =null;
            _CommuterPassStateProvider = null;
            _CurrentCommuterPassProvider = null;
            _CommuterPassPurchaseService = null;
            _ContinuePassPurchaseService = null;
            _ChangePassSectionService = null;
            _CommuterPassStationSearchServiceFactory = null;
            _RefundCommuterPassService = null;
            _RedeliveryCommuterPassService = null;
            _ReservationCommuterPassService = null;
            _RecoveryService = null;
            _BuyNewGreenTicketService = null;
            _RefundGreenTicketService = null;
            _FavoriteGreenSectionManager = null;
            _GreenTicketPresentReceiveService = null;
            _GreenStationSearchServiceFactory = null;
            _GreenTicketPurchaseHistory = null;
            _ReceiveSuicaPocketService = null;
            _SearchBankServiceFactory = null;
            _StoredFareHistoryService = null;
            _UnreceivedSuicaCardProvider = null;
            _ReissueUnreceivedSuicaCardService = null;
            _DeleteUnreceivedSuicaCardService = null;
            _NewIssueSuicaService = null;
            _NewIssueCommuterPassService = null;
            _NewIssueSuicaChargeService = null;
            _CommuterPassPurchaseWhenIssueNewSuicaService = null;
            _NewCreditCardInfoContainer = null;
            _ImportSuicaCardWhenNewIssueSuicaService = null;
            _SFRefundManager = null;
            _MemberStoreService = null;
            _EventTicketService = null;
            _CommuterPassStudentService = null;
            _OneShotCreditCardService = null;
            // Old instances are not disposed here; only the references are dropped, so callers
            // still holding one keep using it.
            _SettlementThreeDSecureService = null;
        }
    }
}
