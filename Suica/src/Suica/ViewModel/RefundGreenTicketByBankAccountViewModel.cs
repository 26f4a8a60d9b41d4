/*
 * Shows the face of a green ticket and its refund figures from the refund service, and moves to
 * bank-account input when the footer is pressed. Every display property is a ToProperty projection
 * of either the TicketFace stream or the RefundAmount stream, and all of them are disposed with
 * the shared bag. A null ticket or amount does not throw: text fields become null and money fields
 * fall back to zero.
 */
using Suica.Model.GreenTicket;
using ReactiveUI;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class RefundGreenTicketByBankAccountViewModel : SuicaBaseViewModel
    {

        #region Field
        IRefundGreenTicketService _refundGreenTicketService;
        readonly ObservableAsPropertyHelper<string> _departureStation;
        readonly ObservableAsPropertyHelper<string> _arrivalStation;
        readonly ObservableAsPropertyHelper<string> _validPeriodYear;
        readonly ObservableAsPropertyHelper<string> _validPeriodMonth;
        readonly ObservableAsPropertyHelper<string> _validPeriodDay;
        readonly ObservableAsPropertyHelper<string> _price;
        readonly ObservableAsPropertyHelper<string> _priceType;
        readonly ObservableAsPropertyHelper<string> _refundFee;
        readonly ObservableAsPropertyHelper<string> _refundAmount;
        #endregion

        #region LifeCycle
        public RefundGreenTicketByBankAccountViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IRefundGreenTicketService refundGreenTicketService)
            :base(backgroundTaskService, appState)
        {
            _refundGreenTicketService = refundGreenTicketService;
            // Unlike the present screens, the footer runs synchronously with no purchasable check;
            // it only calls Transition for the bank-account input view model.
            FooterButton_Click = CreateMSCommand(this.Transition<ADSC_10.InputBankAccountInfoWhenRefundGreenTicketViewModel>);
            _departureStation = _refundGreenTicketService.TicketFace.Select(ticket => ticket?.DepartureStation).ToProperty(this, x => x.DepartureStation).DisposeWith(_disposeBag);
            _arrivalStation = _refundGreenTicketService.TicketFace.Select(ticket => ticket?.ArrivalStation).ToProperty(this, x => x.ArrivalStation).DisposeWith(_disposeBag);
            // The valid period year, month and day are all taken from PurchaseDate, each with no
            // zero padding; a missing ticket or date leaves all three null.
            _validPeriodYear = _refundGreenTicketService.TicketFace.Select(ticket => ticket?.PurchaseDate?.Year.ToString()).ToProperty(this, x => x.ValidPeriodYear).DisposeWith(_disposeBag);
            _validPeriodMonth = _refundGreenTicketService.TicketFace.Select(ticket => ticket?.PurchaseDate?.Month.ToString()).ToProperty(this, x => x.ValidPeriodMonth).DisposeWith(_disposeBag);
            _validPeriodDay = _refundGreenTicketService.TicketFace.Select(ticket => ticket?.PurchaseDate?.Day.ToString()).ToProperty(this, x => x.ValidPeriodDay).DisposeWith(_disposeBag);
            // A missing ticket or fare gives 0; "#,0" inserts group separators, so 12345 becomes
            // "12,345", and the Price getter then shows "12,345 円".
            _price = _refundGreenTicketService.TicketFace.Select(ticket => (ticket?.Fare).GetValueOrDefault().ToString("#,0")).ToProperty(this, x => x.Price).DisposeWith(_disposeBag);
            // A null fare type becomes an empty string before ValueConverters.PriceTypeConverter
            // is applied.
            _priceType = _refundGreenTicketService.TicketFace.Select(ticket => ticket?.FareType?.ToString() ?? "").Select(ValueConverters.PriceTypeConverter).ToProperty(this, rfbvm => rfbvm.PriceType).DisposeWith(_disposeBag);
            // The yen sign is appended here with no space, whereas Price adds " 円" in its getter
            // and RefundAmount gets no suffix at all; a null amount shows "0円".
            _refundFee = _refundGreenTicketService.RefundAmount.Select(amount => (amount?.RefundFee).GetValueOrDefault().ToString("#,0") + "円").ToProperty(this, rfbvm => rfbvm.RefundFee).DisposeWith(_disposeBag);
            _refundAmount = _refundGreenTicketService.RefundAmount.Select(amount => (amount?.RefundAmount).GetValueOrDefault().ToString("#,0")).ToProperty(this, rfbvm => rfbvm.RefundAmount).DisposeWith(_disposeBag);
        }
        #endregion

        #region Command
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterButton_Click { get; }
        #endregion

        #region Property
        public string DepartureStation => _departureStation.Value;
        public string ArrivalStation => _arrivalStation.Value;
        public string ValidPeriodYear => _validPeriodYear.Value;
        public string ValidPeriodMonth => _validPeriodMonth.Value;
        public string ValidPeriodDay => _validPeriodDay.Value;
        public string Price => _price.Value + " 円";
        public string PriceType => _priceType.Value;
        public string RefundFee => _refundFee.Value;
        public string RefundAmount => _refundAmount.Value;
        #endregion
    }
}
