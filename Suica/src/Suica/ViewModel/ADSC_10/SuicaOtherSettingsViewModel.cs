/*
 * Lets the user edit three on/off service settings of a card and submit them. Each switch property
 * reads and writes a stream in the settings service. Every write calls SwitchButtonChangedEvent,
 * which enables the footer only while the switches differ from the snapshot taken in the
 * constructor. The button command sends one request with the card identifiers and all three
 * current values in a background task. It then registers a success or failure callback based on
 * the result code: success shows a dialog and returns to the management top, while failure only
 * shows a dialog.
 */
using ReactiveUI;
using Suica.Model.SuicaOtherSettings;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using System.Reactive;
using Suica.Model.Utils;
using Suica.Model.Enum;

namespace Suica.ViewModel.ADSC_10;

/// <summary>
/// スイカその他設定ViewModel
/// </summary>
public class SuicaOtherSettingsViewModel : SuicaBaseViewModel
{
     private readonly ISuicaOtherSettingsService _suicaOtherSettingsService;

    /// <summary>
    /// Holds the three switch values from construction time. Only SfUsable, VoiceGuidance and
    /// ShinkansenBySF are read, as the baseline for SwitchButtonChangedEvent.
    /// </summary>
    private readonly RequestServInfoChgCard defaultButtonStatus;

    public Interaction<Unit, Unit> ChangeSettingSucceedInteraction = new Interaction<Unit, Unit>();
    public Interaction<Unit, Unit> ChangeSettingfailedInteraction = new Interaction<Unit, Unit>();
    public Interaction<Unit, Unit> SpecialLinkClickInteraction = new Interaction<Unit, Unit>();

    /// <summary>
    /// コンストラクタ
    /// </summary>
	public SuicaOtherSettingsViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        ISuicaOtherSettingsService suicaOtherSettingsService)
        : base(backgroundTaskService, appStateService, null)
	{
        _suicaOtherSettingsService = suicaOtherSettingsService;
		Button_Click = CreateMSAsyncCommand(Button_ClickImpl);
        SpecialLink_Click = CreateMSAsyncCommand(SpecialLink_ClickImpl);

        // The snapshot is taken before any setter runs, so the baseline is whatever the service
        // held when the screen was created.
        defaultButtonStatus = new RequestServInfoChgCard
        {
            SfUsable = _suicaOtherSettingsService.IsSfUsableEnabled.Value,
            VoiceGuidance = _suicaOtherSettingsService.IsVoiceGuidanceEnabled.Value,
            ShinkansenBySF = _suicaOtherSettingsService.IsTouchDeGoShinkansenEnabled.Value
        };
    }

    /// <summary>
    /// いつでも改札画面への遷移の有無
    /// </summary>
    public bool IsSfUsableEnabled
    {
        get
        {
            // TryGetValue leaves value at false when the stream has none, so an empty stream shows
            // as off.
            _suicaOtherSettingsService.IsSfUsableEnabled.TryGetValue(out var value);

            return value;
        }
        set
        {
            _suicaOtherSettingsService.IsSfUsableEnabled.OnNext(value);
            // The footer state is recomputed after the new value is pushed, so the comparison sees
            // that value.
            SwitchButtonChangedEvent();
            this.RaisePropertyChanged();
        }
    }

    /// <summary>
    /// スイカ話しかけガイドの有無
    /// </summary>
    public bool IsVoiceGuidanceEnabled
    {
        get
        {
            _suicaOtherSettingsService.IsVoiceGuidanceEnabled.TryGetValue(out var value);

            return value;
        }
        set
        {
            _suicaOtherSettingsService.IsVoiceGuidanceEnabled.OnNext(value);
            SwitchButtonChangedEvent();
            this.RaisePropertyChanged();
        }
    }

    /// <summary>
    /// モバイルSuica特急券のスイカ情報登録の有無
    /// </summary>
    public bool IsTouchDeGoShinkansenEnabled
    {
        get
        {
            _suicaOtherSettingsService.IsTouchDeGoShinkansenEnabled.TryGetValue(out var value);

            return value;
        }
        set
        {
            _suicaOtherSettingsService.IsTouchDeGoShinkansenEnabled.OnNext(value);
            SwitchButtonChangedEvent();
            this.RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Starts false. Within this class only SwitchButtonChangedEvent sets it, so the footer stays
    /// off until a switch moves away from the snapshot.
    /// </summary>
    bool isFooterButtonEnable;
    public bool IsFooterButtonEnable
    {
        get => isFooterButtonEnable;
        set => this.RaiseAndSetIfChanged(ref isFooterButtonEnable, value);
    }

    /// <summary>
    /// ボタンクリックアクション
    /// </summary>
    public ReactiveCommand<Unit, Unit> Button_Click { get; private set; }

    /// <summary>
    /// ボタンクリックアクション実処理
    /// </summary>
    async Task<Unit> Button_ClickImpl()
    {
        var cardInfo = new List<RequestServInfoChgCard>();
        var card = new RequestServInfoChgCard
        {
            Cid = await _suicaOtherSettingsService.CurrentSuicaOtherSettingsCid.GetValueOrDefault(),
            IDm = await _suicaOtherSettingsService.CurrentSuicaOtherSettingsIDm.GetValueOrDefault(),
            SfUsable = IsSfUsableEnabled,
            VoiceGuidance = IsVoiceGuidanceEnabled,
            ShinkansenBySF = IsTouchDeGoShinkansenEnabled
        };
        cardInfo.Add(card);

        // Awaiting the returned task later yields the result code returned from the lambda.
        var updateCardInfoAsync = this.ExecuteBackGroundTask(
            async (cancellationToken) =>
            {
                // The inherited _isProgressingWithLinkageData flag is set to true just before the
                // request call and back to false once it returns.
                _isProgressingWithLinkageData = true;
                var code = await _suicaOtherSettingsService.RequestServInfoChgObservable(cardInfo);
                _isProgressingWithLinkageData = false;
                return code;
            }, "");

        // Any code that IsSuccessCode rejects goes to the failure callback.
        if (BusinessResultCodeConstants.IsSuccessCode(await updateCardInfoAsync))
        {
            // The callback is handed to RegisterCallBack together with this method's name, not
            // called directly here.
            await RegisterCallBack(ChangeSettingCompletedCallback, nameof(Button_ClickImpl));
        }
        else
        {
            await RegisterCallBack(ChangeSettingFailuredCallback, nameof(Button_ClickImpl));
        }
        
        return Unit.Default;
    }

    async Task ChangeSettingCompletedCallback()
    {
        await ChangeSettingSucceedInteraction.Handle(Unit.Default);
        await this.GoSuicaManagementTop();
    }

    async Task ChangeSettingFailuredCallback()
    {
        await ChangeSettingfailedInteraction.Handle(Unit.Default);
    }

    void SwitchButtonChangedEvent()
    {
        // Example: the snapshot has SfUsable true, VoiceGuidance false and ShinkansenBySF false.
        // Turning voice guidance on enables the footer, and turning it back off makes all three
        // match again, which disables it.
        if (_suicaOtherSettingsService.IsVoiceGuidanceEnabled.Value == defaultButtonStatus.VoiceGuidance && 
            _suicaOtherSettingsService.IsSfUsableEnabled.Value == defaultButtonStatus.SfUsable &&
            _suicaOtherSettingsService.IsTouchDeGoShinkansenEnabled.Value == defaultButtonStatus.ShinkansenBySF)
        {
            IsFooterButtonEnable = false;
        }
        else
        {
            IsFooterButtonEnable = true;
        }
    }

    /// <summary>
    /// リンクボタンクリックアクション
    /// </summary>
    public ReactiveCommand<Unit, Unit> SpecialLink_Click { get; }


    /// <summary>
    /// リンクボタンクリックアクション実処理
    /// </summary>
    async Task SpecialLink_ClickImpl()
    {
        // This link path returns to the management top once the interaction completes.
        await SpecialLinkClickInteraction.Handle(Unit.Default);
        await this.GoSuicaManagementTop();
    }
}
