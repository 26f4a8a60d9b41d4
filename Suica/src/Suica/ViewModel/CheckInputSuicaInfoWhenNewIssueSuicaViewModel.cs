/*
 * Runs the confirmation step of issuing a new card. It shows the imported card's number and expiry
 * date and the issued card's CID and IDM. The main command asks the view through
 * InputConfirmInteraction, then runs the import as a background task. The import combines the
 * imported card data with the credit card info from the container. On a true result it registers a
 * callback that publishes the new identifiers to the app state and moves to the completion screen.
 * The link command asks through CancelConfirmInteraction and, if confirmed, pops back with the
 * cancel-issue key.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.ImportSuica;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using System;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;
using Suica.Model.Utils;

namespace Suica.ViewModel
{
    public class CheckInputSuicaInfoWhenNewIssueSuicaViewModel : SuicaBaseViewModel
    {
        private readonly IImportSuicaCardWhenNewIssueSuicaService _importSuicaCardService;
        private readonly INewIssueSuicaService _newIssueSuicaService;
        private readonly INewCreditCardInfoContainer _newCreditCardInfoContainer;
        
        /// <summary>
        /// Both helpers are assigned in the constructor from the issue service's observables; the
        /// null-forgiving initializer only satisfies nullable analysis until then.
        /// </summary>
        private ObservableAsPropertyHelper<string> _newCid = null!;
        private ObservableAsPropertyHelper<string> _newIdm = null!;
        
        public Interaction<Unit, bool> InputConfirmInteraction = new();     //確認前の戻ってくるかの確認はここでinteractionを設定して
        public Interaction<Unit, bool> CancelConfirmInteraction = new();     //キャンセルした場合の戻ってくるかの確認
        public CheckInputSuicaInfoWhenNewIssueSuicaViewModel(
            IBackgroundTaskService backgroundTaskService, 
            IAppStateService appState, 
            IImportSuicaCardWhenNewIssueSuicaService importSuicaCardService, 
            INewIssueSuicaService newIssueSuicaService,
            INewCreditCardInfoContainer newCreditCardInfoContainer
            ) : base(
                backgroundTaskService, 
                appState)
        {
            _newIssueSuicaService = newIssueSuicaService;
            _importSuicaCardService = importSuicaCardService;
            _newCreditCardInfoContainer = newCreditCardInfoContainer;

            // SuicaNumber and ExpiredDate are read once at construction and are not reassigned
            // anywhere in this class.
            SuicaNumber = importSuicaCardService.SuicaID;
            ExpiredDate = importSuicaCardService.GetTime();
            // ToProperty turns each observable into a property that raises change notifications
            // for NewCid and NewIdm, and the subscriptions are added to _disposeBag so they are
            // disposed with it.
            _newCid = _newIssueSuicaService.IssuedSuicaCardCid.ToProperty(this, vm => vm.NewCid).DisposeWith(_disposeBag);
            _newIdm = _newIssueSuicaService.IssuedSuicaCardIdm.ToProperty(this, vm => vm.NewIdm).DisposeWith(_disposeBag);

            LinkButton_Click = CreateMSAsyncCommand(LinkButton_ClickImpl);
            MainButton_Click = CreateMSAsyncCommand(MainButton_ClickImpl);
        }

        public string SuicaNumber { get; private set; }
        public DateTime ExpiredDate { get; private set; }
        public string NewCid => _newCid.Value;
        public string NewIdm => _newIdm.Value;
        
        public ReactiveCommand<Unit, Unit> LinkButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> MainButton_Click { get; private set; }
      

        private async Task<Unit> LinkButton_ClickImpl()
        {
            // The view's handler decides by returning a bool; only true leaves the screen,
            // otherwise the command ends with nothing changed.
            if (await CancelConfirmInteraction.Handle(Unit.Default))
            {
                Transition(PopStackKeys.CancelNewIssueSuica);
            }
            return Unit.Default;
        }


        private async Task<Unit> MainButton_ClickImpl()
        {
            if (await InputConfirmInteraction.Handle(Unit.Default))
            {
                // Awaiting the import keeps this command executing until the background task has
                // finished.
                await ExecuteImportCardImpl();
            }
            return Unit.Default;
        }
        
        private async Task<Unit> ExecuteImportCardImpl()
        {
            // The lambda's bool result decides whether the completion callback is registered; on
            // false this method simply returns.
            if (await ExecuteBackGroundTask<bool>(
                    async cancellationToken =>
                    {
                        // The flag is raised only around the import call and lowered once that
                        // call returns.
                        _isProgressingWithLinkageData = true;
                        // The credit card info is awaited from the container's subject through
                        // GetValueOrDefault(1_500) before the import call starts.
                        var executeImportCardResult = await _newIssueSuicaService.ExecuteImportCardObservable(_importSuicaCardService.SuicaID, 
                            _importSuicaCardService.GetTime(), 
                            await _newCreditCardInfoContainer.CreditCardInfoSubject.GetValueOrDefault(1_500));
                        _isProgressingWithLinkageData = false;
                        return executeImportCardResult;
                    }))
            {
                RegisterCallBack(ImportCardCallback);
            }

            return Unit.Default;
        }
        
        private void ImportCardCallback()
        {
            // The app state is updated with the new identifiers before the transition to the
            // completion screen.
            setCurrentNewSuica();
            Transition<CompleteImportingSuicaCardWhenNewIssueSuicaViewModel>();
        }
        
        
        //読み込んだSuica情報をCurrentSuicaCardCidSubjectを購読してるやつと共有する
        private void setCurrentNewSuica()
        {
            // Publishes the issued card's identifiers so subscribers of the app state switch to
            // the new card. The CID is pushed before the IDM, and both are taken from the issue
            // service's observables.
            _appStateService.CurrentSuicaCardCidSubject.OnNext(NewCid);
            _appStateService.CurrentSuicaCardIdmSubject.OnNext(NewIdm);
        }
    }
}
