/*
 * Lets the user choose how to continue card registration during a charge: add a new card, cancel,
 * or switch to one of the other registered cards. Cards come from the registration service's
 * OtherCreditCards and are projected into CreditCards, while IDm and Cid mirror the current card
 * held by the app state. The next command is enabled once Mode is set, and it either transitions
 * or, for ChangeCard, calls RegisterCreditCardAsync in a background task. Success refreshes card
 * info, broadcasts a completion message and shows the success dialog, then either the auto-charge
 * dialog or a pop back. Failure only shows the failed dialog.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ReactiveUI;
using DynamicData;
using DynamicData.Binding;

using Suica.Model;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterCreditCard;

using MobileSuicaNGAPI.Util;

using static MobileSuicaNGAPI.API.NAKAMD.GetUserInfoDataResponse;

namespace Suica.ViewModel;

public class ChooseRegisterCreditCardWhenChargeViewModel : SuicaBaseViewModel
{
    private IRegisterCreditCardService _registerCreditCardService;
        
    /// <summary>
    /// Live list of CreditCard values, one per element of the service's OtherCreditCards, kept in
    /// step through a DynamicData change set.
    /// </summary>
    public IObservableList<CreditCard> CreditCards { get; private set; }

    readonly ObservableAsPropertyHelper<string> _idm;
    public string IDm => _idm.Value;

    readonly ObservableAsPropertyHelper<string> _cid;
    public string Cid => _cid.Value;

    /// <summary>
    /// Each interaction is answered by the view, and awaiting Handle waits until the view has
    /// answered.
    /// </summary>
    public Interaction<Unit, Unit> ShowSucceedDialog { get; } = new Interaction<Unit, Unit>();
    public Interaction<Unit, Unit> ShowFailedDialog { get; } = new Interaction<Unit, Unit>();

    public ReactiveCommand<Unit, Unit> GoNextButton_Click { get; private set; }

    public Interaction<Unit, Unit> ShowAutoChargeSettingDialog { get; } = new Interaction<Unit, Unit>();
    /// <summary>
    /// Backs IsShowAutoChargeSettingDialog and holds whatever the service's AutoChargeSettingNotice
    /// last emitted, or false before it first emits.
    /// </summary>
    ObservableAsPropertyHelper<bool> _showAutoChargeSettingDialog;
    public ReactiveCommand<Unit, bool> CheckAutoChargeSettingDialogCommand { get; private set; }
    private Subject<Unit> _showRegisterSucceedDialogSubject = new Subject<Unit>();

    /// <summary>
    /// Set once in the constructor from the card count at that moment, so later list changes do not
    /// update it.
    /// </summary>
    public bool IsShowCreditCardSentence {get; }

    public bool IsShowAutoChargeSettingDialog
    {
        get => _showAutoChargeSettingDialog.Value;
        // The setter stores nothing and only raises a change notification, so reads always come
        // from the notice stream.
        set => this.RaisePropertyChanged();
    }

    CreditCard? _selectedCreditCard;
    /// <summary>
    /// The card that the ChangeCard branch converts and sends to the registration service.
    /// </summary>
    public CreditCard? SelectedCreditCard
    {
        get => _selectedCreditCard;
        set => this.RaiseAndSetIfChanged(ref _selectedCreditCard, value);
    }

    RegisterCreditCardMode? _mode;
    public RegisterCreditCardMode? Mode
    {
        get => _mode;
        set => this.RaiseAndSetIfChanged(ref _mode, value);
    }

    public ChooseRegisterCreditCardWhenChargeViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IRegisterCreditCardService registerCreditCardService
    )
        : base(backgroundTaskService, appState)
    {
        _registerCreditCardService = registerCreditCardService;

        // Transform maps each service item to its CreditCard, and AsObservableList exposes the
        // result read-only.
        CreditCards = _registerCreditCardService.OtherCreditCards
            .ToObservableChangeSet()
            .Transform(card => card.CreditCard)
            .AsObservableList();


        // Zero cards, or a null list, gives false. One or more cards gives true.
        IsShowCreditCardSentence = (CreditCards?.Count ?? 0) != 0;

        // The can-execute stream maps Mode to a bool: a null Mode keeps the button disabled, and
        // any chosen mode enables it.
        GoNextButton_Click = CreateMSAsyncCommand(
            GoNextButton_ClickImpl,
            this.WhenAnyValue(vm => vm.Mode)
                .Select(mode => mode is not null));


       _showAutoChargeSettingDialog = _registerCreditCardService.AutoChargeSettingNotice
            .ToProperty(
                this,
                vm => vm.IsShowAutoChargeSettingDialog,
                initialValue: false)
                .DisposeWith(_disposeBag);

        // IDm and Cid are passed as the first two arguments of RegisterCreditCardAsync when the
        // card is changed.
        _idm = _appStateService
            .CurrentSuicaCardIdmSubject
            .ToProperty(this, x => x.IDm)
            .DisposeWith(_disposeBag);
        _cid = _appStateService
            .CurrentSuicaCardCidSubject
            .ToProperty(this, x => x.Cid)
            .DisposeWith(_disposeBag);
    }

    /// <summary>
    /// Dispatches on Mode. Only ChangeCard calls the server, and the other modes just navigate.
    /// </summary>
    async Task GoNextButton_ClickImpl()
    {
        switch(Mode)
        {
            case RegisterCreditCardMode.AddCard:
                this.Transition<InputCreditCardNumberWhenChargeViewModel>();
                break;
            case RegisterCreditCardMode.Cancel:
                Transition(PopStackKeys.StartRegisterCreditCardKey);
                break;
            case RegisterCreditCardMode.ChangeCard:
                // The call runs inside ExecuteBackGroundTask. Its Header is checked with
                // WebApiUtil.Succeeded, and a null response passes a null Header.
                await ExecuteBackGroundTask(
                    async _ => {
                        if (WebApiUtil.Succeeded((
                                    await _registerCreditCardService.RegisterCreditCardAsync(
                                        IDm,
                                        Cid,
                                        true,
                                        ConvertCreditCard(_selectedCreditCard)))
                                ?.Header))
                        {
                            // Each outcome is handed to RegisterCallBack with a method name rather
                            // than being awaited directly.
                            await RegisterCallBack(RegisterCreditCardCallback, "GoNextButton_ClickImpl");
                        }
                        else
                        {
                            await RegisterCallBack(RegisterCreditCardFailedCallback, "GoNextButton_ClickImpl");
                        }
                    });
            break;
        }
    }

    /// <summary>
    /// Order: reload card info without reading the chip, broadcast
    /// CreditCardRegisterCompletedEventArgs, then await the success dialog before choosing what
    /// follows.
    /// </summary>
    async Task RegisterCreditCardCallback()
    {
        await _appStateService.GetSuicaCardInfoAsync(isReadChip: false);
        MessageBus.Current.SendMessage(new CreditCardRegisterCompletedEventArgs());

        await ShowSucceedDialog.Handle(Unit.Default);

        // When the notice is true, it shows the auto-charge dialog and stays on this screen.
        // Otherwise it pops back to the StartRegisterCreditCardKey entry.
        if (IsShowAutoChargeSettingDialog)
            await ShowAutoChargeSettingDialog.Handle(Unit.Default);
        else
            Transition(PopStackKeys.StartRegisterCreditCardKey);
    }

    async Task RegisterCreditCardFailedCallback()
    {
        await ShowFailedDialog.Handle(Unit.Default);
    }

    /// <summary>
    /// Copies brand type, card number, period and token version into the request's card type. Any
    /// other request fields keep their defaults.
    /// </summary>
    MobileSuicaNGAPI.API.NAKAMD.RegistCreditCardInfoRequest.CreditCard ConvertCreditCard(CreditCard creditCard)
    {
        var ret = new MobileSuicaNGAPI.API.NAKAMD.RegistCreditCardInfoRequest.CreditCard()
        {
            BrandType = creditCard.BrandType,
            CardNumber = creditCard.CardNumber,
            CardPeriod = creditCard.CardPeriod,
            TokenVersion = creditCard.TokenVersion
        };

        return ret;
    }
}
