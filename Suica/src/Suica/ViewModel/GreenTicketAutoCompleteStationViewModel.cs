/*
 * Drives a station search screen that fills in either the departure or the arrival station,
 * depending on the side reported by the shared searchable state. Typed text goes to the search
 * service, and its results come back on the main thread as one shared stream that also sets the
 * has-results flag. The text box shows the decided station name for the current side. Picking a
 * result writes it back to the shared state and returns to the previous screen, and the clear
 * button's visibility follows whether the box holds text.
 */
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using Suica.ViewModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel;

/// <summary>
/// 御利用区間決定画面のビューモデルを表すクラスです。
/// </summary>
public class GreenTicketAutoCompleteStationViewModel : SuicaBaseViewModel
{
    private readonly IGreenTicketStationSearchService _greenTicketStationSearchService;

    private readonly IGreenStationSearchable _greenStationSearchable;
    private readonly ITextResourceProvider _textResourceProvider;

    /// <summary>
    /// 検索駅の結果一覧を取得します。
    /// </summary>
    /// <remarks>
    /// 一つの検索結果の中に ISearchStationEntity が入っていて、同名駅は GroupdSearchStationEntity が入る。
    /// </remarks>
    public IObservable<IEnumerable<ISearchStationEntity>> SearchResultObservable;

    /// <summary>
    /// These read-only values are pushed from streams: the two decided names, plus the help and
    /// description texts that follow TargetStationSide.
    /// </summary>
    private readonly ObservableAsPropertyHelper<string> _decidedDeparture, _decidedArrival, _searchStationSideHelpText, _descriptionText;

    /// <summary>
    /// 検索する駅の入出場方向を保持します。
    /// </summary>
    private readonly ObservableAsPropertyHelper<SearchStationSide> _targetStationSide;

    private string _enterStationText; //入力文字

    /// <summary>
    /// 駅検索文字列を取得する前回時点での文字列を取得します。
    /// </summary>
    private string _prevSearchWord = "";

    private readonly ObservableAsPropertyHelper<bool> _isExistsSearchResult;

    /// <summary>
    /// 駅名入力 クリア ボタンの可視性を表す値を取得します。
    /// </summary>
    private bool _closeBtn_Visibility;

    /// <summary>
    /// 御利用区間決定画面のビューモデルを生成します。
    /// </summary>
    /// <param name="backgroundTaskService">バックグラウンドタスクサービス</param>
    /// <param name="appStateService">アプリケーションステートサービス</param>
    public GreenTicketAutoCompleteStationViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IGreenStationSearchable greenStationSearchable,
        IGreenTicketStationSearchService greenTicketStationSearchService,
        ITextResourceProvider textResourceProvider
    ) : base(backgroundTaskService, appStateService)
    {
        _greenStationSearchable = greenStationSearchable;
        _greenTicketStationSearchService = greenTicketStationSearchService;
        _textResourceProvider = textResourceProvider;

        _targetStationSide = _greenStationSearchable.SearchStationSide.ToProperty(this, vm => vm.TargetStationSide).DisposeWith(_disposeBag);

        // Publish().RefCount() lets every subscriber share one subscription to the search service.
        // It is opened with the first subscriber and closed when the last one leaves, and results
        // are delivered on the UI thread.
        SearchResultObservable = _greenTicketStationSearchService.SearchGreenResultObservable()
            .ObserveOn(RxApp.MainThreadScheduler)
            .Publish()
            .RefCount();

        // The null-conditional check makes a null result count as no results, the same as an empty
        // list.
        _isExistsSearchResult = SearchResultObservable.Select(results => results?.Any() == true)
            .ToProperty(this, vm => vm.IsExistsSearchResult).DisposeWith(_disposeBag);

        // A null entity gives a null name, which the text box logic below treats as nothing
        // decided.
        _decidedDeparture = _greenStationSearchable.SearchingDepartureStationEntity.Select(x => x?.DisplayName)
            .ToProperty(this, vm => vm.DecidedDeparture).DisposeWith(_disposeBag);

        _decidedArrival = _greenStationSearchable.SearchingArrivalStationEntity.Select(x => x?.DisplayName)
            .ToProperty(this, vm => vm.DecidedArrival).DisposeWith(_disposeBag);

        _searchStationSideHelpText = this.WhenAnyValue(vm => vm.TargetStationSide)
            .Select(side => $"{side.StationSideToString()}を入力")
            .ToProperty(this, vm => vm.SearchStationSideHelpText)
            .DisposeWith(_disposeBag);

        // The description comes from the text resource provider, with the side's text passed in as
        // its argument.
        _descriptionText = this.WhenAnyValue(vm => vm.TargetStationSide)
            .Select(side => _textResourceProvider.GetTextResourceById("ADSC-0606-01", "descriptionText3", side.StationSideToString()))
            .ToProperty(this, vm => vm.DescriptionText)
            .DisposeWith(_disposeBag);

        // Picks the decided name for the active side, or an empty string for any other side, and
        // puts it into the text box. For example, side ArrivalStation with a null arrival yields
        // null, which hides the clear button and empties the box.
        this.WhenAnyValue(
            vm => vm.TargetStationSide,
            vm => vm.DecidedDeparture,
            vm => vm.DecidedArrival,
            (side, departure, arrival) => side switch
            {
                SearchStationSide.DepartureStation => departure,
                SearchStationSide.ArrivalStation => arrival,
                _ => string.Empty
            })
            .Subscribe(decided =>
            {
                if (string.IsNullOrEmpty(decided))
                {
                    // The button is only hidden here; a non-empty name leaves it as it was.
                    CloseBtn_Visibility = false;
                }
                EnterStationText = decided;
            })
            .DisposeWith(_disposeBag);

        EnteriningStation_DeleteButtonClick = CreateMSCommand(DeleteInputNameImpl);

        SearchStationAdapter_StationSelected = CreateMSCommand(DecideStationImpl);

        EnteraingStation_TextChanged = CreateMSCommand(SearchStationImpl);
    }

    /// <summary>
    /// 駅名入力テキストボックスに入力されたとき の処理を実装します。
    /// </summary>
    private void SearchStationImpl()
    {
        // On every text change, the clear button is shown exactly when the box holds text.
        if (string.IsNullOrEmpty(EnterStationText))
        {
            CloseBtn_Visibility = false;
        }
        else
        {
            CloseBtn_Visibility = true;
        }

        // Repeated events with an unchanged word are dropped, so the search service only sees real
        // changes. Because _prevSearchWord starts empty, an initially empty box sends nothing.
        if (_prevSearchWord == EnterStationText)
        {
            return;
        }
        _prevSearchWord = EnterStationText;
        _greenTicketStationSearchService.InputtingStationName.OnNext(EnterStationText);
    }

    /// <summary>
    /// 入場駅名を取得します。
    /// </summary>
    public string? DecidedDeparture => _decidedDeparture.Value;
    
    /// <summary>
    /// 出場駅名を取得します。
    /// </summary>
    public string? DecidedArrival => _decidedArrival.Value;
    
    /// <summary>
    /// 入力駅名 削除ボタン クリック時のコマンドを取得します。
    /// </summary>
    public ReactiveCommand<Unit, Unit> EnteriningStation_DeleteButtonClick { get; }

    /// <summary>
    /// 駅検索結果 リスト 1項目 クリック時のコマンドを取得します。
    /// </summary>
    public ReactiveCommand<Unit, Unit> SearchStationAdapter_StationSelected { get; }


    /// <summary>
    /// 駅名入力 テキスト 変更時のコマンドを取得します。
    /// </summary>
    public ReactiveCommand<Unit, Unit> EnteraingStation_TextChanged { get; }

    /// <summary>
    /// 入力駅名 削除ボタン クリック時の処理を実装します。
    /// </summary>
    private void DeleteInputNameImpl()
    {
        // Clears the service's input first, then empties the box and hides the clear button.
        _greenTicketStationSearchService.DeleteInputStationName();
        EnterStationText = null!;
        CloseBtn_Visibility = false;
    }

    /// <summary>
    /// SearchStationSide ヘルプテキストを取得します。
    /// </summary>
    public string SearchStationSideHelpText => _searchStationSideHelpText.Value;

    /// <summary>
    /// DescriptionText を取得します。
    /// </summary>
    public string DescriptionText => _descriptionText.Value;

    /// <summary>
    /// 入力駅名を取得または設定します。
    /// </summary>
    public string EnterStationText
    {
        get => _enterStationText;
        // RaiseAndSetIfChanged notifies bindings only when the new value differs, so setting the
        // same text twice raises one change.
        set => this.RaiseAndSetIfChanged(ref _enterStationText, value);
    }

    /// <summary>
    /// 検索結果一覧から選択された項目を取得または設定します。
    /// </summary>
    public ISearchStationEntity SelectedStation { get; set; }

    /// <summary>
    /// 検索する駅の入出場方向を取得します。
    /// </summary>
    public SearchStationSide TargetStationSide => _targetStationSide.Value;

    /// <summary>
    /// 駅検索結果 リスト 1項目 クリック時の処理を実装します。
    /// </summary>
    private void DecideStationImpl()
    {
        // The selected item is wrapped in a SearchStationEntityStandAlone before it is written to
        // the shared state.
        var entity = new SearchStationEntityStandAlone(SelectedStation);
        switch (TargetStationSide)
        {
            case SearchStationSide.DepartureStation:
                // Choosing a new departure also resets the arrival to null, so DecidedArrival
                // becomes null and any arrival picked earlier is dropped.
                _greenStationSearchable.SearchingDepartureStationEntity.OnNext(entity);
                _greenStationSearchable.SearchingArrivalStationEntity.OnNext(null);
                break;

            case SearchStationSide.ArrivalStation:
                // An arrival choice leaves the departure unchanged.
                _greenStationSearchable.SearchingArrivalStationEntity.OnNext(entity);
                break;

            default:
                Logger.Debug("SearchStationSide not set.");
                break;
        }

        // The screen goes back in every case, including when no side was set and nothing was
        // stored.
        GoBackImpl();
    }

    /// <summary>
    /// IsExistSearchResult を取得します。
    /// </summary>
    public bool IsExistsSearchResult => _isExistsSearchResult.Value;

    /// <summary>
    /// 駅名入力 クリア ボタンの可視性を表す値を取得または設定します。
    /// </summary>
    public bool CloseBtn_Visibility
    {
        get => _closeBtn_Visibility;
        // This value is set by the text, clear and decided-name handlers, and bindings are
        // notified only on an actual change.
        set => this.RaiseAndSetIfChanged(ref _closeBtn_Visibility, value);
    }
}
