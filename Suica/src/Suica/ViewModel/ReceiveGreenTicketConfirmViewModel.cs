/*
 * Backs a confirmation screen for receiving a green ticket, either as a present or through a point
 * exchange. Ticket details come from the receive service's observables, and each one becomes a
 * read-only property that lives until the base class's dispose bag is disposed. The footer's main
 * button asks the view to confirm, then runs the receive call as a background task using the
 * current card identifiers from app state. On success it registers a callback that shows the
 * completion dialog and returns to the main screen, while the link button asks for confirmation
 * before going back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model;
using Suica.Model.GreenTicketPresentReceive;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Suica.Model.Utils;
using System.Reactive.Subjects;
using System.Threading;

namespace Suica.ViewModel
{
    public class ReceiveGreenTicketConfirmViewModel : SuicaBaseViewModel
    {
        IGreenTicketPresentReceiveService _greenTicketPresentService;

        readonly ObservableAsPropertyHelper<string> _departureStation;
        readonly ObservableAsPropertyHelper<string> _arrivalStation;

        readonly ObservableAsPropertyHelper<string> _validPeriodYear;
        readonly ObservableAsPropertyHelper<string> _validPeriodMonth;
        readonly ObservableAsPropertyHelper<string> _validPeriodDay;

        readonly ObservableAsPropertyHelper<string> _fare;
        readonly ObservableAsPropertyHelper<string> _fareType;
        readonly ObservableAsPropertyHelper<GreenTicketPresentType?> _greenTicketPresentType;

        //受け取るかどうかの確認
        public Interaction<Unit, bool> ShowConfirmDialogInteraction = new Interaction<Unit, bool>();

        //受け取り完了ダイアログ
        public Interaction<Unit, Unit> ReceiveSuccessDialogInteraction = new Interaction<Unit, Unit>();

        public Interaction<Unit, bool> GoBackConfirm { get; } = new Interaction<Unit, bool>();

        public ReceiveGreenTicketConfirmViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IGreenTicketPresentReceiveService greenTicketPresentService) : base(backgroundTaskService, appState)
        {
            _greenTicketPresentService = greenTicketPresentService;

            _departureStation = _greenTicketPresentService.ReceiveTicketDeparture.ToProperty(this, vm => vm.DepartureStation).DisposeWith(_disposeBag);

            _arrivalStation = _greenTicketPresentService.RcceiveTicketArrival.ToProperty(this, vm => vm.ArrivalStation).DisposeWith(_disposeBag);

            // The three date properties come from the ticket face's purchase date, not from a
            // separate validity field; any null along the chain yields a null string.
            _validPeriodYear = greenTicketPresentService.GreenTicketFareInfo.Select(ticketInfo => ticketInfo?.TicketFace?.PurchaseDate?.Year.ToString()).ToProperty(this, vm => vm.ValidPeriodYear).DisposeWith(_disposeBag);
            // Month is not zero-padded: a month of 3 becomes "3", not "03".
            _validPeriodMonth = greenTicketPresentService.GreenTicketFareInfo.Select(ticketInfo => ticketInfo?.TicketFace?.PurchaseDate?.Month.ToString()).ToProperty(this, vm => vm.ValidPeriodMonth).DisposeWith(_disposeBag);
            _validPeriodDay = greenTicketPresentService.GreenTicketFareInfo.Select(ticketInfo => ticketInfo?.TicketFace?.PurchaseDate?.Day.ToString()).ToProperty(this, vm => vm.ValidPeriodDay).DisposeWith(_disposeBag);

            // String concatenation treats a null fare as empty, so a missing ticket shows " 円"
            // rather than null; a fare of 1000 shows "1000 円".
            _fare = _greenTicketPresentService.GreenTicketFareInfo.Select(ticket => ticket?.TicketFace?.Fare + " 円").ToProperty(this, vm => vm.Fare).DisposeWith(_disposeBag);

            // The fare type is turned into a string before the converter sees it, so a null fare
            // type reaches the converter as null.
            _fareType = _greenTicketPresentService.GreenTicketFareInfo.Select(ticket => ticket?.TicketFace?.FareType?.ToString()).Select(ValueConverters.PriceTypeConverter).ToProperty(this, vm => vm.FareType).DisposeWith(_disposeBag);

            // Null selections are filtered out, so the property keeps the last chosen type and
            // stays null only until the first non-null value arrives.
            _greenTicketPresentType = _greenTicketPresentService.SelectedPresentType.Where(type => type.HasValue).ToProperty(this, vm => vm.GreenTicketPresentType).DisposeWith(_disposeBag);


            Footer_LinkButton_Click = CreateMSAsyncCommand(GoBackCommandImpl);
            Footer_MainButton_Click = CreateMSAsyncCommand(RecieveCommandImpl);
        }

        public ReactiveCommand<Unit, Unit> Footer_LinkButton_Click { get; }

        public ReactiveCommand<Unit, Unit> Footer_MainButton_Click { get; }

        public string DepartureStation => _departureStation.Value;
        public string ArrivalStation => _arrivalStation.Value;

        public string ValidPeriodYear => _validPeriodYear.Value;
        public string ValidPeriodMonth => _validPeriodMonth.Value;
        public string ValidPeriodDay => _validPeriodDay.Value;

        public string Fare => _fare.Value;
        public string FareType => _fareType.Value;

        GreenTicketPresentType? GreenTicketPresentType => _greenTicketPresentType.Value;

        //当該ViewModelの画面でのツルーパス
        async Task<Unit> RecieveCommandImpl()
        {
            //受け取るかの確認ダイアログ
            var confirm = await ShowConfirmDialogInteraction.Handle(Unit.Default);

            if (confirm)
            {
                // The background task's boolean result decides whether the completion flow is
                // registered; false leaves the user on this screen.
                var result = await ExecuteBackGroundTask(async token => await ReceiveGreenTicketImpl(token), "");

                if (result)
                {
                    //受け取り完了ダイアログ表示後、ホーム画面へ遷移
                    await RegisterCallBack(ReceiveCompletedCallback, nameof(RecieveCommandImpl));
                }
            }

            return Unit.Default;
        }

        async Task ReceiveCompletedCallback()
        {
            //受け取り完了ダイアログ
            await ReceiveSuccessDialogInteraction.Handle(Unit.Default);

            //ホーム画面へ遷移
            await GoMainImpl();
        }

        async Task GoBackCommandImpl()
        {
            // The view answers this interaction; only true leaves the screen.
            var confirm = await GoBackConfirm.Handle(Unit.Default);

            if (confirm)
            {
                await GoMainImpl();
            }
        }

        async Task<bool> ReceiveGreenTicketImpl(CancellationToken cancellationToken)
        {
            // Both card identifiers are read before branching, so each receive path gets the same
            // pair.
            var idm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault(1500);
            var mfcId = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault(1500);

            //プレゼント
            if (GreenTicketPresentType == Suica.Model.GreenTicketPresentReceive.GreenTicketPresentType.Present)
            {
                // The linkage flag is set only while the service call is in flight and is cleared
                // before the result is returned.
                _isProgressingWithLinkageData = true;
                var result = await _greenTicketPresentService.ReceivePresent(idm, mfcId);
                _isProgressingWithLinkageData = false;

                return result;
            }
            //ポイント交換
            else
            {
                _isProgressingWithLinkageData = true;
                // The point exchange path uses the same identifiers and the same flag handling as
                // the present path.
                var result = await _greenTicketPresentService.ReceivePointExchange(idm, mfcId);
                _isProgressingWithLinkageData = false;

                return result;
            }
        }
    }
}
