/*
 * Runs the departure-station input screen for a commuter pass, in the same way as the arrival
 * screen. It binds the edit box's default text to the departure station stored in the shared
 * searchable. It chooses the search stream by pass type and pushes typed text, with the departure
 * key, into the search service. It mirrors results into the list and shows the list area only when
 * results exist. Selecting a result publishes the selected entity as the departure station, and
 * deleting publishes null and empties the input. The constructor builds the name helper before the
 * edit-text helper, and assigns SearchResultObservable before subscribing to it.
 */
using DynamicData;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel.Base;

/// <summary>
/// 定期券区間入力 発駅 入力・検索ビューのコアロジック
/// </summary>
public abstract class CommuterPassAutoCompleteDepartureStationViewModelBase : CommuterPassAutoCompleteStationViewModelBase
{
    /// <summary>
    /// Null whenever the departure station is null, since DisplayName is read through x?.
    /// </summary>
    private readonly ObservableAsPropertyHelper<string> _defaultDepartureStationName;
    public string DefaultDepartureStationName => _defaultDepartureStationName.Value;

    /// <summary>
    /// Last text handled by the input subscription; an empty start means a first empty emission
    /// never clears the departure station.
    /// </summary>
    private string lastInputString = "";

    public CommuterPassAutoCompleteDepartureStationViewModelBase(
        IBackgroundTaskService backgroundTaskService, 
        IAppStateService appStateService,
        ICommuterPassSearchable commuterPassSearchable,
        ICommuterPassStationSearchService commuterPassStationSearchService,
        Suica.Model.TextResourceProvider.ITextResourceProvider textResourceProvider
    )
        : base(backgroundTaskService, appStateService, commuterPassSearchable, commuterPassStationSearchService)
    {
        ToolbarTitle_Text = InputDepartureTitle;
        EntrainingStation_EditText_Hint = InputDepartureTitle;
        QuestionBtn_Visibility = true;

        _defaultDepartureStationName = _commuterPassSearchable.SearchingDepartureStationEntity
            .Select(x => x?.DisplayName)
            .ObserveOn(RxApp.MainThreadScheduler)
            .ToProperty(this, vm => vm.DefaultDepartureStationName)
            .DisposeWith(_disposeBag);

        // This keeps the edit box showing whatever departure station is currently stored,
        // including one set on another screen.
        _entrainingStation_EditText_DefaultText = this.WhenAnyValue(x => x.DefaultDepartureStationName)
            .ToProperty(this, x => x.EntrainingStation_EditText_DefaultText)
            .DisposeWith(_disposeBag);

        // Only GreenPass uses the green-pass departure search; an unlisted type throws during
        // construction.
        switch (CommuterPassType)
        {
            case PassType.CommuterPass:
            case PassType.StudentPass:
            case PassType.JuniorHighSchoolStudentPass:
            case PassType.HighSchoolStudentPass:
                SearchResultObservable = _commuterPassStationSearchService.SearchPassDepartureResultObservable();
                break;
            case PassType.GreenPass:
                SearchResultObservable = _commuterPassStationSearchService.SearchGreenPassDepartureResultObservable();
                break;
            default: throw new InvalidOperationException($"Invalid CommuterPassType:{CommuterPassType}");
        }

        // 検索テキスト
        this.WhenAnyValue(x => x.InputStationName)
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(async (string text) =>
            {
                if (string.IsNullOrEmpty(text))
                {
                    CloseBtn_Visibility = false;
                }
                else
                {
                    CloseBtn_Visibility = true;
                }

                // The departure key reaches CurrentStationKey before InputtingStationName emits,
                // so the search sees the matching key along with the text.
                var station = await _commuterPassSearchable.SearchingDepartureStationEntity.FirstOrDefaultAsync();
                _commuterPassStationSearchService.CurrentStationKey = station?.Key;
                _commuterPassStationSearchService.InputtingStationName.OnNext(text);

                // 他画面で更新された目的地が、インクリメンタルサーチの開始を機に削除された場合を考慮し、入力を1文字ずつ繰り返すパターンを除外する
                if (!string.IsNullOrEmpty(lastInputString) && text == "")
                {
                    // Only a change from non-empty text to exactly "" gets here. For example, "x"
                    // followed by "" clears the station, while a null text never does.
                    _commuterPassSearchable.SearchingDepartureStationEntity.OnNext(null);
                }
                lastInputString = text;
            })
            .DisposeWith(_disposeBag);

        // 検索結果
        SearchResultObservable
        .DistinctUntilChanged()
        .Select(results =>
        {
            // Old results are dropped before the new ones are added, so the list always reflects
            // just the latest emission.
            _searchStationResultSource.Clear();

            if (results != null && results.Any())
            {
                _searchStationResultSource.AddRange(results);
                return true;
            }

            return false;
        })
        .ObserveOn(RxApp.MainThreadScheduler)
        .Subscribe(anyResults =>
        {
            // Shows the list area only when the latest result set had at least one entry.
            ListViewArea_Visibility = anyResults;
        })
        .DisposeWith(_disposeBag);
    }

    protected sealed override void SetSearchResult()
    {
        // Storing the choice updates DefaultDepartureStationName and through it the edit box's
        // default text.
        _commuterPassSearchable.SearchingDepartureStationEntity.OnNext(SelectedStationEntity);
    }

    protected sealed override void DeleteInputStation()
    {
        // The stored station is nulled first; the null input that follows then only hides the
        // close button.
        _commuterPassSearchable.SearchingDepartureStationEntity.OnNext(null);
        InputStationName = null;
    }

}
