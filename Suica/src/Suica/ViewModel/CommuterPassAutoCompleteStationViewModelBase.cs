/*
 * Abstract base for commuter-pass station entry screens. It holds the bindable screen state
 * (title, hint, typed name, visibility flags and the selected station) and exposes the pass type
 * taken from the searchable model. Search results are shown through a read-only list that is
 * backed by a writable source collection, which derived classes fill. Deciding calls the derived
 * SetSearchResult and then navigates back; deleting calls the derived DeleteInputStation and then
 * clears the name held by the search service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using DynamicData;
using ReactiveUI;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.SearchStation;
using Suica.Model;
using Suica.Model.CommuterPassPurchase;

namespace Suica.ViewModel;

public abstract class CommuterPassAutoCompleteStationViewModelBase : SuicaBaseViewModel
{
    protected readonly ICommuterPassSearchable _commuterPassSearchable;
    protected readonly ICommuterPassStationSearchService _commuterPassStationSearchService;
    /// <summary>
    /// This is the writable half of SearchStationResult, bound in the constructor; derived classes
    /// add and remove results here, and views observe the list.
    /// </summary>
    protected readonly ObservableCollection<ISearchStationEntity> _searchStationResultSource;

    private string _toolbarTitle_Text;
    private string _entrainingStation_EditText_Hint;
    /// <summary>
    /// It is not assigned in this class, so a derived class must set it before
    /// EntrainingStation_EditText_DefaultText is read, or that getter throws on null.
    /// </summary>
    public ObservableAsPropertyHelper<string> _entrainingStation_EditText_DefaultText;
    private string _inputStationName;
    private bool _listViewArea_Visibility;
    private bool _closeBtn_Visibility;
    private ISearchStationEntity _selectedStationEntity;
    private bool _questionBtn_Visibility;
    private readonly ObservableAsPropertyHelper<PassType?> _commuterPassType;

    public ReactiveCommand<Unit, Unit> DeleteInputName { get; private set; }
    public ReactiveCommand<Unit, Unit> DecideStation { get; private set; }
    public IObservableList<ISearchStationEntity> SearchStationResult { get; private set; }

    protected abstract void SetSearchResult();
    protected abstract void DeleteInputStation();
    
    

    /// <summary>
    /// Public field that this class never assigns; it stays null unless a derived class sets it.
    /// </summary>
    public IObservable<IEnumerable<ISearchStationEntity>> SearchResultObservable;

    public string ToolbarTitle_Text
    {
        get => _toolbarTitle_Text;
        // RaiseAndSetIfChanged only stores the value and notifies when it differs from the current
        // one, and every setter in this class works the same way.
        set => this.RaiseAndSetIfChanged(ref _toolbarTitle_Text, value);
    }

    public string EntrainingStation_EditText_Hint
    {
        get => _entrainingStation_EditText_Hint;
        set => this.RaiseAndSetIfChanged(ref _entrainingStation_EditText_Hint, value);
    }

    public string EntrainingStation_EditText_DefaultText
    {
        get => _entrainingStation_EditText_DefaultText.Value;
    }

    public string InputStationName
    {
        get => _inputStationName;
        set => this.RaiseAndSetIfChanged(ref _inputStationName, value);
    }

    public bool ListViewArea_Visibility
    {
        get => _listViewArea_Visibility;
        set => this.RaiseAndSetIfChanged(ref _listViewArea_Visibility, value);
    }

    public bool CloseBtn_Visibility
    {
        get => _closeBtn_Visibility;
        set => this.RaiseAndSetIfChanged(ref _closeBtn_Visibility, value);
    }
    
    public ISearchStationEntity SelectedStationEntity
    {
        get => _selectedStationEntity;
        set => this.RaiseAndSetIfChanged(ref _selectedStationEntity, value);
    }

    public bool QuestionBtn_Visibility
    {
        get => _questionBtn_Visibility;
        set => this.RaiseAndSetIfChanged(ref _questionBtn_Visibility, value);
    }
    
    public PassType? CommuterPassType => _commuterPassType.Value;

    /// <summary>
    /// Title texts for departure, via and arrival input. Because they are static and not readonly,
    /// changing one changes it for every instance.
    /// </summary>
    static protected string InputDepartureTitle = "乗車駅を入力";
    static protected string InputViaTitle = "経由駅を入力";
    static protected string InputArrivalTitle = "降車駅を入力";
    
    protected CommuterPassAutoCompleteStationViewModelBase(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        ICommuterPassSearchable commuterPassSearchable,
        ICommuterPassStationSearchService commuterPassStationSearchService)
    : base(backgroundTaskService, appStateService)
    {
        _commuterPassSearchable = commuterPassSearchable;
        _commuterPassStationSearchService = commuterPassStationSearchService;
        
        _commuterPassType = _commuterPassSearchable.CommuterPassType
            .ToProperty(this, x => x.CommuterPassType)
            .DisposeWith(_disposeBag);

        // The out parameter hands back the source collection that feeds the returned observable
        // list.
        SearchStationResult = ObservableListExtensions.CreateInstanceWithSource(out _searchStationResultSource);
        DeleteInputName = this.CreateMSCommand(this.DeleteInputNameImpl);
        DecideStation = this.CreateMSCommand(this.DecideStationImpl);
    }

    protected void DecideStationImpl()
    {
        // The result is stored before going back, so the previous screen already has the chosen
        // station when it shows again.
        SetSearchResult();
        GoBackImpl();
    }

    protected void DeleteInputNameImpl()
    {
        // Derived cleanup runs first, then the service clears the shared input name.
        DeleteInputStation();
        _commuterPassStationSearchService.DeleteInputStationName();
    }
}
