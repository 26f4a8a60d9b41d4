/*
 * Serves as the abstract base for bank-search screens. It holds the search service, the result
 * collection, the input text and the visibility flags that derived screens update. The results are
 * filled into a protected ObservableCollection and exposed as an IObservableList. The decide and
 * delete commands are built here but delegate to abstract methods, so each derived screen defines
 * what choosing or clearing does.
 */
using DynamicData;
using System.Collections.ObjectModel;
using Suica.Model.ApplicationStates;
using Suica.Model.SearchBank;
using Suica.Model.Services;
using ReactiveUI;
using System.Threading.Tasks;
using System.Reactive;
using DynamicData.Binding;
using System.Reactive.Linq;

namespace Suica.ViewModel.ADSC_10
{
    public abstract class SearchBankInfoViewModelBase : SuicaBaseViewModel
    {
        protected readonly ISearchBankService _searchBankService;
        private BankInfo _selectedBankInfo;

        /// <summary>
        /// Derived decide handlers await this after publishing a choice, so the view has to
        /// register a handler for it.
        /// </summary>
        public Interaction<Unit, Unit> AfterDecideBankInfoTransition { get; } = new Interaction<Unit, Unit>();

        private bool _tvDescriptionVisibility;

        private bool _lvSearchResultsVisibility;
        protected string _userInput;
        private bool _closeBtn_Visibility;

        /// <summary>
        /// `勝手にとじる`ボタンのハンドラ
        /// </summary>
        public ReactiveCommand<Unit, Unit> DecideBankInfo { get; }

        /// <summary>
        /// `とじる`ボタンのハンドラ
        /// </summary>
        public ReactiveCommand<Unit, Unit> DeleteBankInfo { get; }

        protected SearchBankInfoViewModelBase(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ISearchBankService searchBankService)
           : base(backgroundTaskService, appStateService)
        {
            _searchBankService = searchBankService;

            // The out parameter returns the collection derived classes write into, paired with the
            // list exposed to the view.
            BankSearchResult = ObservableListExtensions.CreateInstanceWithSource<BankInfo>(out _bankSearchResult);

            // Both commands call the abstract methods through virtual dispatch, but only when
            // executed, which happens after the derived constructor has finished.
            this.DecideBankInfo = base.CreateMSAsyncCommand(DecideBankInfoImpl);
            this.DeleteBankInfo = base.CreateMSAsyncCommand(DeleteBankInfoImpl);
        }

        /// <summary>
        /// Written only by derived classes; the view reads the results through BankSearchResult.
        /// </summary>
        protected ObservableCollection<BankInfo> _bankSearchResult;

        public BankInfo SelectedBankInfo
        {
            get { return _selectedBankInfo; }
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedBankInfo, value);
            }
        }

        public bool TvDescriptionVisibility
        {
            get { return _tvDescriptionVisibility; }
            set { this.RaiseAndSetIfChanged(ref _tvDescriptionVisibility, value); }
        }

        public bool LvSearchResultsVisibility
        {
            get { return _lvSearchResultsVisibility; }
            set { this.RaiseAndSetIfChanged(ref _lvSearchResultsVisibility, value); }
        }

        /// <summary>
        /// Derived screens observe this property to drive their queries, so every change goes
        /// through RaiseAndSetIfChanged to notify them.
        /// </summary>
        public string UserInput
        {
            get
            {
                
                return _userInput;

            }
            set
            {
              
                this.RaiseAndSetIfChanged(ref _userInput, value);
            }
        }
        public bool CloseBtn_Visibility
        {
            get { return _closeBtn_Visibility; }
            set { this.RaiseAndSetIfChanged(ref _closeBtn_Visibility, value); }
        }

        public IObservableList<BankInfo> BankSearchResult { get; protected set; }

        protected abstract Task DecideBankInfoImpl();
        protected abstract Task DeleteBankInfoImpl();
    }
}
