/*
 * Builds the values shown when reviewing a refund for a selected unreceived card. Every shown
 * value is an ObservableAsPropertyHelper built in the constructor from streams on the card
 * provider and the delete service, so the view updates whenever those services emit. The Sf, Pass
 * and Green refunds each get existence flags, amounts formatted with thousands separators ("#,0")
 * and a destination text. Bank, branch, account type, number and holder name come from the
 * service's bank streams. Each subscription goes into the base class's _disposeBag, and the footer
 * command moves on to InputBankAccountInfoWhenRefundUnreceivedSuicaViewModel.
 */
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.UnReceivedCard;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using MobileSuicaNGAPI.API.NAVAMC;
using System.Linq;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Concurrency;
using Suica.Model.Utils;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.API.NAKAQT;
using static MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoUploadResponse;
using Suica.Model.SearchBank;
using static MobileSuicaNGAPI.API.NAKAQT.RequestQuitRefundInfoUploadRequest;
using static MobileSuicaNGAPI.API.NAKAQT.CheckAccountInputResponse;
using Suica.ViewModel.ADSC_10;

namespace Suica.ViewModel
{
    /// <summary>
    /// Holds no values of its own: each public property returns the latest value of its helper. A
    /// helper holds its type's default (null or false) until its source stream first emits.
    /// </summary>
    public class BankAccountRefundConfirmWhenUnreceivedSuicaViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// These two services are the only data sources; the provider supplies the selected cid and
        /// card list, and the delete service supplies refund, user-status and bank streams.
        /// </summary>
        IUnreceivedSuicaCardProvider _unreceivedSuicaCardProvider;
        IDeleteUnreceivedSuicaCardService _deleteUnreceivedSuicaCardService;
        readonly ObservableAsPropertyHelper<MobileSuicaNGAPI.API.NAVAMC.GetBeforeChgCardInfoResponse.Card?> _refundUnreceivedCard;
        readonly ObservableAsPropertyHelper<string> _displaySfAmount;
        readonly ObservableAsPropertyHelper<string> _displaySfRefundFee;
        readonly ObservableAsPropertyHelper<string> _displaySfRefundAmount;
        readonly ObservableAsPropertyHelper<bool> _existsSfRefund;
        readonly ObservableAsPropertyHelper<bool> _existsPassRefund;
        readonly ObservableAsPropertyHelper<bool> _existsSfRefundType;
        readonly ObservableAsPropertyHelper<bool> _existsPassRefundType;
        readonly ObservableAsPropertyHelper<string> _displayPassFare;
        readonly ObservableAsPropertyHelper<string> _displayPassRefundFee;
        readonly ObservableAsPropertyHelper<string> _displayPassRefundAmount;
        readonly ObservableAsPropertyHelper<string> _displayPassRefundFare;
        readonly ObservableAsPropertyHelper<string> _passRefundDestination;
        readonly ObservableAsPropertyHelper<string> _passRefundCreditCard;
        readonly ObservableAsPropertyHelper<bool> _existsGreenRefund;
        readonly ObservableAsPropertyHelper<bool> _existsGreenRefundType;
        readonly ObservableAsPropertyHelper<string> _displayGreenTypeAndFare;
        readonly ObservableAsPropertyHelper<string> _displayGreenRefundFee;
        readonly ObservableAsPropertyHelper<string> _displayGreenRefundAmount;
        readonly ObservableAsPropertyHelper<string> _greenRefundDestination;
        readonly ObservableAsPropertyHelper<string> _greenRefundCreditCard;
        readonly ObservableAsPropertyHelper<string> _bankAndBranch;
        readonly ObservableAsPropertyHelper<string> _accountAndNumber;
        readonly ObservableAsPropertyHelper<string> _accountName;
        readonly ObservableAsPropertyHelper<eCreditCardType?> _passRefundCardType;
        readonly ObservableAsPropertyHelper<eCreditCardType?> _greenRefundCardType;
        readonly ObservableAsPropertyHelper<eSfValueDisplayStatus?> _sfValueDisplayStatus;
        readonly ObservableAsPropertyHelper<bool> _willGreenRefundWithCreditCard;
        readonly ObservableAsPropertyHelper<bool> _willPassRefundWithCreditCard;

        public BankAccountRefundConfirmWhenUnreceivedSuicaViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IUnreceivedSuicaCardProvider unreceivedSuicaCardProvider,
            IDeleteUnreceivedSuicaCardService deleteUnreceivedSuicaCardService)
            : base(backgroundTaskService, appStateService)
        {
            _unreceivedSuicaCardProvider = unreceivedSuicaCardProvider;
            _deleteUnreceivedSuicaCardService = deleteUnreceivedSuicaCardService;

            // The footer command wraps FooterButton_ClickImpl through the base class's
            // CreateMSCommand.
            FooterButton_Click = CreateMSCommand(FooterButton_ClickImpl);

            // The card list is read again each time the selected cid emits, so a later change to
            // the list alone does not refresh this value. FirstOrDefault gives null when no card
            // in the list matches the cid.
            _refundUnreceivedCard = unreceivedSuicaCardProvider.CurrentSelectUnreceivedCardCid
                .Select(cid =>
                 _unreceivedSuicaCardProvider.UnreceivedCardList.FirstOrDefault(card => card.Cid == cid)
                ).ToProperty(this, x => x.RefundUnreceivedCard).DisposeWith(_disposeBag);

            // True only when a refund type is set and the amount is above zero. An amount of 0, a
            // null amount or a null info all give false.
            _existsSfRefundType = _deleteUnreceivedSuicaCardService.RefundCardSfRefundInfo
                .Select(i => (i?.Contents?.RefundType.HasValue ?? false)
                    && (i.Contents?.RefundAmount ?? 0) > 0)
                .ToProperty(this, x => x.ExistsSfRefundType)
                .DisposeWith(_disposeBag);

            // CombineLatest makes this wait until RefundCardUserInfoStatus has also emitted, and
            // re-run when it changes, although the selector only uses the balance. A balance of
            // 12345 shows as "12,345"; a missing balance shows as "".
            _displaySfAmount = _deleteUnreceivedSuicaCardService.RefundCardSfRefundInfo
                .CombineLatest(
                    _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus.Select(i => i?.SfValueDisplayStatus),
                    (x, y) => new { Card = x, SfValueDisplay = y })
                .Select(x => x?.Card?.SfBalance?.ToString("#,0") ?? "")
                .ToProperty(this, x => x.DisplaySfAmount)
                .DisposeWith(_disposeBag);

            // A lifted comparison with a null fee is false, so a null, zero or negative fee all
            // show "0". A fee of 1100 shows "1,100".
            _displaySfRefundFee = _deleteUnreceivedSuicaCardService.RefundCardSfRefundInfo
                .CombineLatest(
                    _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus.Select(i => i?.SfValueDisplayStatus),
                    (x, y) => new { SfRefundInfo = x, SfValueDisplay = y })
                .Select(x => x.SfRefundInfo?.Contents?.RefundFee > 0 ? x.SfRefundInfo?.Contents.RefundFee?.ToString("#,0") : "0")
                .ToProperty(this, x => x.DisplaySfRefundFee)
                .DisposeWith(_disposeBag);

            // A missing amount shows "0" here, while the Pass and Green amounts below show "" in
            // that case.
            _displaySfRefundAmount = _deleteUnreceivedSuicaCardService.RefundCardSfRefundInfo
                .CombineLatest(
                    _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus.Select(i => i?.SfValueDisplayStatus),
                    (x, y) => new { SfRefundInfo = x, SfValueDisplay = y })
                .Select(x => (x.SfRefundInfo?.Contents?.RefundAmount ?? 0).ToString("#,0"))
                .ToProperty(this, x => x.DisplaySfRefundAmount)
                .DisposeWith(_disposeBag);

            // Passes the service's flag through unchanged.
            _existsSfRefund = _deleteUnreceivedSuicaCardService.IsShowSfRefund
                .Select(x => x)
                .ToProperty(this, x => x.ExistsSfRefund)
                .DisposeWith(_disposeBag);

            // True for any non-null Pass info, even one whose amount is zero. ExistsPassRefundType
            // below adds the refund-type and positive-amount conditions.
            _existsPassRefund = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                .Select(i => i != null)
                .ToProperty(this, x => x.ExistsPassRefund)
                .DisposeWith(_disposeBag);

            _existsPassRefundType = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                 .Select(i => (i?.Contents?.RefundType.HasValue ?? false)
                     && (i?.Contents?.RefundAmount ?? 0) > 0)
                .ToProperty(this, x => x.ExistsPassRefundType)
                .DisposeWith(_disposeBag);

            _displayPassFare = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                .Select(i => i?.PassFare?.ToString("#,0") ?? "")
                .ToProperty(this, x => x.DisplayPassFare)
                .DisposeWith(_disposeBag);

            // Same fee rule as the Sf fee: null or non-positive shows "0".
            _displayPassRefundFee = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                .Select(i => i?.Contents?.RefundFee > 0 ? i?.Contents.RefundFee?.ToString("#,0") : "0")
                .ToProperty(this, x => x.DisplayPassRefundFee)
                .DisposeWith(_disposeBag);

            _displayPassRefundAmount = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                .Select(i => i?.Contents?.RefundAmount?.ToString("#,0") ?? "")
                .ToProperty(this, x => x.DisplayPassRefundAmount)
                .DisposeWith(_disposeBag);

            _displayPassRefundFare = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                .Select(i => i?.Contents?.RefundPassFare?.ToString("#,0") ?? "")
                .ToProperty(this, x => x.DisplayPassRefundFare)
                .DisposeWith(_disposeBag);

            // A null refund type falls to the default arm and gives "". For a bank-account refund
            // the text is the fixed Japanese label. For a credit-card refund it is the card number
            // when RefundName equals 0, otherwise the name from GetRefundDisplayName.
            // WillPassRefundWithCreditCard uses the same RefundName test, so the two properties
            // agree.
            _passRefundDestination = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                .Select(i => i?.Contents?.RefundType switch
                {
                    eRefundType.BankAccount => "口座振込",
                    eRefundType.CreditCard => (i?.CreditCard?.RefundName == 0 ? i?.CreditCard?.CardNumber : i?.CreditCard?.RefundName.GetRefundDisplayName()) ?? "",
                    _ => ""
                })
                .ToProperty(this, x => x.PassRefundDestination)
                .DisposeWith(_disposeBag);

            // The Where drops null infos and infos without a card, so the property keeps the last
            // card number seen instead of clearing. It stays null until a card first arrives.
            _passRefundCreditCard = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                 .Where(x => x?.CreditCard != null)
                .Select(i => i.CreditCard.CardNumber)
                .ToProperty(this, x => x.PassRefundCreditCard)
                .DisposeWith(_disposeBag);

            // True for any non-null Green info, whatever its amount.
            _existsGreenRefund = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                .Select(i => i != null)
                .ToProperty(this, x => x.ExistsGreenRefund)
                .DisposeWith(_disposeBag);

            // Same rule as the Sf and Pass type flags: a set refund type and an amount above zero.
            _existsGreenRefundType = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                 .Select(i => (i?.Contents?.RefundType.HasValue ?? false)
                     && (i?.Contents?.RefundAmount ?? 0) > 0)
                .ToProperty(this, x => x.ExistsGreenRefundType)
                .DisposeWith(_disposeBag);

            // The null-conditional chain skips GetPriceTypeString when the info or TicketFace is
            // null, and string concatenation treats null as empty. A null info therefore yields a
            // single space, and a fare of 2000 yields the price-type text, a space, then "2,000".
            _displayGreenTypeAndFare = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                .Select(i => i?.TicketFace?.FareType.GetPriceTypeString() + " " + i?.TicketFace?.Fare?.ToString("#,0"))
                .ToProperty(this, x => x.DisplayGreenTypeAndFare)
                .DisposeWith(_disposeBag);

            // Same fee rule as above: null or non-positive shows "0".
            _displayGreenRefundFee = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                .Select(i => i?.Contents?.RefundFee > 0 ? i.Contents.RefundFee?.ToString("#,0") : "0")
                .ToProperty(this, x => x.DisplayGreenRefundFee)
                .DisposeWith(_disposeBag);

            _displayGreenRefundAmount = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                 .Select(i => i?.Contents?.RefundAmount?.ToString("#,0") ?? "")
                .ToProperty(this, x => x.DisplayGreenRefundAmount)
                .DisposeWith(_disposeBag);

            // Same destination rule as the Pass refund, applied to the Green info.
            _greenRefundDestination = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                 .Select(i => i?.Contents?.RefundType switch
                 {
                     eRefundType.BankAccount => "口座振込",
                     eRefundType.CreditCard => (i?.CreditCard?.RefundName == 0 ? i?.CreditCard?.CardNumber : i?.CreditCard?.RefundName.GetRefundDisplayName()) ?? "",
                     _ => ""
                 })
                .ToProperty(this, x => x.GreenRefundDestination)
                .DisposeWith(_disposeBag);

            // Like the Pass card number, this keeps its last value when the info later has no
            // card.
            _greenRefundCreditCard = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                .Where(x => x?.CreditCard != null)
                .Select(i => i?.CreditCard?.CardNumber)
                .ToProperty(this, x => x.GreenRefundCreditCard)
                .DisposeWith(_disposeBag);

            // Nothing is produced until DecideBankInfo and DecideBranchInfo have each emitted.
            // Pairs with a null bank or branch are dropped, so the last complete "bank branch"
            // text stays shown. Results are delivered on the main thread scheduler before
            // filtering.
            _bankAndBranch = _deleteUnreceivedSuicaCardService.DecideBankInfo
                .CombineLatest(
                    _deleteUnreceivedSuicaCardService.DecideBranchInfo,
                     (x, y) => new { Bank = x, Branch = y })
                .ObserveOn(RxApp.MainThreadScheduler)
                .Where(x => x.Bank != null && x.Branch != null)
                .Select(x => x.Bank.Name + " " + x.Branch.Name)
                .ToProperty(this, x => x.BankAndBranch)
                .DisposeWith(_disposeBag);

            // Null accounts are skipped, so the previous text remains. The account type goes
            // through BankAccountTypeConverter, then a space and the account number follow.
            _accountAndNumber = _deleteUnreceivedSuicaCardService.RefundBankAccount
                 .Where(x => x != null)
                .Select(x => x.AccountType.BankAccountTypeConverter() + " " + x.AccountNumber)
                .ToProperty(this, x => x.AccountAndNumber)
                .DisposeWith(_disposeBag);

            // Shows the last name first, then the first name, separated by a space. A null value
            // is skipped.
            _accountName = _deleteUnreceivedSuicaCardService.BankAccountName
                 .Where(x => x != null)
                .Select(x => x.AccountLastName + " " + x.AccountFirstName)
                .ToProperty(this, x => x.AccountName)
                .DisposeWith(_disposeBag);

            // Null when there is no Pass info or no card, which lets the view tell "no card" from
            // a card type.
            _passRefundCardType = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                .Select(x => x?.CreditCard?.CardType)
                .ToProperty(this, x => x.PassRefundCardType)
                .DisposeWith(_disposeBag);

            _greenRefundCardType = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                .Select(x => x?.CreditCard?.CardType)
                .ToProperty(this, x => x.GreenRefundCardType)
                .DisposeWith(_disposeBag);

            // Exposes the status from each emitted user-info object as it stands.
            _sfValueDisplayStatus = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
                .Select(x => x.SfValueDisplayStatus)
                .ToProperty(this, x => x.SfValueDisplayStatus)
                .DisposeWith(_disposeBag);

            _willGreenRefundWithCreditCard = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                .Select(x => {
                    // With no Green info there is no Green refund to send to a card.
                    if (x == null) return false;
                    // True exactly when RefundName equals 0. A missing CreditCard makes the lifted
                    // comparison false, so it gives false.
                    return x.CreditCard?.RefundName == 0 ? true : false;
                })
                .ToProperty(this, x => x.WillGreenRefundWithCreditCard)
                .DisposeWith(_disposeBag);

            _willPassRefundWithCreditCard = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                .Select(x => {
                    // With no Pass info there is no Pass refund to send to a card.
                    if (x == null) return false;
                    // Matches the RefundName test used for PassRefundDestination, so this flag is
                    // true whenever that text shows the card number.
                    return x.CreditCard?.RefundName == 0 ? true : false;
                })
                .ToProperty(this, x => x.WillPassRefundWithCreditCard)
                .DisposeWith(_disposeBag);
        }

        // ボタン
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
        /// <summary>
        /// Runs through FooterButton_Click, and its only effect is the screen transition.
        /// </summary>
        public void FooterButton_ClickImpl()
        {
            // Moves on to the bank account input view model; this view model passes it nothing
            // directly.
            Transition<InputBankAccountInfoWhenRefundUnreceivedSuicaViewModel>();
        }

        // 画面表示用プロパティ
        public GetBeforeChgCardInfoResponse.Card? RefundUnreceivedCard { get => _refundUnreceivedCard.Value; }
        /// <summary>
        /// The Sf fee and amount come from the same info stream as the balance, but they are
        /// formatted differently: the fee falls back to "0", while the balance falls back to "".
        /// </summary>
        public string DisplaySfAmount { get => _displaySfAmount.Value; }
        public string DisplaySfRefundFee { get => _displaySfRefundFee.Value; }
        public string DisplaySfRefundAmount { get => _displaySfRefundAmount.Value; }
        public bool ExistsSfRefund { get => _existsSfRefund.Value; }
        public bool ExistsPassRefund { get => _existsPassRefund.Value; }
        public bool ExistsSfRefundType { get => _existsSfRefundType.Value; }
        public bool ExistsPassRefundType { get => _existsPassRefundType.Value; }
        public string DisplayPassFare { get => _displayPassFare.Value; }
        public string DisplayPassRefundFee { get => _displayPassRefundFee.Value; }
        public string DisplayPassRefundAmount { get => _displayPassRefundAmount.Value; }
        public string DisplayPassRefundFare { get => _displayPassRefundFare.Value; }
        public string PassRefundDestination { get => _passRefundDestination.Value; }
        public string PassRefundCreditCard { get => _passRefundCreditCard.Value; }
        public bool ExistsGreenRefund { get => _existsGreenRefund.Value; }
        public bool ExistsGreenRefundType { get => _existsGreenRefundType.Value; }
        public string DisplayGreenTypeAndFare { get => _displayGreenTypeAndFare.Value; }
        public string DisplayGreenRefundFee { get => _displayGreenRefundFee.Value; }
        public string DisplayGreenRefundAmount { get => _displayGreenRefundAmount.Value; }
        public string GreenRefundDestination { get => _greenRefundDestination.Value; }
        public string GreenRefundCreditCard { get => _greenRefundCreditCard.Value; }
        public string BankAndBranch { get => _bankAndBranch.Value; }
        public string AccountAndNumber { get => _accountAndNumber.Value; }
        public string AccountName { get => _accountName.Value; }
        public eCreditCardType? PassRefundCardType { get => _passRefundCardType.Value; }
        public eCreditCardType? GreenRefundCardType { get => _greenRefundCardType.Value; }
        public eSfValueDisplayStatus? SfValueDisplayStatus { get => _sfValueDisplayStatus.Value; }
        public bool WillGreenRefundWithCreditCard { get => _willGreenRefundWithCreditCard.Value; }
        public bool WillPassRefundWithCreditCard { get => _willPassRefundWithCreditCard.Value; }
    }
}
