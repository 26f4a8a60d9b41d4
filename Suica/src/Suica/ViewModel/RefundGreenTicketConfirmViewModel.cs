/*
 * Shows a confirmation screen for refunding a green ticket and carries out that refund. The
 * constructor turns the refund service's streams (ticket face, refund amount, credit card and bank
 * details) into display properties with ToProperty, and checks the current card's green-ticket
 * state to decide whether the refund goes to a bank account. The main button asks the user to
 * confirm, runs the refund request as a background task, and registers a success or failure
 * callback based on the result code. The link button asks whether to cancel before returning to
 * the main screen, while the back button returns at once. Each binding is tied to _disposeBag.
 */
namespace Suica.ViewModel
{
    #region using
    using MobileSuicaNGAPI.Constants;
    using ReactiveUI;
    using Suica.Model.ApplicationStates;
    using Suica.Model.Enum;
    using Suica.Model.GreenTicket;
    using Suica.Model.SearchBank;
    using Suica.Model.Services;
    using Suica.Model.Utils;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Threading.Tasks;
    #endregion

    public class RefundGreenTicketConfirmViewModel : SuicaBaseViewModel
    {
        #region 払いもどし情報
        /// <summary>
        /// Each helper holds the latest value from one service stream and backs the same-named
        /// public property below.
        /// </summary>
        private ReactiveUI.ObservableAsPropertyHelper<string> _departureStation;
        private ReactiveUI.ObservableAsPropertyHelper<string> _arrivalStation;
        private ReactiveUI.ObservableAsPropertyHelper<string> _validPeriodYear;
        private ReactiveUI.ObservableAsPropertyHelper<string> _validPeriodMonth;
        private ReactiveUI.ObservableAsPropertyHelper<string> _validPeriodDay;
        private ReactiveUI.ObservableAsPropertyHelper<string> _price;
        private ReactiveUI.ObservableAsPropertyHelper<string> _priceType;
        private ReactiveUI.ObservableAsPropertyHelper<string> _refundFee;
        private ReactiveUI.ObservableAsPropertyHelper<string> _refundAmount;
        private ReactiveUI.ObservableAsPropertyHelper<MobileSuicaNGAPI.Constants.eCreditCardType?> _cardType;
        private ReactiveUI.ObservableAsPropertyHelper<string> _maskedCreditCardNumber;
        private ReactiveUI.ObservableAsPropertyHelper<string> _bankName;
        private ReactiveUI.ObservableAsPropertyHelper<string> _branchName;
        private ReactiveUI.ObservableAsPropertyHelper<string> _accountNumber;
        private ReactiveUI.ObservableAsPropertyHelper<string> _accountName;
        /// <summary>
        /// Read by RefundToBankAccount; true only when the current card's refund reservation state
        /// is the bank-account value.
        /// </summary>
        public ReactiveUI.ObservableAsPropertyHelper<bool> _refundToBankAccount;
        #endregion
        #region Interaction
        /// <summary>
        /// 払いもどしキャンセルをユーザーに確認させるInteraction
        /// </summary>
        public ReactiveUI.Interaction<System.Reactive.Unit, bool> ShowRecieveCancelDialogInteraction = new ReactiveUI.Interaction<System.Reactive.Unit, bool>();
        /// <summary>
        /// グリーン券払いもどしをユーザーに確認させるInteraction
        /// </summary>
        public ReactiveUI.Interaction<System.Reactive.Unit, bool> ShowConfirmDialogInteraction = new ReactiveUI.Interaction<System.Reactive.Unit, bool>();
        /// <summary>
        /// 払いもどし成功ダイアログ表示Interaction
        /// </summary>
        public ReactiveUI.Interaction<System.Reactive.Unit, System.Reactive.Unit> ShowSuccessDialogInteraction = new ReactiveUI.Interaction<System.Reactive.Unit, System.Reactive.Unit>();
        /// <summary>
        /// 払いもどしエラーダイアログ表示Interaction
        /// </summary>
        public ReactiveUI.Interaction<System.Reactive.Unit, System.Reactive.Unit> ShowErrorDialogInteraction = new ReactiveUI.Interaction<System.Reactive.Unit, System.Reactive.Unit>();
        #endregion

        #region Command
        /// <summary>
        /// 払い戻し確認画面補助/完了ボタンコマンド
        /// </summary>
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> Footer_LinkButtonClick { get; }

        /// <summary>
        /// 払い戻し確認画面メイン/払い戻しボタンコマンド
        /// </summary>
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> Footer_MainButtonClick { get; }

        /// <summary>
        /// Calls GoMainImpl with no confirmation dialog, unlike Footer_LinkButtonClick, which asks
        /// the user first.
        /// </summary>
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> BackButton_Click { get; }
        #endregion

        #region Service
        /// <summary>
        /// Source of every displayed value and of the refund request itself, so all bindings and
        /// RequestGreenRefund use the same service instance.
        /// </summary>
        private IRefundGreenTicketService _refundGreenTicketService;
        #endregion
        #region Constructor
        [SuppressMessage("CodeQuality", "IDE0052:読み取られていないプライベート メンバーを削除", Justification = "<保留中>")]
        public RefundGreenTicketConfirmViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IRefundGreenTicketService refundGreenTicketService)
            : base(backgroundTaskService, appState, null)
        {
            _refundGreenTicketService = refundGreenTicketService;

            // Each command wraps one private implementation; RefundCommandImpl returns Unit, while
            // the other two return a plain Task.
            this.Footer_LinkButtonClick = CreateMSAsyncCommand(CancelConfirmImpl);
            this.Footer_MainButtonClick = CreateMSAsyncCommand(RefundCommandImpl);
            this.BackButton_Click = CreateMSAsyncCommand(this.BackButton_ClickImpl);

            #region 払戻情報

            // A null ticket gives null here rather than an error, because of the null-conditional
            // access.
            _departureStation = _refundGreenTicketService.TicketFace
                .Select(ticket => ticket?.DepartureStation)
                .ToProperty(this, vm => vm.DepartureStation)
                .DisposeWith(_disposeBag);

            _arrivalStation = _refundGreenTicketService.TicketFace
                .Select(ticket => ticket?.ArrivalStation)
                .ToProperty(this, vm => vm.ArrivalStation)
                .DisposeWith(_disposeBag);

            // Year, month and day come from PurchaseDate and are formatted with plain ToString, so
            // month 3 becomes "3", not "03"; a null ticket or a null PurchaseDate makes all three
            // null.
            _validPeriodYear = _refundGreenTicketService.TicketFace
                .Select(ticket => ticket?.PurchaseDate?.Year.ToString())
                .ToProperty(this, vm => vm.ValidPeriodYear)
                .DisposeWith(_disposeBag);

            _validPeriodMonth = _refundGreenTicketService.TicketFace
                .Select(ticket => ticket?.PurchaseDate?.Month.ToString())
                .ToProperty(this, vm => vm.ValidPeriodMonth)
                .DisposeWith(_disposeBag);

            _validPeriodDay = _refundGreenTicketService.TicketFace
                .Select(ticket => ticket?.PurchaseDate?.Day.ToString())
                .ToProperty(this, vm => vm.ValidPeriodDay)
                .DisposeWith(_disposeBag);

            // "#,0" adds group separators and drops decimals: a fare of 12345 becomes "12,345". A
            // null ticket or null Fare shows "0". The yen suffix is added later by Price and
            // PriceText.
            _price = _refundGreenTicketService.TicketFace
                .Select(ticket => (ticket?.Fare ?? 0).ToString("#,0"))
                .ToProperty(this, vm => vm.Price)
                .DisposeWith(_disposeBag);

            // FareType is made into a string first, so a null FareType passes null into
            // ValueConverters.PriceTypeConverter.
            _priceType = _refundGreenTicketService.TicketFace
                .Select(ticket => ticket?.FareType?.ToString())
                .Select(ValueConverters.PriceTypeConverter)
                .ToProperty(this, vm => vm.PriceType)
                .DisposeWith(_disposeBag);

            // Unlike RefundAmount below, the fee string already ends in "円" here; a fee of 1000
            // gives "1,000円", and a null amount gives "0円".
            _refundFee = _refundGreenTicketService.RefundAmount
                .Select(amount => (amount?.RefundFee ?? 0).ToString("#,0") + "円")
                .ToProperty(this, vm => vm.RefundFee)
                .DisposeWith(_disposeBag);

            // No unit is appended, so the view must supply it; a null amount gives "0".
            _refundAmount = _refundGreenTicketService.RefundAmount
                .Select(amount => (amount?.RefundAmount ?? 0).ToString("#,0"))
                .ToProperty(this, vm => vm.RefundAmount)
                .DisposeWith(_disposeBag);

            // The null-conditional chain makes no subscription and leaves _cardType null when the
            // CreditCard stream itself is null; the same applies to _maskedCreditCardNumber.
            _cardType = _refundGreenTicketService.CreditCard
                ?.Select(card => card?.CardType)
                ?.ToProperty(this, vm => vm.CardType)
                ?.DisposeWith(_disposeBag);

            _maskedCreditCardNumber = _refundGreenTicketService.CreditCard
                ?.Select(creditCard => {
                    // A non-empty card number gets a fixed run of asterisks and a space in front,
                    // so "1234" is shown as masked digits followed by "1234".
                    if (!string.IsNullOrEmpty(creditCard?.CardNumber))
                    {
                        return "************ " + creditCard?.CardNumber;
                    }
                    else
                    {
                        // With no card number, the refund name's display name is used, and "" is
                        // used when the card or its RefundName is null.
                        return creditCard?.RefundName?.GetRefundDisplayName() ?? "";
                    }
                })
                ?.ToProperty(this, vm => vm.MaskedCreditCardNumber)
                ?.DisposeWith(_disposeBag);

            // Bank and branch names come from separate streams, so each updates on its own, and
            // each is null while its info is null.
            _bankName = _refundGreenTicketService.DecideBankInfo
                .Select(bankInfo => bankInfo?.Name)
                .ToProperty(this, vm => vm.BankName)
                .DisposeWith(_disposeBag);

            _branchName = _refundGreenTicketService.DecideBranchInfo
                .Select(branchInfo => branchInfo?.Name)
                .ToProperty(this, vm => vm.BranchName)
                .DisposeWith(_disposeBag);

            // Account type 1 maps to "普通" and any other value to "当座". CombineLatest emits only
            // after both type and number have emitted, then again on each change: type 1 with
            // number 1234567 gives "普通 1234567".
            _accountNumber = _refundGreenTicketService.SelectedAccountType
                .Select(type => type == 1 ? "普通" : "当座")
                .CombineLatest(_refundGreenTicketService.InputAccountNumber, (type, number) => $"{type} {number}")
                .ToProperty(this, vm => vm.AccountNumber)
                .DisposeWith(_disposeBag);

            _accountName = _refundGreenTicketService.DisplayBankAccountInfo
                .Select(account =>
                {
                    // An empty or null first name shows the last name alone, which may be null;
                    // otherwise the result is "Last First" with one space between them.
                    if (string.IsNullOrEmpty(account?.AccountFirstName))
                    {
                        return account?.AccountLastName;
                    }
                    else
                    {
                        return $"{account?.AccountLastName} {account?.AccountFirstName}";
                    }
                })
                .ToProperty(this, vm => vm.AccountName)
                .DisposeWith(_disposeBag);
            #endregion

            // CardList is searched for the card whose Cid matches the current one; if none
            // matches, FirstOrDefault yields null and the card does not count as refunding to a
            // bank account.
            _refundToBankAccount = _appStateService.CurrentSuicaCardCidSubject
                .Select(cid => _appStateService.CardList.FirstOrDefault(card => card.Cid == cid))
                .Select(currentCard => currentCard?.GreenTicketInfo?.Condition?.RefundReservationState == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eRefundReservationState.bankAccount)
                .ToProperty(this, vm => vm.RefundToBankAccount)
                .DisposeWith(_disposeBag);
        }
        #endregion

        #region 公開プロパティ
        /// <summary>
        /// These getters return the helpers' current values, so they show the latest stream
        /// emissions.
        /// </summary>
        public string DepartureStation => this._departureStation.Value;
        public string ArrivalStation => this._arrivalStation.Value;
        public string ValidPeriodYear => this._validPeriodYear.Value;
        public string ValidPeriodMonth => this._validPeriodMonth.Value;
        public string ValidPeriodDay => this._validPeriodDay.Value;
        /// <summary>
        /// Price and PriceText differ only by the space before "円": "12,345 円" versus "12,345円".
        /// </summary>
        public string Price => $"{this._price.Value} 円";
        public string PriceText => $"{this._price.Value}円";
        public string PriceType => this._priceType.Value;
        public string RefundFee => this._refundFee.Value;
        public string RefundAmount => this._refundAmount.Value;
        public MobileSuicaNGAPI.Constants.eCreditCardType? CardType => this._cardType.Value;
        public string MaskedCreditCardNumber => this._maskedCreditCardNumber.Value;
        public string BankName => this._bankName.Value;
        public string BranchName => this._branchName.Value;
        public string AccountNumber => this._accountNumber.Value;
        public string AccountName => this._accountName.Value;
        public bool RefundToBankAccount => this._refundToBankAccount.Value;
        #endregion
        #region Privateメソッド
        /// <summary>
        /// キャンセル確認コマンド実行時の処理
        /// </summary>
        /// <returns>非同期完了状態を返すTask</returns>
        private async Task CancelConfirmImpl()
        {
            // Navigation happens only if the dialog handler returns true; false leaves the user on
            // this screen.
            var userAnswer = await this.ShowRecieveCancelDialogInteraction.Handle(System.Reactive.Unit.Default);
            if(userAnswer)
            {
                await this.GoMainImpl();
            }
        }
        /// <summary>
        /// 払い戻し確認画面払い戻しボタンコマンド処理の実装
        /// </summary>
        /// <returns>戻り値は常にSystem.Reactive.Unit.Defalultとする</returns>
        private async Task<System.Reactive.Unit> RefundCommandImpl()
        {
            // Declining the confirmation returns before any request is sent, so no background task
            // or callback runs.
            var userAnswer = await this.ShowConfirmDialogInteraction.Handle(System.Reactive.Unit.Default);
            if (!userAnswer)
            {
                return System.Reactive.Unit.Default;
            }
            // _isProgressingWithLinkageData is true only for the duration of RequestGreenRefund
            // inside the background task; the task's result code is what is checked below.
            var response = await this.ExecuteBackGroundTask(async (cancellationToken) =>
            {
                this._isProgressingWithLinkageData = true;
                var card = await this._refundGreenTicketService.RequestGreenRefund();
                this._isProgressingWithLinkageData = false;
                return card;
            });
            // The result code chooses the callback: a success code leads to the success dialog and
            // the main screen, and any other code leads to the error dialog.
            if (BusinessResultCodeConstants.IsSuccessCode(response))
            {
                // The callback is passed to RegisterCallBack instead of being awaited directly.
                await this.RegisterCallBack(this.GreenRefundCompletedCallback);
            }
            else
            {
                await this.RegisterCallBack(this.GreenRefundFailuredCallback);
            }
            return System.Reactive.Unit.Default;
        }

        /// <summary>
        /// グリーン券払い戻し完了時CallBack
        /// </summary>
        /// <returns>非同期実行状態を示すTask</returns>
        private async Task GreenRefundCompletedCallback()
        {
            // The success dialog is awaited before GoMainImpl runs, so navigation waits until the
            // dialog's handler completes.
            await this.ShowSuccessDialogInteraction.Handle(System.Reactive.Unit.Default);
            await this.GoMainImpl();
        }

        /// <summary>
        /// グリーン券払い戻し失敗時CallBack
        /// </summary>
        /// <returns>非同期実行状態を示すTask</returns>
        private async Task GreenRefundFailuredCallback()
        {
            // After the error dialog, nothing else runs, so the user stays on the confirmation
            // screen and can try again or cancel.
            await this.ShowErrorDialogInteraction.Handle(System.Reactive.Unit.Default);
            return;
        }

        /// <summary>
        /// 戻るボタン処理の実装
        /// </summary>
        /// <returns>非同期の実行状態を示すTask</returns>
        private async Task BackButton_ClickImpl()
        {
            // Same destination as a confirmed cancel, but with no dialog.
            await this.GoMainImpl();
        }
        #endregion
        #region バックグラウンドタスク
        /// <summary>
        /// 払い戻し処理実行のバックグラウンドタスク
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns>払い戻し処理の結果</returns>
        private async Task<BusinessResultCode> 払戻要求実行バックグラウンド(System.Threading.CancellationToken cancellationToken)
        {
            // Does the same steps as the lambda in RefundCommandImpl: it sets the flag, requests
            // the refund, clears the flag and returns the service's result code; cancellationToken
            // is not passed on.
            this._isProgressingWithLinkageData = true;
            var responseCoce = await this._refundGreenTicketService.RequestGreenRefund();
            this._isProgressingWithLinkageData = false;
            return responseCoce;
        }

        #endregion
    }
}
