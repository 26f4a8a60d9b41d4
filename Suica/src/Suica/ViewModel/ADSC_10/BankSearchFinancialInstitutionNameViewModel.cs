/*
 * Drives a bank-name search screen by passing typed text to a shared search service and showing
 * what comes back. The constructor does three things. It prefills the input with the service's
 * decided bank name. It forwards every input change to InputtingBankName. It refills the result
 * list on the main thread, or reports an exception the service has stored. Deciding or deleting a
 * bank pushes new values into the service's DecideBankInfo and DecideBranchInfo.
 */
using ReactiveUI;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Splat;

using Suica.Model.ApplicationStates;
using Suica.Model.SearchBank;
using Suica.Model.Extensions;
using Suica.Model.Constants;

namespace Suica.ViewModel.ADSC_10
{
    public class BankSearchFinancialInstitutionNameViewModel : SearchBankInfoViewModelBase
    {
        readonly ObservableAsPropertyHelper<string> _decidedBankName;


        public BankSearchFinancialInstitutionNameViewModel(
            Model.Services.IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ISearchBankService searchBankService) : base(backgroundTaskService, appStateService, searchBankService)
        {
            // Mirrors the decided bank's name. A null decision gives a null name.
            _decidedBankName = _searchBankService.DecideBankInfo
                .Select(x => x?.Name)
                .ToProperty(this, x => x.DecidedBankName)
                .DisposeWith(_disposeBag);

            // Prefills the input only when a name is already held at this point in construction.
            if(DecidedBankName != null)
            {
                UserInput = DecidedBankName;
            }

            this.WhenAnyValue(x => x.UserInput)
                .Subscribe(text =>
                {
                    // The clear button is shown only while there is text.
                    if (string.IsNullOrEmpty(text))
                    {
                        CloseBtn_Visibility = false;
                    }
                    else
                    {
                        CloseBtn_Visibility = true;
                    }
                    // Every value is forwarded, including the first one, the prefill and empty
                    // strings.
                    _searchBankService.InputtingBankName.OnNext(text);
                }).DisposeWith(_disposeBag);

            _searchBankService.SearchBankObservable
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(result =>
                {
                    // The stored exception is cleared so the next result is not treated as a
                    // failure. The old results stay listed.
                    if (_searchBankService.HasException)
                    {
                        HandleException(_searchBankService.OutputException);
                        _searchBankService.OutputException = null;
                        return;
                    }
                    _bankSearchResult.Clear();
                    // A null or empty result counts as no hits. The list is hidden and the
                    // description is shown.
                    var b = result?.Any() ?? false;
                    if (b)
                    {
                        foreach (var info in result)
                        {
                            _bankSearchResult.Add(info);
                        }
                    }
                    LvSearchResultsVisibility = b;
                    TvDescriptionVisibility = !b;
                }).DisposeWith(_disposeBag);
        }


        string DecidedBankName => _decidedBankName.Value;

        protected override async Task DecideBankInfoImpl()
        {
            _searchBankService.DecideBankInfo.OnNext(SelectedBankInfo);
            // Choosing a bank clears any branch that was already decided.
            _searchBankService.DecideBranchInfo.OnNext(null);

            // Completes only after the transition interaction has been handled.
            await AfterDecideBankInfoTransition.Handle(Unit.Default);
        }

        protected override Task DeleteBankInfoImpl()
        {
            _searchBankService.InputtingBankName.OnNext(string.Empty);
            _searchBankService.DecideBankInfo.OnNext(null);
            _searchBankService.DecideBranchInfo.OnNext(null);
            // Setting this also sends string.Empty through the input subscription again.
            UserInput = string.Empty;
            return Task.CompletedTask;
        }
    }
}
