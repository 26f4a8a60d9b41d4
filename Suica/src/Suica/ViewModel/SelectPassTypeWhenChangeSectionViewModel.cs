/*
 * Drives the screen where the user picks a pass type while changing a pass's section. Three radio
 * commands each turn one check flag on and the other two off, reinitialize the shared
 * change-section service and, for the commuter and green types, publish the chosen PassType
 * through that service's replay subject. The footer command is enabled once any flag is set. It
 * then shows a blockage popup, prepares the student purchase flow, or moves on to station input.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.Services;
using ReactiveUI;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.ViewModel;

public class SelectPassTypeWhenChangeSectionViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// Exposes the change-section service's own subject, so values pushed here are seen by every
    /// other holder of that service; as a ReplaySubject it also replays its buffered values to
    /// later subscribers.
    /// </summary>
    public ReplaySubject<PassType?> CommuterPassType => _changePassSectionService.CommuterPassType;

    public ReactiveCommand<Unit, Unit> RbGreenCommuterPass_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> RbCommuterPass_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> RbStudentPass_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
    
    public ReactiveCommand<Unit, Unit> ShowHeaderCautionDialog { get; private set; }

    #region 定期券のリストボタン

    /// <summary>
    /// Each radio click command turns one of these three flags on and the other two off, so after
    /// any click at most one is true.
    /// </summary>
    private bool _isCommuterPassChecked;
    public bool IsCommuterPassChecked
    {
        get => _isCommuterPassChecked;
        set => this.RaiseAndSetIfChanged(ref _isCommuterPassChecked, value);
    }

    private bool _isGreenCommuterPassChecked;
    public bool IsGreenCommuterPassChecked
    {
        get => _isGreenCommuterPassChecked;
        set => this.RaiseAndSetIfChanged(ref _isGreenCommuterPassChecked, value);
    }

    private bool _isStudentPassChecked;
    public bool IsStudentPassChecked
    {
        get => _isStudentPassChecked;
        set => this.RaiseAndSetIfChanged(ref _isStudentPassChecked, value);
    }

    #endregion
    
    /// <summary>
    /// Starts false and each radio click sets it true; nothing in this class sets it back to false,
    /// and the footer command's enablement comes from IsPassTypeChecked rather than from this flag.
    /// </summary>
    private bool _footerButtonEnabled = false;
    public bool FooterButtonEnabled 
    {
        get => _footerButtonEnabled;
        set => this.RaiseAndSetIfChanged(ref _footerButtonEnabled, value);
    }

    /// <summary>
    /// Emits true while at least one flag is set; after RbCommuterPass_Click it computes
    /// true|false|false = true. Each read builds a new observable, and the constructor reads it
    /// once as the footer's canExecute.
    /// </summary>
    private IObservable<bool> IsPassTypeChecked =>
        this.WhenAnyValue(
            x => x.IsCommuterPassChecked,
            x => x.IsGreenCommuterPassChecked,
            x => x.IsStudentPassChecked,
            (isCommuterPassChecked,isGreenPassChecked,isStudentPassChecked) =>
                isCommuterPassChecked|isGreenPassChecked|isStudentPassChecked)
            ;
    
    private readonly IChangePassSectionService _changePassSectionService;
    private readonly ICommuterPassStateProvider _commuterPassStateProvider;
    private readonly ICommuterPassPurchaseService _commuterPassPurchaseService;

    
    private readonly ObservableAsPropertyHelper<bool> _isSchoolPassServiceBlockage;
    public bool IsSchoolPassServiceBlockage => _isSchoolPassServiceBlockage.Value;
    
    private readonly ObservableAsPropertyHelper<bool> _isOtherCompanyValidPass;
    public bool IsOtherCompanyValidPass => _isOtherCompanyValidPass.Value;
    
    #region Interactions
    /// <summary>
    /// The view must register handlers; awaiting Handle suspends the calling command until a
    /// handler completes, and ReactiveUI throws if no handler is registered.
    /// </summary>
    public Interaction<Unit, Unit> HeaderCautionDialogInteraction = new Interaction<Unit, Unit>();
    public Interaction<Unit, Unit> ShowSchoolPassServiceBlockagePopup = new Interaction<Unit, Unit>();
    #endregion
    
    public SelectPassTypeWhenChangeSectionViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IChangePassSectionService changePassSectionService,
        ICommuterPassStateProvider commuterPassStateProvider,
        ICommuterPassPurchaseService commuterPassPurchaseService
    ) : base(backgroundTaskService, appStateService)
    {
        _changePassSectionService = changePassSectionService;
        _commuterPassStateProvider = commuterPassStateProvider;
        _commuterPassPurchaseService = commuterPassPurchaseService;

        // Mirrors the state provider's streams into bindable properties; the subscriptions are
        // held in _disposeBag and end when it is disposed.
        _isSchoolPassServiceBlockage = _commuterPassStateProvider.SchoolPassServiceBlockage
            .ToProperty(this, x => x.IsSchoolPassServiceBlockage)
            .DisposeWith(_disposeBag);
        
        _isOtherCompanyValidPass = _commuterPassStateProvider.OtherCompanyValidPass
            .ToProperty(this, vm => vm.IsOtherCompanyValidPass)
            .DisposeWith(_disposeBag);

        #region Commands

        RbCommuterPass_Click = CreateMSCommand(
            execute: RbCommuterPass_ClickImpl);
        
        RbGreenCommuterPass_Click = CreateMSCommand(
            execute: RbGreenCommuterPass_ClickImpl);

        RbStudentPass_Click = CreateMSCommand(
            execute: RbStudentPass_ClickImpl);
        
        // Cannot execute until IsPassTypeChecked emits true, so the footer stays disabled until a
        // type is chosen.
        FooterButton_Click = CreateMSAsyncCommand(
            execute: FooterButton_ClickImpl,
            canExecute: IsPassTypeChecked,
            isBusyTask: true);

        ShowHeaderCautionDialog = CreateMSAsyncCommand(
            execute: ShowHeaderCautionDialogImpl,
            isBusyTask: true);

        #endregion 
    }

    /// <summary>
    /// Sets the flags and footer, reinitializes the change-section service through ResetInputs, and
    /// only then publishes GreenPass, so the new type is pushed after the reset.
    /// </summary>
    void RbGreenCommuterPass_ClickImpl()
    {
        IsGreenCommuterPassChecked = true;
        IsCommuterPassChecked = false;
        IsStudentPassChecked = false;
        FooterButtonEnabled = true;
        ResetInputs();
        CommuterPassType.OnNext(PassType.GreenPass);
    }
    
    /// <summary>
    /// Same sequence as the green click, ending by publishing CommuterPass to the shared subject.
    /// </summary>
    void RbCommuterPass_ClickImpl()
    {
        IsCommuterPassChecked = true;
        IsGreenCommuterPassChecked = false;
        IsStudentPassChecked = false;
        FooterButtonEnabled = true;
        ResetInputs();
        CommuterPassType.OnNext(PassType.CommuterPass);
    }

    /// <summary>
    /// Sets the flags and resets the service like the other clicks but publishes no PassType;
    /// FooterButton_ClickImpl detects the student choice from IsStudentPassChecked.
    /// </summary>
    void RbStudentPass_ClickImpl()
    {
        IsStudentPassChecked = true;
        IsCommuterPassChecked = false;
        IsGreenCommuterPassChecked = false;
        FooterButtonEnabled = true;
        ResetInputs();
    }

    /// <summary>
    /// With the student flag set and a school-pass blockage, only the popup is shown and no
    /// transition is registered. A student choice without blockage first calls Initialize(true) on
    /// the purchase service, then marks the reservation student flow, then queues the purchasing
    /// guide. Any other type queues station input. Transitions go through RegisterCallBack under
    /// this method's name instead of being called directly.
    /// </summary>
    private async Task FooterButton_ClickImpl()
    {
        if (IsStudentPassChecked)
        {
            // 学校の障害のケースは説明するポップアップを開く
            if (IsSchoolPassServiceBlockage)
            {
                await ShowSchoolPassServiceBlockagePopup.Handle(Unit.Default);
            }
            else
            {
                _commuterPassPurchaseService.Initialize(true);
                _commuterPassPurchaseService.IsReservationStudentPassFlow.OnNext(true);
                RegisterCallBack(() =>
                {
                    Transition<CommuterPassStudentPurchasingGuideViewModel>();
                },nameof(FooterButton_ClickImpl));
            }
        }
        else
        {
            RegisterCallBack(() =>
            {
                Transition<InputPassStationsWhenChangeSectionViewModel>();
            },nameof(FooterButton_ClickImpl));
        }
    }

    /// <summary>
    /// Every radio click calls this before publishing, so each new choice starts from a
    /// reinitialized change-section service.
    /// </summary>
    private void ResetInputs()
    {
        _changePassSectionService.Initialize();
    }

    private async Task ShowHeaderCautionDialogImpl()
    {
        await HeaderCautionDialogInteraction.Handle(Unit.Default);
    }
}
