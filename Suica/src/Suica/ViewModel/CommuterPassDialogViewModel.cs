/*
 * Backs a modal view that shows the current commuter pass's ticket face and offers two actions:
 * opening the pass menu or closing. The constructor takes the current pass provider from the
 * top-menu session provider and binds each face value to a read-only property. It also derives the
 * title, the period text and the visibility of the second section. Both commands reset the session
 * provider first. The menu command then loads the pass-menu state in the background and navigates,
 * while the close command signals dismissal.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAIQCI;
using ReactiveUI;

using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.OneShotCreditCard;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using Suica.Model.UseCaseSessionProviders;
using MobileSuicaNGAPI.Interfaces;

namespace Suica.ViewModel;

/// <summary>
/// 上書きダイアログ
/// 定期売上モーダル
/// </summary>
public class CommuterPassDialogViewModel : SuicaDialogBaseViewModel
{
    /// <summary>
    /// The logger passed to the base is null. Every ObservableAsPropertyHelper created here goes
    /// into _disposeBag, so its subscription ends when that bag is disposed.
    /// </summary>
    public CommuterPassDialogViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        ITopMenuSessionProvider topMenuSessionProvider,
        ITextResourceProvider textResourceProvider,
        IOneShotCreditCardService oneShotCreditCardService) : base(backgroundTaskService, appStateService, null)
    {
        _topMenuSessionProvider = topMenuSessionProvider;
        _ticketFaceProvider = topMenuSessionProvider.GetCurrentCommuterPassProvider();
        _oneShotCreditCardService = oneShotCreditCardService;

        // Cid and IDm come from the provider's streams and are later used both for the card lookup
        // below and as the arguments of the pass-menu request.
        _cid = _ticketFaceProvider.CurrentCommuterPassCid.ToProperty(this, x => x.Cid)
            .DisposeWith(_disposeBag);
        _idm = _ticketFaceProvider.CurrentCommuterPassIDm.ToProperty(this, x => x.IDm)
            .DisposeWith(_disposeBag);

        _passType = _ticketFaceProvider.PassType.ToProperty(this, vm => vm.PassType).DisposeWith(_disposeBag);

        _departureStation = _ticketFaceProvider.DepartureStation.ToProperty(this, vm => vm.DepartureStation)
            .DisposeWith(_disposeBag);
        _specialSection = _ticketFaceProvider.SpecialSection.ToProperty(this, vm => vm.SpecialSection).DisposeWith(_disposeBag);
        _isSpecialSectionVisible = _ticketFaceProvider.IsSpecialSectionVisible.ToProperty(this, vm => vm.IsSpecialSectionVisible).DisposeWith(_disposeBag);
        _routedStationSummaryDisplay = _ticketFaceProvider.RoutedStationSummaryDisplay.ToProperty(
                this,
                vm => vm.RoutedStationSummaryDisplay)
            .DisposeWith(_disposeBag);
        
        _arrivalStation = _ticketFaceProvider.ArrivalStation.ToProperty(this, vm => vm.ArrivalStation)
            .DisposeWith(_disposeBag);
        _fareDisplay = _ticketFaceProvider.Fare.ToProperty(this, x => x.FareDisplay)
            .DisposeWith(_disposeBag);

        _name = _ticketFaceProvider.Name.ToProperty(this, vm => vm.Name).DisposeWith(_disposeBag);
        _publishDate = _ticketFaceProvider.PublishDate.ToProperty(this, vm => vm.PublishDate).DisposeWith(_disposeBag);

        _selectedPeriod = _ticketFaceProvider.TermOfValidity.ToProperty(this, vm => vm.SelectedPeriod)
            .DisposeWith(_disposeBag);
        // A null period is shown as "0"; otherwise the number is formatted as is, e.g. 6 becomes
        // "6".
        _selectedPeriodDisplay = this.WhenAnyValue(x => x.SelectedPeriod)
            .Select(period => period.HasValue ? $"{period}" : "0")
            .ToProperty(
                this,
                x => x.SelectedPeriodDisplay)
            .DisposeWith(_disposeBag);

        _usingStartDate = _ticketFaceProvider.UsingStartDate.ToProperty(this, vm => vm.UsingStartDate)
            .DisposeWith(_disposeBag);
        _usingEndDate = _ticketFaceProvider.UsingEndDate.ToProperty(this, vm => vm.UsingEndDate)
            .DisposeWith(_disposeBag);
        _expired = _ticketFaceProvider.UsingExpired.ToProperty(this, vm => vm.Expired)
            .DisposeWith(_disposeBag);
        
        // The title needs both the pass type and the period. While either is null the title is an
        // empty string; once both are known, e.g. a type with period 3, the text comes from
        // GetPassTitleForTicket using the text resource provider.
        _tvCommuterPassTitle = this.WhenAnyValue(vm => vm.PassType,
                vm => vm.SelectedPeriod,
                (x, y) => new { PassType = x, SelectedPeriod = y })
            .Select(x =>
            {
                if (!(x.PassType.HasValue && x.SelectedPeriod.HasValue))
                {
                    return string.Empty;
                }

                return x.PassType.Value.GetPassTitleForTicket(x.SelectedPeriod.Value , textResourceProvider);
            })
            .ToProperty(this, x => x.TvCommuterPassTitle)
            .DisposeWith(_disposeBag);
        
        _passExpiryState = _ticketFaceProvider.PassExpiryState.ToProperty(this, x => x.PassExpiryState)
            .DisposeWith(_disposeBag);
        // A null ContinuedPassFlag counts as false, so CanContinue is true only when the ticket
        // face explicitly sets the flag.
        _canContinue = _ticketFaceProvider.CurrentCommuterPassTicketFace
            .Select(x => x.ContinuedPassFlag.GetValueOrDefault())
            .ToProperty(this, x => x.CanContinue)
            .DisposeWith(_disposeBag);
        _departureStation2 =
            _ticketFaceProvider.DepartureStation2.ToProperty(this, vm => vm.DepartureStation2)
                .DisposeWith(_disposeBag);
        _arrivalStation2 = _ticketFaceProvider.ArrivalStation2.ToProperty(this, vm => vm.ArrivalStation2)
            .DisposeWith(_disposeBag);

        // The second section is shown only when both its departure and arrival station are
        // non-empty; one station alone keeps it hidden.
        _isVisible2ndSection = this.WhenAnyValue(
            vm => vm.DepartureStation2,
            vm => vm.ArrivalStation2,
            (dep, arr) => !string.IsNullOrEmpty(dep) && !string.IsNullOrEmpty(arr)
        ).ToProperty(this, vm => vm.IsVisible2ndSection).DisposeWith(_disposeBag);

        // The lookup reads Cid through _cid, so it depends on the provider's Cid stream having
        // delivered a value by this point.
        var currentCard = _appStateService.CardList.FirstOrDefault(card => card.Cid == Cid);
        // The pass menu is offered only when the card is in neither the sfDownload nor the unfinished
        // unfinished state. This is set once here and is not updated if the card state changes
        // later.
        IsBtPassMenuEnabled = currentCard.UnfinishedState != GetSuicaCardInfoResponse.eUnfinishedState.sfDownload
                              && currentCard.UnfinishedState != GetSuicaCardInfoResponse.eUnfinishedState.unfinished;

        // Three steps run in order: the session is reset, the pass-menu state is fetched and
        // awaited, and then navigation happens. The bool returned by the fetch is not used here.
        Cmd_BtPassMenu_Click = CreateMSAsyncCommand(
            async () =>
            {
                // 初期化
                topMenuSessionProvider.Initialize();

                await InitCommuterPassConditionImpl();

                // 遷移
                Transition<CommuterPassMainParentViewModel>();
            }
        );

        // Resets the session provider, then pushes a Unit onto _dismissStream.
        Cmd_CloseButton_Click = CreateMSCommand(() =>
        {
            topMenuSessionProvider.Initialize();

            _dismissStream.OnNext(Unit.Default);
        });
    }

    public ReactiveCommand<Unit, Unit> Cmd_BtPassMenu_Click { get; private set; }

    public ReactiveCommand<Unit, Unit> Cmd_CloseButton_Click { get; private set; }
    

    public string Cid => _cid.Value;

    public string IDm => _idm.Value;

    public CommuterPassPurchaseBusinessType PurchaseBusinessType => _purchaseBusinessType.Value;

    public string DepartureStation => _departureStation.Value;

    public string ArrivalStation => _arrivalStation.Value;

    public string DepartureStation2 => _departureStation2.Value;

    public string ArrivalStation2 => _arrivalStation2.Value;

    public bool IsVisible2ndSection => _isVisible2ndSection.Value;

    public string RoutedStationSummaryDisplay => _routedStationSummaryDisplay.Value;

    public string SpecialSection => _specialSection.Value;

    public bool IsSpecialSectionVisible => _isSpecialSectionVisible.Value;

    public PassType? PassType => _passType.Value;

    public int? FareDisplay => _fareDisplay.Value;

    public int? SelectedPeriod => _selectedPeriod.Value;
    public string SelectedPeriodDisplay => _selectedPeriodDisplay.Value;

    public DateTime? UsingStartDate => _usingStartDate.Value;
    public DateTime? UsingEndDate => _usingEndDate.Value;
    public int? Expired => _expired.Value;

    public string Name => _name.Value;

    public DateTime? PublishDate => _publishDate.Value;

    public TicketExpiryState? PassExpiryState => _passExpiryState.Value;

    public bool CanContinue => _canContinue.Value;

    public string TvCommuterPassTitle => _tvCommuterPassTitle.Value;

    /// <summary>
    /// Resets the one-shot credit card info before the request. It then runs GetPassMenuObservable
    /// with the current IDm and Cid through ExecuteBackGroundTask, passing an empty string as the
    /// second argument, and returns the resulting bool.
    /// </summary>
    private async Task<bool> InitCommuterPassConditionImpl()
    {
        // The state provider is looked up on each call rather than stored, so it reflects the
        // session after the Initialize call in the menu command.
        var provider = _topMenuSessionProvider?.GetCommuterPassStateProvider();

        _oneShotCreditCardService.InitCreditCardInfo();

        var result = await ExecuteBackGroundTask(async _ =>
            {
                return await provider.GetPassMenuObservable(IDm, Cid);
            }, string.Empty
        );
        return result;
    }

    /// <summary>
    /// Raises a change notification only when the value differs, so bindings update if the flag is
    /// set after construction.
    /// </summary>
    public bool IsBtPassMenuEnabled
    {
        get => _isBtPassMenuEnabled;
        set => this.RaiseAndSetIfChanged(ref _isBtPassMenuEnabled, value);
    }

    private readonly ITopMenuSessionProvider _topMenuSessionProvider;
    /// <summary>
    /// Fetched once in the constructor; every face property below is bound to this one provider
    /// instance.
    /// </summary>
    private readonly ICurrentCommuterPassProvider _ticketFaceProvider;
    private readonly IOneShotCreditCardService _oneShotCreditCardService;
    /// <summary>
    /// Each helper exposes the latest value of its stream and holds its default until the stream
    /// first emits.
    /// </summary>
    private ObservableAsPropertyHelper<string> _cid;
    private ObservableAsPropertyHelper<string> _idm;
    private readonly ObservableAsPropertyHelper<CommuterPassPurchaseBusinessType> _purchaseBusinessType;
    private ObservableAsPropertyHelper<string> _departureStation;

    private ObservableAsPropertyHelper<string> _arrivalStation;
    private ObservableAsPropertyHelper<string> _departureStation2;
    private ObservableAsPropertyHelper<string> _arrivalStation2;
    private ObservableAsPropertyHelper<bool> _isVisible2ndSection;
    private ObservableAsPropertyHelper<string> _routedStationSummaryDisplay;
    private ObservableAsPropertyHelper<string> _specialSection;
    private ObservableAsPropertyHelper<bool> _isSpecialSectionVisible;
    private ObservableAsPropertyHelper<PassType?> _passType;
    private readonly ObservableAsPropertyHelper<int?> _fareDisplay;
    private ObservableAsPropertyHelper<int?> _selectedPeriod;
    private readonly ObservableAsPropertyHelper<string> _selectedPeriodDisplay;
    private ObservableAsPropertyHelper<DateTime?> _usingStartDate;
    private ObservableAsPropertyHelper<DateTime?> _usingEndDate;
    private ObservableAsPropertyHelper<int?> _expired;
    private ObservableAsPropertyHelper<string> _name;
    private ObservableAsPropertyHelper<DateTime?> _publishDate;
    private readonly ObservableAsPropertyHelper<TicketExpiryState?> _passExpiryState;
    private readonly ObservableAsPropertyHelper<bool> _canContinue;
    private readonly ObservableAsPropertyHelper<string> _tvCommuterPassTitle;
    private bool _isBtPassMenuEnabled;
}
