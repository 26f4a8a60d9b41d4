/*
 * Runs the arrival-station input screen for a commuter pass. The default text of the edit box
 * follows the display name of the arrival station held in the shared searchable. The constructor
 * picks a result stream by pass type and forwards each typed text, with the current station's key,
 * to the station search service. Results are copied into the result list. Picking a result
 * publishes it as the arrival station, and deleting publishes null. The default-name helper must
 * exist before the edit-text helper that watches it, and SearchResultObservable must be set before
 * the results pipeline subscribes.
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
/// 定期券区間入力 着駅 入力・検索ビューのコアロジック
/// </summary>
public abstract class CommuterPassAutoCompleteArrivalStationViewModelBase : CommuterPassAutoCompleteStationViewModelBase
{
    /// <summary>
    /// Holds null while the arrival station is null, because the selector maps x?.DisplayName.
    /// </summary>
    private readonly ObservableAsPropertyHelper<string> _defaultArrivalStationName;
    public string DefaultArrivalStationName => _defaultArrivalStationName.Value;

    /// <summary>
    /// The text seen by the previous input emission; it starts empty so that the first emission can
    /// never clear the arrival station.
    /// </summary>
    private string lastInputString = "";

    public CommuterPassAutoCompleteArrivalStationViewModelBase(
        IBackgroundTaskService backgroundTaskService, 
        IAppStateService appStateService,
        ICommuterPassSearchable commuterPassSearchable,
        ICommuterPassStationSearchService commuterPassStationSearchService,
        Suica.Model.TextResourceProvider.ITextResourceProvider textResourceProvider
    )
        : base(backgroundTaskService, appStateService, commuterPassSearchable, commuterPassStationSearchService)
    {
        ToolbarTitle_Text = InputArrivalTitle;
        EntrainingStation_EditText_Hint = InputArrivalTitle;
        QuestionBtn_Visibility = true;

        _defaultArrivalStationName = _commuterPassSearchable.SearchingArivalStationEntity
            .Select(x => x?.DisplayName)
            .ObserveOn(RxApp.MainThreadScheduler)
            .ToProperty(this, vm => vm.DefaultArrivalStationName)
            .DisposeWith(_disposeBag);

        // A station published from another screen therefore shows up as the edit box's default
        // text.
        _entrainingStation_EditText_DefaultText = this.WhenAnyValue(x => x.DefaultArrivalStationName)
            .ToProperty(this, x => x.EntrainingStation_EditText_DefaultText)
            .DisposeWith(_disposeBag);

        // Only GreenPass uses the green-pass arrival search; every other listed type shares
        // the normal search, and any other value stops construction.
        switch (CommuterPassType)
        {
            case PassType.CommuterPass:
            case PassType.StudentPass:
            case PassType.JuniorHighSchoolStudentPass:
            case PassType.HighSchoolStudentPass:
                SearchResultObservable = _commuterPassStationSearchService.SearchPassArrivalResultObservable();
                break;
            case PassType.GreenPass:
                SearchResultObservable = _commuterPassStationSearchService.SearchGreenPassArrivalResultObservable();
                break;
            default: throw new InvalidOperationException($"Invalid CommuterPassType:{CommuterPassType}");
        }

        // 検索テキスト
        this.WhenAnyValue(x => x.InputStationName)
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

                // The key is set before the text is pushed, so the search service already holds
                // the current arrival key when it reacts to the new text.
                var station = await _commuterPassSearchable.SearchingArivalStationEntity.FirstOrDefaultAsync();
                _commuterPassStationSearchService.CurrentStationKey = station?.Key;
                _commuterPassStationSearchService.InputtingStationName.OnNext(text);

                // 他画面で更新された目的地が、インクリメンタルサーチの開始を機に削除された場合を考慮し、入力を1文字ずつ繰り返すパターンを除外する
                if (!string.IsNullOrEmpty(lastInputString) && text == "")
                {
                    // Example: "ab" followed by "" clears the station. A null text, as set by
                    // DeleteInputStation, is not equal to "", and "" followed by "" leaves the
                    // station alone.
                    _commuterPassSearchable.SearchingArivalStationEntity.OnNext(null);
                }
                lastInputString = text;
            })
            .DisposeWith(_disposeBag);

        // 検索結果
        SearchResultObservable
        .DistinctUntilChanged()
        .Select(results =>
        {
            // Each new result set replaces the list rather than appending to it; null or empty
            // results leave it empty.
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
            // A false value hides the list area whenever the latest search found nothing.
            ListViewArea_Visibility = anyResults;
        })
        .DisposeWith(_disposeBag);
    }

    protected sealed override void SetSearchResult()
    {
        // The published entity comes back through DefaultArrivalStationName as the edit box's
        // default text.
        _commuterPassSearchable.SearchingArivalStationEntity.OnNext(SelectedStationEntity);
    }

    protected sealed override void DeleteInputStation()
    {
        // The station is cleared before the input, so the null text that follows does not reach
        // the lastInputString clearing branch.
        _commuterPassSearchable.SearchingArivalStationEntity.OnNext(null);
        InputStationName = null;
    }

}
