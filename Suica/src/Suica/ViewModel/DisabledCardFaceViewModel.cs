/*
 * Turns one SuicaCardFaceInfo into the bindable state for a disabled card's row: its Cid, card
 * name, main-card flag and a message explaining why the card can't be used. All four values are
 * copied in the constructor and not refreshed afterwards, though their setters raise change
 * notifications. The message is picked by a fixed order of checks over the card's status, nega
 * flag and condition.
 */
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NAIQCI;
using ReactiveUI;

using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using System.Reactive.Linq;
using MobileSuicaNGAPI.Interfaces;

namespace Suica.ViewModel;

/// <summary>
/// 無効Suicaのセルリストの各要素のViewModel
/// </summary>
public class DisabledCardFaceViewModel : SuicaBaseViewModel
{
    private readonly SuicaCardFaceInfo _suicaCardFaceInfo;
    private string _cid;
    private string _cardName;
    private bool _isMainCard;
    private string _disabledReason;

    /// <summary>
    /// The logger is optional and goes to the base unchanged. The reason is computed last, from the
    /// card status, nega flag and card condition of the same info object.
    /// </summary>
    public DisabledCardFaceViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        SuicaCardFaceInfo suicaCardFaceInfo,
        ILogger? logger = null)
        : base(backgroundTaskService, appStateService, logger)
    {
        _suicaCardFaceInfo = suicaCardFaceInfo;
        Cid = suicaCardFaceInfo.Cid;
        CardName = suicaCardFaceInfo.CardName;
        IsMainCard = suicaCardFaceInfo.IsMainCard;
        var cardStatus = suicaCardFaceInfo.CardStatus;
        var negaState = suicaCardFaceInfo.IsNegaState;
        DisabledReason = GetDisabledReason(_suicaCardFaceInfo.CardCondition, cardStatus, negaState);
    }

    public string Cid
    {
        get { return _cid; }
        set { this.RaiseAndSetIfChanged(ref _cid, value); }
    }

    public string CardName
    {
        get { return _cardName; }
        set { this.RaiseAndSetIfChanged(ref _cardName, value); }
    }

    public bool IsMainCard
    {
        get { return _isMainCard; }
        set { this.RaiseAndSetIfChanged(ref _isMainCard, value); }
    }

    public string DisabledReason
    {
        get => _disabledReason;
        set => this.RaiseAndSetIfChanged(ref _disabledReason, value);
    }

    /// <summary>
    /// The checks run in order and the first match wins. An in-process status beats everything, the
    /// nega flag comes next, and only then is the condition mapped. For example, a card with
    /// STATUS_IN_PROCESS and negaState true gets the T009 text, not T008. The available condition
    /// returns the literal "available", and any unlisted condition returns an empty string.
    /// </summary>
    private string GetDisabledReason(GetSuicaCardInfoResponse.eCardCondition condition, int cardStatus, bool negaState)
    {
        if (cardStatus == MfCardStatus.STATUS_IN_PROCESS) return _disableCause_inProcess;
        
        if (negaState) return _disableCause_chipnega;

        return condition switch
        {
            GetSuicaCardInfoResponse.eCardCondition.quit => _disableCause_quit,
            GetSuicaCardInfoResponse.eCardCondition.available => "available",
            GetSuicaCardInfoResponse.eCardCondition.idmNone => _disableCause_idmNone,
            GetSuicaCardInfoResponse.eCardCondition.reissue => _disableCause_reissue,
            GetSuicaCardInfoResponse.eCardCondition.modelChange => _disableCause_modelChange,
            GetSuicaCardInfoResponse.eCardCondition.icChipGenerationExchange => _disableCause_icChipGenerationExchange,
            GetSuicaCardInfoResponse.eCardCondition.negaRecovery => _disableCause_negaRecovery,
            GetSuicaCardInfoResponse.eCardCondition.nega => _disableCause_nega,
            _ => "",
        };
    }

    /// <summary>
    /// Each message ends in its own code in parentheses, so causes with identical wording, such as
    /// T002 and T003 or T004 and T008, still produce distinguishable text.
    /// </summary>
    private static readonly string _disableCause_idmNone                 = "このSuicaはご利用になれません。（T001）";
    private static readonly string _disableCause_icChipGenerationExchange = "このSuicaは更新が必要です。一度、Suicaの預入れをしたあと、受け取りを行うことで、更新できます。（T002）";
    private static readonly string _disableCause_negaRecovery             = "このSuicaは更新が必要です。一度、Suicaの預入れをしたあと、受け取りを行うことで、更新できます。（T003）";
    private static readonly string _disableCause_nega                     = "このSuicaはご利用になれません。サポートセンターまでご連絡ください。（T004）";
    private static readonly string _disableCause_reissue                  = "このSuicaは再発行登録済みのため、ご利用になれません。Suicaの預入れ（削除手続き）をしてください。（T005）";
    private static readonly string _disableCause_modelChange              = "Suicaの預け入れ中です。しばらくお待ちください。（T006）";
    private static readonly string _disableCause_quit                     = "このSuicaは払い戻し済みのため、ご利用になれません。Suicaの預入れ（削除手続き）をしてください。（T007）";
    private static readonly string _disableCause_chipnega                 = "このSuicaはご利用になれません。サポートセンターまでご連絡ください。（T008）";
    private static readonly string _disableCause_inProcess                = "Suicaの発行中です。しばらくお待ちください。（T009）";
}
