/*
 * Runs the branch-name search screen on top of the shared bank-search base. Each change to the
 * input text goes to the service as the current query and toggles the clear button. Results coming
 * back from the service's search stream replace the shown list on the main thread. Choosing a
 * branch publishes it as the decided branch and asks the view to move on. Clearing resets both the
 * service state and the input.
 */
using System;
using Suica.Model.ApplicationStates;
using Suica.Model.SearchBank;
using Suica.Model.Services;
using ReactiveUI;
using System.Threading.Tasks;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DynamicData.Binding;

namespace Suica.ViewModel.ADSC_10
{
    public class BankSearchBranchNameViewModel : SearchBankInfoViewModelBase
    {
        public BankSearchBranchNameViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ISearchBankService searchBankService)
            : base(backgroundTaskService, appStateService, searchBankService)
        {
            _decidedBranchName = _searchBankService.DecideBranchInfo
                .Select(x => x?.Name)
                .ToProperty(this, x => x.DecidedBranchName)
                .DisposeWith(_disposeBag);

            // Restores the previously decided branch name into the input box when returning to the
            // screen.
            if (DecidedBranchName != null)
            {
                UserInput = DecidedBranchName;
            }

            // WhenAnyValue emits the current value on subscribe, so a restored name is sent to the
            // service as a query right away.
            this.WhenAnyValue(x => x.UserInput)
                .Subscribe(text =>
                {
                   
                        // Null and empty text both hide the clear button.
                        if (string.IsNullOrEmpty(text))
                        {
                            CloseBtn_Visibility = false;
                        }
                        else
                        {
                            CloseBtn_Visibility = true;
                        }
                    _searchBankService.InputtingBranchName.OnNext(text);
                    
                })
                .DisposeWith(_disposeBag);

            _searchBankService.SearchBranchObservable
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(result =>
                {
                    // On an error, the exception is handed to the base handler and cleared so the
                    // next emission is not treated as a failure; the list and visibility flags
                    // stay as they were.
                    if (_searchBankService.HasException)
                    {
                        HandleException(_searchBankService.OutputException);
                        _searchBankService.OutputException = null;
                        return;
                    }

                    // Clearing before refilling replaces the old results instead of adding to
                    // them.
                    _bankSearchResult.Clear();

                   // A null result counts as no hits, which shows the description and hides the
                   // list.
                   var hasResult = result?.Any() ?? false;

                    if (hasResult)
                    {
                        foreach (var bank in result)
                        {
                            _bankSearchResult.Add(bank);
                        }
                    }

                    LvSearchResultsVisibility = hasResult;
                    TvDescriptionVisibility = !hasResult;
                })
                .DisposeWith(_disposeBag);
        }

        private readonly ObservableAsPropertyHelper<string> _decidedBranchName;

        private string DecidedBranchName
        {
            get
            {
                return _decidedBranchName.Value;
            }
        }


        protected override async Task DecideBankInfoImpl()
        {
            // Publishes the selection first so the service holds it before the view handles the
            // transition.
            _searchBankService.DecideBranchInfo.OnNext(SelectedBankInfo);
            await this.AfterDecideBankInfoTransition.Handle(Unit.Default);
        }

        protected override Task DeleteBankInfoImpl()
        {
            _searchBankService.InputtingBranchName.OnNext(string.Empty);
            _searchBankService.DecideBranchInfo.OnNext(default(BankInfo));

            // Emptying UserInput fires the subscription above, which hides the clear button and
            // sends an empty query again.
            UserInput = string.Empty;

            return Task.CompletedTask;
        }
    }
}
