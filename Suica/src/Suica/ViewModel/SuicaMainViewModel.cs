/*
 * Holds the state of the main card screen's view model. Card lists and the current-card CID and
 * IDm subjects are forwarded from the application state service. The use-case services are taken
 * from the session providers, and the other services are injected. The recovery flags and the
 * bindable properties raise change notifications through ReactiveUI, so bound views refresh when a
 * value actually changes.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Suica.Model;
using Suica.Model.Infomations;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAIQIR;
using Suica.Model.ApplicationPreferences;
using static MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse;
using System.Collections.ObjectModel;
using System.Net.Mail;
using MFCCommonLibrary.Exceptions;
using static MobileSuicaNGAPI.API.NAIQIR.GetSuicaSfHistoryResponse;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Realms;
using DynamicData;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.UseCaseSessionProviders;
using Newtonsoft.Json;
using MFCCommonLibrary;
using static System.Net.WebRequestMethods;
using System.Text.Json.Serialization;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
using Suica.Model.OneShotCreditCard;
using Suica.Debug.Utility;
using Suica.Model.Extensions;
using Suica.Model.AutoLoginSettings;
using Suica.Model.Charge;
using Suica.Model.ChangeMembership;
using Suica.Model.NetPayment;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Recovery;
using Suica.Model.Redelivery;
using Suica.Model.SuicaDelete;

namespace Suica.ViewModel;

public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
{

    private const string TAG = "SuicaMainViewModel";

    /// <summary>
    /// Expression-bodied, so each read goes to _appStateService and the view model keeps no list of
    /// its own. ReadOnlyObservableCollection has no mutators, so any change to these lists comes
    /// from the service side.
    /// </summary>
    public ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Card> CardList => _appStateService.CardList;
    public ReadOnlyObservableCollection<ICard> SuicaCardInfoList => _appStateService.SuicaCardInfoList;
    public ReadOnlyObservableCollection<CardProperty> SuicaPassProperties => _appStateService.SuicaPassProperties;
    /// <summary>
    /// ReplaySubject hands a subscriber the values already pushed, so one that attaches after the
    /// current card was chosen still receives its CID or IDm.
    /// </summary>
    private ReplaySubject<string> CurrentSuicaCardCidSubject => _appStateService.CurrentSuicaCardCidSubject;
    private ReplaySubject<string> CurrentSuicaCardIdmSubject => _appStateService.CurrentSuicaCardIdmSubject;


    /// <summary>
    /// Readonly, so each of these is assigned once, in a constructor or initializer, and stays
    /// fixed for the view model's lifetime.
    /// </summary>
    private readonly ISuicaInfomationProvider _suicaInfomationProvider;
    private readonly Suica.Model.ApplicationPreferences.IPreferencesManager _preferencesManager;
    private readonly IGreenTicketViewParam _greenTicketViewParam;
    private readonly INoticeDialogManager _noticeDialogManager;
    private readonly IFelicaProvider _felicaProvider;
    private readonly ITopMenuSessionProvider _topMenuSessionProvider;
    private readonly ISuicaManageTopSessionProvider _suicaManageTopSessionProvider;
    private readonly IChargeSessionProvider _chargeSessionProvider;
    private readonly IInfomationDetailViewModelParam _infomationDetailViewModelParam;
    private readonly IAppProperties _appProperties;
    private readonly IOneShotCreditCardService _oneShotCreditCardService;
    private readonly IAutoLoginSettingsManager _autoLoginSettingsManager;
    /// <summary>
    /// The use-case services of the current session, taken from the session providers on each use
    /// (as the rest of this class takes them), so that they are the instances the next screens of
    /// the flow share.
    /// </summary>
    private IRecoveryService _recoveryService => _topMenuSessionProvider.GetRecoveryService();
    /// <summary>
    /// Because each read calls the provider again, two reads can yield different instances if the
    /// provider's session changes between them.
    /// </summary>
    private IChargeService _chargeService => _chargeSessionProvider.GetChargeService();
    private INetPaymentService _netPaymentService => _suicaManageTopSessionProvider.GetNetPaymentService();
    private ISuicaDeleteService _suicaDeleteService => _suicaManageTopSessionProvider.GetSuicaDeleteService();
    private IRedeliveryCommuterPassService _redeliveryCommuterPassService => _topMenuSessionProvider.GetRedeliveryCommuterPassService();
    private IChangeMembershipService _changeMembershipService => _topMenuSessionProvider.GetChangeMembershipService();
    private IReceiveSuicaPocketService _receiveSuicaPocketService => _topMenuSessionProvider.GetReceiveSuicaPocketService();
    /// <summary>
    /// What the last recovery of an unfinished process settled; set by CheckSSSResultProcessAsync
    /// and read when the recovery's result is shown.
    /// </summary>
    private bool deletedCardWasRecoverd;
    /// <summary>
    /// Bool fields start as false, so they read false until a recovery sets them.
    /// </summary>
    private bool wasNetPayRecovered;
    private bool netPayOrSuicaPocketWasRecovered;
    /// <summary>
    /// Reading Value before _currentCid is assigned throws, because the field is still null. Once
    /// created, the helper returns the latest value of its source observable.
    /// </summary>
    public string CurrentCid => _currentCid.Value;
    private ObservableAsPropertyHelper<string> _currentCid;
    public string CurrentIDm => _currentIDm.Value;
    private ObservableAsPropertyHelper<string> _currentIDm;
    /// <summary>
    /// RaiseAndSetIfChanged stores the value and raises PropertyChanged only when it differs from
    /// the old one. For example, setting 2 while the position is already 2 notifies no one.
    /// </summary>
    public int DefaultCardSelectedPosition
    {
        get => _defaultCardSelectedPosition;
        set => this.RaiseAndSetIfChanged(ref _defaultCardSelectedPosition, value);
    }
    private int _defaultCardSelectedPosition;

    public int SelectedSuicaCardFacePosition
    {
        get => _selectedSuicaCardFacePosition;
        set => this.RaiseAndSetIfChanged(ref _selectedSuicaCardFacePosition, value);
    }
    private int _selectedSuicaCardFacePosition;
    /// <summary>
    /// Get-only, so it can be assigned only during construction, and subscribers keep one list
    /// instance.
    /// </summary>
    public IObservableList<SuicaCardFaceInfo> SuicaCardFaceInfoList { get; }
    private ObservableCollection<SuicaCardFaceInfo> _suicaCardFaceInfoList;

    /// <summary>
    /// AsObservable wraps the source, so callers can subscribe but cannot cast it back and push
    /// values into it. Each read returns a new wrapper over the same source.
    /// </summary>
    public IObservable<Unit> SuicaCardFaceInfoUpdatedObservable => _suicaCardFaceInfoUpdatedObservable.AsObservable();

    public int SelectedTicketFacePosition
    {
        get => _selectedTicketFacePosition;
        set => this.RaiseAndSetIfChanged(ref _selectedTicketFacePosition, value);
    }
    private int _selectedTicketFacePosition;

    private ObservableCollection<TicketFace> _currentCardTicketFaces;
    /// <summary>
    /// A public field, not a property, so reassigning it raises no PropertyChanged, and bindings
    /// keep the instance they first read.
    /// </summary>
    public IObservableList<TicketFace> CurrentCardTicketFaces;

    /// <summary>
    /// Each flag notifies only on a real change, so setting the same value repeatedly does not make
    /// a view re-layout.
    /// </summary>
    public bool ClBoughtTicket_Visibility
    {
        get => _clBoughtTicket_Visibility;
        set => this.RaiseAndSetIfChanged(ref _clBoughtTicket_Visibility, value);
    }
    private bool _clBoughtTicket_Visibility;
    public bool ClNoTicket_Visibility
    {
        get => _clNoTicket_Visibility;
        set => this.RaiseAndSetIfChanged(ref _clNoTicket_Visibility, value);
    }
    private bool _clNoTicket_Visibility;

    public bool BtCardStatus_Visibility
    {
        get => _btCardStatus_Visibility;
        set => this.RaiseAndSetIfChanged(ref _btCardStatus_Visibility, value);
    }
    private bool _btCardStatus_Visibility;
    public bool BannerCardStatus_Visibility
    {
        get => _bannerCardStatus_Visibility;
        set => this.RaiseAndSetIfChanged(ref _bannerCardStatus_Visibility, value);
    }
    private bool _bannerCardStatus_Visibility;
    public eUnfinishedState CurrentCardPosition_UnfinishedState
    {
        get => _currentCardPosition_UnfinishedState;
        set => this.RaiseAndSetIfChanged(ref _currentCardPosition_UnfinishedState, value);
    }
    private eUnfinishedState _currentCardPosition_UnfinishedState;
    private GetSuicaSfHistoryResponse _response;
    /// <summary>
    /// A plain public field: other code can write it directly, and no change notification follows.
    /// </summary>
    public bool callingFromMessage;
    /// <summary>
    /// Get-only, so the command is created once during construction and the same instance stays
    /// bound.
    /// </summary>
    public ReactiveCommand<Unit, Unit> Cmd_FooterButton_Click { get; }
    private ObservableCollection<BannerInfo> _displayBannerInfo;
    private ObservableAsPropertyHelper<bool> _isRefund;
    /// <summary>
    /// The nullable type lets the helper yield null when no refund reservation state is known.
    /// </summary>
    private ObservableAsPropertyHelper<GetSuicaCardInfoResponse.eRefundReservationState?> _refundType;


    /// <summary>
    /// Three-state integer visibility codes, ordered gone (0) &lt; invisible (1) &lt; visible (2),
    /// for targets that need more than the bool flags above offer.
    /// </summary>
    private const int ViewGone = 0;
    private const int ViewInvisible = 1;
    private const int ViewVisible = 2;

}
