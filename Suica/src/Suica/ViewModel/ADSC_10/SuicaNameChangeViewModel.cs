/*
 * Lets the user edit a card's name and submit it. The name is kept in the service's
 * CurrentSuicaCardName stream: the setter cleans each edit and pushes it there, the getter reads
 * the latest value, and IsValidSuicaName watches the stream to gate the footer command. When the
 * command runs, it validates the name and either shows a validation message or sends a one-card
 * update in a background task.
 */
using ReactiveUI;
using Suica.Model.SuicaNameChange;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.Services;
using System.Reactive;
using System.Reactive.Linq;
using Suica.Model.Utils;
using Suica.Model.Enum;

namespace Suica.ViewModel.ADSC_10;

/// <summary>
/// スイカ名称変更ViewModel
/// </summary>
public class SuicaNameChangeViewModel : SuicaBaseViewModel
{
    private readonly ISuicaNameChangeService _suicaNameChangeService;
    /// <summary>
    /// スイカカード名称
    /// </summary>
    public string SuicaCardName
    {
        get
        {
            // Returns an empty string while the stream holds no value, so the Trim calls below
            // never get null.
            if (!_suicaNameChangeService.CurrentSuicaCardName.TryGetValue(out var name))
            {
                return "";
            }
            return name;
        }
        set
        {
            // Text goes through ReplaceUnmappingChar before it is stored, so the stream and
            // IsValidSuicaName only see the cleaned text.
            value = value.ReplaceUnmappingChar();
            _suicaNameChangeService.CurrentSuicaCardName.OnNext(value);
            this.RaisePropertyChanged();
        }
    }
    /// <summary>
    /// バリエーション1　フッターボタンアクション
    /// </summary>
    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

    /// <summary>
    /// True when the trimmed name has at least one character. Publish().RefCount() shares one
    /// subscription among the subscribers of a returned observable, and each read of this property
    /// builds a new pipeline.
    /// </summary>
    public IObservable<bool> IsValidSuicaName =>
        _suicaNameChangeService.CurrentSuicaCardName
            .Select(g => g.Trim().Length > 0)
            .Publish()
            .RefCount();

    public Interaction<Unit, Unit> ShowCompletionDialog { get; } = new Interaction<Unit, Unit>();
    public Interaction<string, Unit> ValidationSuicaNameInteraction { get; } = new Interaction<string, Unit>();
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SuicaNameChangeViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ISuicaNameChangeService suicaNameChangeService)
        : base(backgroundTaskService, appStateService, null)
    {
        _suicaNameChangeService = suicaNameChangeService;
        // IsValidSuicaName is passed in as the command's enabling condition.
        FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl, this.IsValidSuicaName);
    }

    /// <summary>
    /// バリエーション1　フッターボタンアクションの処理
    /// </summary>
    async Task FooterButton_ClickImpl()
    {
        // Validation uses the trimmed name. The matching message is built up front, but only the
        // three error cases below use it.
        var validationSuicaName = MSValidationCheck.JudgeRule12(this.SuicaCardName.Trim());
        var validationSuicaNameMessage = MSValidationUtil.JudgeRule12(validationSuicaName);
        switch (validationSuicaName)
        {
            case MSValidationCheckResult.LengthError:
                await ValidationSuicaNameInteraction.Handle(validationSuicaNameMessage);
                return;
            case MSValidationCheckResult.CharTypeError:
                await ValidationSuicaNameInteraction.Handle(validationSuicaNameMessage);
                return;
            case MSValidationCheckResult.NoRequiredError:
                await ValidationSuicaNameInteraction.Handle(validationSuicaNameMessage);
                return;
            default:
                // Any other result counts as passing. A single-entry list is built from the stored
                // card identifiers and the trimmed name, with yen signs replaced by backslashes.
                List<UpdateUserInfoCard> updateCardInfo = new List<UpdateUserInfoCard>();
                UpdateUserInfoCard cardInfo = new UpdateUserInfoCard();
                cardInfo.Cid = await _suicaNameChangeService.CurrentSuicaNameChangeCid.GetValueOrDefault();
                cardInfo.IDm = await _suicaNameChangeService.CurrentSuicaNameChangeIDm.GetValueOrDefault();
                cardInfo.SuicaCardName = this.SuicaCardName.Trim().ReplaceYenToBackSlash();
                updateCardInfo.Add(cardInfo);
                // The completion dialog and navigation run only when the background task reports
                // true. Otherwise the method returns and the screen stays as it is.
                if (await this.ExecuteBackGroundTask(async cancellationToken => await _suicaNameChangeService.UpdateUserInfoObservable(updateCardInfo), ""))
                {
                    await ShowCompletionDialog.Handle(Unit.Default);
                    await this.GoSuicaManagementTop();
                }
                return;

        }

    }
}
