/*
 * Lets the user tick favorite green ticket sections and delete them. Favorites from the manager
 * are projected into checkable Section rows; the list click command recomputes AnyChecked, and the
 * footer command sends the checked rows for deletion inside a background task. On success card
 * info is refreshed and a callback navigates back; on failure a callback raises the failed-dialog
 * interaction.
 */
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.GreenTicket;
using Suica.Model.Services;
using System.Reactive.Linq;
using System.Reactive;

namespace Suica.ViewModel;

public class DeleteFavoriteGreenTicketSectionViewModel : SuicaBaseViewModel
{
    public ReactiveCommand<Unit, Unit> Footer_RightButton_Click { get; }

    public ReactiveCommand<Unit, Unit> FavoriteSectionList_Click { get; }

    public IObservableList<Section> FavoriteSectionList;

    private IFavoriteGreenSectionManager _greenTicketService;

    private Boolean _anyChecked;

    public Boolean AnyChecked
    {
        get => _anyChecked; set => this.RaiseAndSetIfChanged(ref _anyChecked, value);
    }

    public Interaction<Unit, Unit> ShowFailedDialogInteraction = new Interaction<Unit, Unit>();

    public DeleteFavoriteGreenTicketSectionViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IFavoriteGreenSectionManager greenTicketService) : base(backgroundTaskService, appState, null)
    {
        _greenTicketService = greenTicketService;
        // Each favorite becomes a new Section row that starts unchecked; ticks exist only on these
        // rows, not on the manager's favorites.
        this.FavoriteSectionList = _greenTicketService.FavoriteSectionLists
            .ToObservableChangeSet()
            .Transform(f => new Section
            {
                DepartureStation = f.DepartureStation,
                ArrivalStation = f.ArrivalStation,
                RegisteredDateTime = f.RegisteredDateTime,
                Checked = false,
            })
            .AsObservableList();

        // The click command does not toggle Checked itself; it relies on the binding having
        // already updated the row and then recomputes AnyChecked.
        this.FavoriteSectionList_Click = base.CreateMSCommand(UpdateAnyChecked);
        this.Footer_RightButton_Click = base.CreateMSAsyncCommand(DeleteFavoriteSectionImpl);
    }

    private void UpdateAnyChecked()
    {
        // False when the list is empty.
        this.AnyChecked = this.FavoriteSectionList.Items.Any(f => f.Checked);
    }

    private async Task DeleteFavoriteSectionImpl()
    {
        // Only checked rows are sent; with none checked an empty sequence is still passed on.
        if (await DeleteFavoriteSectionAsync(this.FavoriteSectionList.Items.Where(f => f.Checked)))
        {
            this.RegisterCallBack(DeleteFavoriteSectionCallback);
        }
        else
        {
            await this.RegisterCallBack(DeleteFavoriteSectionFailedCallback);
        }
    }

    void DeleteFavoriteSectionCallback()
    {
        this.GoBackImpl();
    }

    async Task DeleteFavoriteSectionFailedCallback()
    {
        await this.ShowFailedDialogInteraction.Handle(new Unit());
    }

    /// <summary>
    /// Maps each row to a request item holding its stations and registration time, then calls the
    /// manager inside ExecuteBackGroundTask and returns the manager's result.
    /// </summary>
    private async Task<Boolean> DeleteFavoriteSectionAsync(IEnumerable<Section> list)
    {
        return await this.ExecuteBackGroundTask(async (cancellationToken) =>
        {
            var sectionList = list.Select(s => new MobileSuicaNGAPI.API.NAKHGR.DeleteFavoriteSectionRequest.FavoriteSection()
            {
                 DepartureStation = s.DepartureStation,
                 ArrivalStation = s.ArrivalStation,
                 RegisteredDateTime = s.RegisteredDateTime,
            }).ToList();

            var isSuccess = await _greenTicketService.DeleteFavoriteSectionAsync(sectionList);

            if (isSuccess)
            {
                // Card info is refreshed only after a successful delete, so a failure leaves the
                // app state untouched.
                await _appStateService.GetSuicaCardInfoAsync(true);
            }

            return isSuccess;
        });
    }

    /// <summary>
    /// A row in the delete list; the station pair and registration time are copied into the delete
    /// request, and Checked holds the user's selection.
    /// </summary>
    public class Section
    {
        public string DepartureStation { get; set; }
        public string ArrivalStation { get; set; }
        public DateTime? RegisteredDateTime { get; set; }
        public bool Checked { get; set; }
    }
}
