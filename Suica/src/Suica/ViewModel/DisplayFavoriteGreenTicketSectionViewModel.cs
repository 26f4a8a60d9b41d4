/*
 * Shows the user's saved favorite green-ticket sections and starts one of three flows from them:
 * buying a ticket for a section, adding a section, or deleting sections. The manager's
 * FavoriteSectionLists is projected into a live list of FavoriteSection copies. Its count drives
 * IsFavoriteLimit and ExistsFavorite, and these two properties enable or disable the three
 * commands. The buy path needs SelectedItem to be set by the view before the item-click command
 * runs. It then pushes the stations and the purchase way into the buy service, fetches the fare in
 * a background task, and either navigates to confirmation or raises ShowFailedDialogInteraction
 * for the view to handle.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.GreenTicket;
using Suica.Model.Services;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using DynamicData.Binding;
using ReactiveUI;
using DynamicData;
using System.Reactive;

namespace Suica.ViewModel
{
    public class DisplayFavoriteGreenTicketSectionViewModel : CheckGreenPurchasableViewModelBase
    {
        private IFavoriteGreenSectionManager _greenTicketService;
        private IBuyNewGreenTicketService _buyNewGreenTicketService;
        public IObservableList<FavoriteSection> FavoriteSectionList;

        public ReactiveCommand<Unit,Unit> FavoriteRoutesAdapter_ItemClick { get; }
        public ReactiveCommand<Unit, Unit> AddButton_Click { get; }
        public ReactiveCommand<Unit, Unit> DeleteButton_Click { get; }

        public bool IsFavoriteLimit => _isFavoriteLimit.Value;

        public ObservableAsPropertyHelper<bool> _isFavoriteLimit;

        public bool ExistsFavorite => _existsFavorite.Value;

        public ObservableAsPropertyHelper<bool> _existsFavorite;

        public Interaction<Unit, Unit> ShowFailedDialogInteraction = new(null);


        public DisplayFavoriteGreenTicketSectionViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IFavoriteGreenSectionManager greenTicketService, IBuyNewGreenTicketService  buyFromFavoriteService, IGreenTicketViewParam greenTicketViewParam)
            : base(backgroundTaskService, appState, greenTicketViewParam)
        {
            _greenTicketService = greenTicketService;
            _buyNewGreenTicketService = buyFromFavoriteService;
            // Each source section becomes a new FavoriteSection that copies only the departure and
            // arrival stations, and the list stays in sync with the source collection's changes.
            FavoriteSectionList = _greenTicketService.FavoriteSectionLists.ToObservableChangeSet().Transform(section =>
            {
                return new FavoriteSection()
                {
                    ArrivalStation = section.ArrivalStation,
                    DepartureStation = section.DepartureStation
                };
            }).AsObservableList();
            // The cap is five entries: a count of 4 gives false, so adding is still allowed; a
            // count of 5 gives true, and the negated condition below disables AddButton_Click.
            _isFavoriteLimit = FavoriteSectionList.CountChanged.Select(count =>
            {
                return count >= 5;
            }).ToProperty(this,vm=>vm.IsFavoriteLimit).DisposeWith(_disposeBag);
            // True from the first saved section on; this is what enables both the item click and
            // the delete command.
            _existsFavorite = FavoriteSectionList.CountChanged.Select(count =>
            {
                return count > 0;
            }).ToProperty(this, vm => vm.ExistsFavorite).DisposeWith(_disposeBag);

 
            FavoriteRoutesAdapter_ItemClick = CreateMSAsyncCommand(TransitionBuyNewGreenTicketConfirmPageImpl, this.WhenAnyValue(vm=>vm.ExistsFavorite));
            AddButton_Click = CreateMSCommand(Transition<InputFavoriteGreenTicketSectionViewModel>, this.WhenAnyValue(vm => vm.IsFavoriteLimit, (isLimit) => isLimit is false));
            DeleteButton_Click = CreateMSCommand(Transition<DeleteFavoriteGreenTicketSectionViewModel>, this.WhenAnyValue(vm => vm.ExistsFavorite));
        }

        public FavoriteSection? SelectedItem { get; set; }

        private async Task TransitionBuyNewGreenTicketConfirmPageImpl()
        {
            // The selection is copied into a local so that a change to SelectedItem during the
            // awaits below cannot change which section is bought; null means nothing is selected,
            // and the command does nothing.
            var selectedSection = SelectedItem;
            if (selectedSection is null)
                return;

            // A false result ends the flow here, before any value is pushed into the buy service.
            if (await CheckPurchasableAndNoticeIfCant() is false)
                return;

            // The result is not inspected, so the purchase continues after this notice.
            await NoticeIfExistsUnused();

            // All three values are published to the service before the fare request below is
            // started.
            _buyNewGreenTicketService.DecidedDeparture.OnNext(selectedSection.DepartureStation);
            _buyNewGreenTicketService.DecidedArrival.OnNext(selectedSection.ArrivalStation);
            _buyNewGreenTicketService.PurchaseGreenWay.OnNext(PurchaseGreenWay.Favorite);

            // The background task's result code alone decides between navigating and showing the
            // failure dialog.
            var code = await ExecuteBackGroundTask(async (_) => await _buyNewGreenTicketService.GetGreenFareAsync());

            if (BusinessResultCodeConstants.IsSuccessCode(code))
            {
                Transition<BuyNewGreenTicketConfirmViewModel>();
            }
            else
            {
                // Awaiting Handle needs a handler registered by the view; without one,
                // ReactiveUI's Interaction throws.
                await ShowFailedDialogInteraction.Handle(Unit.Default);
            }
        }

    }
}
