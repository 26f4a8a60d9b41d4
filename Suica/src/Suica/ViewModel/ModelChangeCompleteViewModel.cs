/*
 * Shows the result screen after cards are imported during a model change. It turns the service's
 * imported card list into display rows and offers commands to import again, to finish, or to warn
 * about a card that is still available. The constructor builds a live DynamicData projection over
 * ImportedCardList and derives IsFaver from the SE info stream. It also works out
 * HasUnReceiveSuica and IncludeIdmnoneCard once, from the service and app state. Importing again
 * reloads the importable list in a background task, then navigates according to the importable and
 * imported counts, or shows ModelChangeErrorPopup on failure.
 */
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAVAMC;
using MobileSuicaNGAPI.API.NAIQCI;
using ReactiveUI;
using Splat;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.Utils;
using System.Net.NetworkInformation;
using Suica.Model;
using System.Reactive.Disposables;
using Suica.Model.ModelChange;

namespace Suica.ViewModel
{
    public class ModelChangeCompleteViewModel : SuicaBaseViewModel
    {
        private IFelicaProvider _felicaProvider;
        Model.ModelChange.IModelChangeService _modelChangeService;
        ObservableAsPropertyHelper<bool> _isFaver;

        public ReactiveUI.Interaction<System.Reactive.Unit, System.Reactive.Unit> ModelChangeErrorPopup { get; } = new Interaction<Unit, Unit>();
        public ReactiveUI.Interaction<System.Reactive.Unit, System.Reactive.Unit> DontHaveImportableSuicaPopup = new Interaction<Unit, Unit>();
        public ReactiveUI.Interaction<System.Reactive.Unit, System.Reactive.Unit> IncludeIdmnoneCardPopup = new Interaction<Unit, Unit>();

        public ModelChangeCompleteViewModel(IBackgroundTaskService backgroundTaskService, Model.ApplicationStates.IAppStateService appStateService, IFelicaProvider felicaProvider, Model.ModelChange.IModelChangeService modelChangeService) : base(backgroundTaskService, appStateService)
        {
            this._felicaProvider = felicaProvider;
            this._modelChangeService = modelChangeService;

            // Transform keeps the rows in step with later adds and removes on ImportedCardList.
            // When SfBalanceFlg is true, IsBalanceDecided is false and BalanceText is the fixed
            // placeholder text. Otherwise the balance is formatted with group separators, e.g.
            // 12345 gives "12,345", and a missing balance gives "0".
            ImportedSuicaList = _modelChangeService.ImportedCardList.
                AsObservableChangeSet().
                Transform(suica => new ImportedSuicaInfo()
                {
                    SuicaCardName = TextUtil.ReplaceBackSlashToYen(suica.UserInfo.Group.SuicaCardName),
                    IsBalanceDecided = !(suica?.ModelChangeInfo?.SfBalanceFlg ?? false),
                    BalanceText = !(suica?.ModelChangeInfo?.SfBalanceFlg ?? false) == false ? "未確定" : (suica?.ModelChangeInfo?.SfBalance ?? 0).ToString("#,0"),
                    SuicaType = suica?.ModelChangeInfo?.SuicaType ?? default,
                    IDm=suica.IDm,
                    Cid =suica.Cid
                }).
                AsObservableList();

            // True only when SeType equals "00" exactly (ordinal match). The helper is disposed
            // with _disposeBag.
            _isFaver = _felicaProvider
                .GetSeInfo()
                .Select(s =>
                {
                    return string.Equals(s.SeType, "00");
                })
                .ToProperty(this, vm => vm.IsFaver)
                .DisposeWith(_disposeBag);

            // Computed once here, so later changes to ImportableCardList are not reflected. More
            // than one importable card must remain for this to be true.
            HasUnReceiveSuica = this._modelChangeService.ImportableCardList.Count > 1;
            // True when the app state holds an available card whose Cid matches the most recently
            // imported card's Cid. Like the flag above, it is set once at construction.
            this.IncludeIdmnoneCard = this._appStateService.CardList.FirstOrDefault(card => 
                card.Cid == _modelChangeService.LatestImportedCardCid.Value && card.CardCondition == GetSuicaCardInfoResponse.eCardCondition.available) != null;

            ImportAgainButton_Click = CreateMSAsyncCommand(ImportAgainButton_ClickImpl);
            CompleteButton_Click = CreateMSAsyncCommand(CompleteButton_ClickImpl);
            ShowIdmnonePopup = CreateMSAsyncCommand(ShowIdmnonePopupImpl);

            this._flagResultCode3xxxToAppFinish = true;
        }

        public bool HasUnReceiveSuica { get; private set; }
        public bool IncludeIdmnoneCard { get; set; }
        public bool IsFaver => _isFaver.Value;

        public DynamicData.IObservableList<ImportedSuicaInfo> ImportedSuicaList { get; }

        public ReactiveCommand<Unit, Unit> ImportAgainButton_Click { get; }

        public ReactiveCommand<Unit, Unit> CompleteButton_Click { get; }

        public ReactiveCommand<Unit, Unit> ShowIdmnonePopup { get; }

        public bool CanGoBack { get; private set; }

        public async Task ImportAgainButton_ClickImpl()
        {
            if (await ExecuteBackGroundTask(async (cancellationToken) => 
            {
                return await this._modelChangeService.GetImportableSuicaObservable();
            }, "")) 
            {
                // With nothing left to import, the popup is awaited before navigating. If nothing
                // was imported either, the user returns to first login; otherwise the user goes to
                // the main screen.
                if (_modelChangeService.ImportableCardList.Count == 0)
                {
                    await DontHaveImportableSuicaPopup.Handle(Unit.Default);
                    if (_modelChangeService.ImportedCardList.Count == 0)
                    {
                        Transition(PopStackKeys.ReturnFirstLogin);
                    }
                    else
                    {
                        await GoMainImpl();
                    }
                }
                else
                {
                    // The flag is set just before navigating back and stays false on every other
                    // path.
                    CanGoBack = true;
                    GoBackImpl();
                }
            }
            else
            {
                // Reached when the background task reports failure; no navigation follows the
                // popup.
                await ModelChangeErrorPopup.Handle(Unit.Default);
            }
        }

        public async Task CompleteButton_ClickImpl()
        {
            await GoMainImpl();
        }

        public async Task ShowIdmnonePopupImpl()
        {
            // When no matching available card was found, the command finishes without showing a
            // popup or navigating.
            if (this.IncludeIdmnoneCard)
            {
                await this.IncludeIdmnoneCardPopup.Handle(Unit.Default);
                await this.GoSplash();
            }
        }
    }
}
