/*
 * Fills a dialog with the green ticket details stored on the current Suica card. CurrentCard maps
 * each card CID from app state to the first card in the card list with that CID, and drops any
 * card without green ticket info. Each displayed field is its own projection of that card, held in
 * an ObservableAsPropertyHelper that is disposed with the view model.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MobileSuicaNGAPI.API.NAIQCI;
using ReactiveUI;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;

namespace Suica.ViewModel;
public class NoticeUnusedGreenTicketDialogViewModel : SuicaDialogBaseViewModel
{
    private readonly ObservableAsPropertyHelper<string> _departureStation;
    private readonly ObservableAsPropertyHelper<string> _arrivalStation;
    private readonly ObservableAsPropertyHelper<string> _validPeriodYear;
    private readonly ObservableAsPropertyHelper<string> _validPeriodMonth;
    private readonly ObservableAsPropertyHelper<string> _validPeriodDay;
    private readonly ObservableAsPropertyHelper<string> _price;
    private readonly ObservableAsPropertyHelper<string> _priceType;

    public NoticeUnusedGreenTicketDialogViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState)
        : base(backgroundTaskService, appState)
    {
        // CurrentCard builds a new observable on each access, so every ToProperty here subscribes
        // separately and repeats the card lookup. A missing TicketFace or station gives a null
        // field.
        _departureStation = CurrentCard
            .Select(currentCard => currentCard?.GreenTicketInfo?.TicketFace?.DepartureStation)
            .ToProperty(this, mv => mv.DepartureStation)
            .DisposeWith(_disposeBag);
        _arrivalStation = CurrentCard
            .Select(currentCard => currentCard?.GreenTicketInfo?.TicketFace?.ArrivalStation)
            .ToProperty(this, mv => mv.ArrivalStation)
            .DisposeWith(_disposeBag);
        // Year, month and day are each taken from PurchaseDate, and are null when it is absent.
        _validPeriodYear = CurrentCard
            .Select(currentCard => currentCard?.GreenTicketInfo?.TicketFace?.PurchaseDate?.Year.ToString())
            .ToProperty(this, mv => mv.ValidPeriodYear)
            .DisposeWith(_disposeBag);
        _validPeriodMonth = CurrentCard
            .Select(currentCard => currentCard?.GreenTicketInfo?.TicketFace?.PurchaseDate?.Month.ToString())
            .ToProperty(this, mv => mv.ValidPeriodMonth)
            .DisposeWith(_disposeBag);
        _validPeriodDay = CurrentCard
            .Select(currentCard => currentCard?.GreenTicketInfo?.TicketFace?.PurchaseDate?.Day.ToString())
            .ToProperty(this, mv => mv.ValidPeriodDay)
            .DisposeWith(_disposeBag);
        // Fare is formatted with digit grouping, so 1234 shows as "1,234 円" under a comma-grouping
        // culture. A null Fare leaves only " 円".
        _price = CurrentCard
            .Select(currentCard => $"{currentCard?.GreenTicketInfo?.TicketFace?.Fare?.ToString("#,0")} 円")
            .ToProperty(this, mv => mv.Price)
            .DisposeWith(_disposeBag);
        // PriceTypeConverter turns the fare type into the displayed text.
        _priceType = CurrentCard
            .Select(currentCard => currentCard?.GreenTicketInfo?.TicketFace?.FareType)
            .Select(ValueConverters.PriceTypeConverter)
            .ToProperty(this, mv => mv.PriceType)
            .DisposeWith(_disposeBag);

    }

    /// <summary>
    /// An unmatched CID yields null, which the Where filter drops, so the dialog keeps its last
    /// values instead of clearing.
    /// </summary>
    private IObservable<GetSuicaCardInfoResponse.Card> CurrentCard
        => _appStateService.CurrentSuicaCardCidSubject
            .Select(
                cid => _appStateService.CardList.FirstOrDefault(
                    (GetSuicaCardInfoResponse.Card card) => card.Cid == cid))
            .Where(currentCard => currentCard?.GreenTicketInfo != null);

    public string DepartureStation => _departureStation.Value;

    public string ArrivalStation => _arrivalStation.Value;

    public string ValidPeriodYear => _validPeriodYear.Value;

    public string ValidPeriodMonth => _validPeriodMonth.Value;

    public string ValidPeriodDay => _validPeriodDay.Value;

    public string Price => _price.Value;

    public string PriceType => _priceType.Value;
}
