/*
 * Runs the via-station input screen for a commuter pass. The constructor sets the titles and
 * chooses the via search stream from the pass type. It forwards each typed text to the station
 * search service, without setting a station key, and mirrors the results into the list. Unlike the
 * departure and arrival screens, it binds no default text. A selected station is added to a
 * collection of via stations rather than replacing a single value.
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
/// 定期券区間入力 経由駅 入力・検索ビューのコアロジック
/// </summary>
public abstract class CommuterPassAutoCompleteViaStationViewModelBase : CommuterPassAutoCompleteStationViewModelBase
{
    protected CommuterPassAutoCompleteViaStationViewModelBase(
        IBackgroundTaskService backgroundTaskService, 
        IAppStateService appStateService,
        ICommuterPassSearchable commuterPassSearchable,
        ICommuterPassStationSearchService commuterPassStationSearchService,
        Suica.Model.TextResourceProvider.ITextResourceProvider textResourceProvider
    )
        : base(backgroundTaskService, appStateService, commuterPassSearchable, commuterPassStationSearchService)
    {
        // The toolbar title and the edit hint share the same via-input text.
        ToolbarTitle_Text = InputViaTitle;
        EntrainingStation_EditText_Hint = InputViaTitle;
        QuestionBtn_Visibility = true;

        // The via search has no green-pass branch, so GreenPass, like any unlisted type,
        // throws here.
        switch (CommuterPassType)
        {
            case PassType.CommuterPass:
            case PassType.StudentPass:
            case PassType.JuniorHighSchoolStudentPass:
            case PassType.HighSchoolStudentPass:
                SearchResultObservable = _commuterPassStationSearchService.SearchPassViaResultObservable();
                break;
            default: throw new InvalidOperationException($"Invalid CommuterPassType:{CommuterPassType}");
        }

        // 検索テキスト
        this.WhenAnyValue(x => x.InputStationName)
            .Subscribe((string text) =>
            {
                // The close button is shown only while there is text to clear.
                if (string.IsNullOrEmpty(text))
                {
                    CloseBtn_Visibility = false;
                }
                else
                {
                    CloseBtn_Visibility = true;
                }

                // Only the text is pushed here; CurrentStationKey is left as it is.
                _commuterPassStationSearchService.InputtingStationName.OnNext(text);
            })
            .DisposeWith(_disposeBag);

        // 検索結果
        SearchResultObservable
        .DistinctUntilChanged()
        .DistinctUntilChanged()
        .Select(results =>
        {
            // Every emission rebuilds the list from scratch; null or empty results leave it empty.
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
            // The list area is hidden when the latest results are empty.
            ListViewArea_Visibility = anyResults;
        })
        .DisposeWith(_disposeBag);
    }

    protected sealed override void SetSearchResult()
    {
        // Each selection is added to the via collection, so repeated selections accumulate instead
        // of overwriting.
        _commuterPassSearchable.SearchingViaStationEntities.Add(SelectedStationEntity);
    }

    protected sealed override void DeleteInputStation()
    {
        // Only the input text is cleared; via stations already added stay in
        // SearchingViaStationEntities.
        InputStationName = null;
    }

}
