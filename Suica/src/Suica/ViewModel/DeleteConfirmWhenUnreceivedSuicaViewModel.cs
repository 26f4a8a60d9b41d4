/*
 * Turns the refund data published by the injected delete-unreceived-card service into read-only
 * display properties for a confirmation screen, and drives two footer buttons. The constructor
 * subscribes each service stream through ToProperty and registers every subscription in the shared
 * _disposeBag, so values stay current until the view model is disposed. The main button asks the
 * view for confirmation, runs RequestQuitRefundInfoUpload inside ExecuteBackGroundTask, and only
 * on a success code shows a completion dialog and navigates to the main screen. The link button
 * asks for a separate confirmation and then navigates to the main screen.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.UnReceivedCard;
using Suica.Model.Enum;
using MobileSuicaNGAPI;
using Suica.Model.Utils;
using Suica.Model.SearchBank;
using Suica.Model;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.API.NAKAQT;

namespace Suica.ViewModel
{
    /// <summary>
    /// Every exposed value here is derived from a service stream, so it changes only when the
    /// service publishes new data and never by assignment from this class.
    /// </summary>
    public class DeleteConfirmWhenUnreceivedSuicaViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// The only source of refund, bank and account data, and the only target of the upload
        /// request made by the main button.
        /// </summary>
        private readonly IDeleteUnreceivedSuicaCardService _deleteUnreceivedSuicaCardService;

        /// <summary>準備中止前に返金申請をしたかフラグ</summary>
        readonly ObservableAsPropertyHelper<bool> _willGreenRefundWithCreditCard;
        /// <summary>準備中止前に返金申請をしたかフラグ(定期)</summary>
        readonly ObservableAsPropertyHelper<bool> _willPassRefundWithCreditCard;

        /// <summary>SFチャージ額表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _displaySfAmount;
        /// <summary>SF払い戻し手数料表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _displaySfRefundFee;
        /// <summary>SF払い戻し金額表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _displaySfRefundAmount;
        /// <summary>SF払い戻し有無</summary>
        readonly ObservableAsPropertyHelper<bool> _existsSfRefund;
        /// <summary>SF払い戻し種別</summary>
        readonly ObservableAsPropertyHelper<eRefundType?> _sfRefundType;
        /// <summary>定期払い戻し有無</summary>
        readonly ObservableAsPropertyHelper<bool> _existsPassRefund;
        /// <summary>ID定期券料金表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _displayPassFare;
        /// <summary>ID定期券払い戻し手数料表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _displayPassRefundFee;
        /// <summary>ID定期券払い戻し金額表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _displayPassRefundAmount;
        /// <summary>ID定期券払い戻し入場料表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _displayPassRefundFare;
        /// <summary>ID定期券払い戻し種別</summary>
        readonly ObservableAsPropertyHelper<eRefundType?> _passRefundType;
        /// <summary>ID定期券払い戻し入金クレジットカード番号</summary>
        readonly ObservableAsPropertyHelper<string> _passRefundCreditCard;
        /// <summary>ID定期券払い戻し入金クレジットカード種別</summary>
        readonly ObservableAsPropertyHelper<eCreditCardType?> _passRefundCardType;
        /// <summary>みどりの窓口払い戻し有無</summary>
        readonly ObservableAsPropertyHelper<bool> _existsGreenRefund;
        /// <summary>みどりの窓口片道切符券種・料金表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _displayGreenTypeAndFare;
        /// <summary>みどりの窓口払い戻し手料表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _displayGreenRefundFee;
        /// <summary>みどりの窓口払い戻し金額表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _displayGreenRefundAmount;
        /// <summary>みどりの窓口払い戻し種別</summary>
        readonly ObservableAsPropertyHelper<eRefundType?> _greenRefundType;
        /// <summary>みどりの窓口払い戻し入金クレジットカード種別</summary>
        readonly ObservableAsPropertyHelper<eCreditCardType?> _greenRefundCardType;
        /// <summary>みどりの窓口払い戻し入金クレジットカード番号</summary>
        readonly ObservableAsPropertyHelper<string> _greenRefundCreditCard;
        /// <summary>選択中の振込先銀行・支店</summary>
        readonly ObservableAsPropertyHelper<string> _bankAndBranch;
        /// <summary>選択中の振込先口座・口座番号</summary>
        readonly ObservableAsPropertyHelper<string> _accountAndNumber;
        /// <summary>振込先口座名義表示文字列</summary>
        readonly ObservableAsPropertyHelper<string> _accountName;
        /// <summary>応答電文よりチャージ額を取得できるか</summary>
        readonly ObservableAsPropertyHelper<GetQuitRefundInfoUploadResponse.eSfValueDisplayStatus?> _sfValueDisplayStatus;

        /// <summary>
        /// The view must register a handler for this before the link button is used, because
        /// ReactiveUI's Interaction.Handle throws when nobody handles it; answering true leads to
        /// the main screen, and false leaves the user on this screen.
        /// </summary>
        public Interaction<Unit, bool> CancelToDeleteSuicaCardConfirm { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// Answering true starts the upload in FooterMainButton_ClickImpl, and answering false ends
        /// that method without contacting the service.
        /// </summary>
        public Interaction<Unit, bool> DeleteSuicaCardConfirm { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// FooterMainButton_ClickImpl awaits the handler's completion before it navigates, so the
        /// dialog is dismissed before the screen changes.
        /// </summary>
        public Interaction<Unit, Unit> DeleteSuicaCardCompletedDialog { get; } = new Interaction<Unit, Unit>();

        /* プロパティ */

        public bool WillGreenRefundWithCreditCard => _willGreenRefundWithCreditCard.Value;

        /// <summary>
        /// Like every property below, it reads the helper's current value; ToProperty raises the
        /// change notification, and until the source stream emits, the value is the type default
        /// (false or null).
        /// </summary>
        public bool WillPassRefundWithCreditCard => _willPassRefundWithCreditCard.Value;

        public string DisplaySfAmount => _displaySfAmount.Value;

        public string DisplaySfRefundFee => _displaySfRefundFee.Value;

        public string DisplaySfRefundAmount => _displaySfRefundAmount.Value;

        public bool ExistsSfRefund => _existsSfRefund.Value;

        /// <summary>
        /// Stays null whenever the SF refund amount is zero or missing, so a type is shown only
        /// when money is actually returned.
        /// </summary>
        public eRefundType? SfRefundType => _sfRefundType.Value;

        public bool ExistsPassRefund => _existsPassRefund.Value;

        public string DisplayPassFare => _displayPassFare.Value;

        public string DisplayPassRefundFee => _displayPassRefundFee.Value;

        public string DisplayPassRefundAmount => _displayPassRefundAmount.Value;

        public string DisplayPassRefundFare => _displayPassRefundFare.Value;

        public eRefundType? PassRefundType => _passRefundType.Value;

        public string PassRefundCreditCard => _passRefundCreditCard.Value;

        public eCreditCardType? PassRefundCardType => _passRefundCardType.Value;

        public bool ExistsGreenRefund => _existsGreenRefund.Value;

        public string DisplayGreenTypeAndFare => _displayGreenTypeAndFare.Value;

        public string DisplayGreenRefundFee => _displayGreenRefundFee.Value;

        public string DisplayGreenRefundAmount => _displayGreenRefundAmount.Value;

        public eRefundType? GreenRefundType => _greenRefundType.Value;

        public eCreditCardType? GreenRefundCardType => _greenRefundCardType.Value;

        public string GreenRefundCreditCard => _greenRefundCreditCard.Value;

        public string BankAndBranch => _bankAndBranch.Value;

        public string AccountAndNumber => _accountAndNumber.Value;

        public string AccountName => _accountName.Value;

        /// <summary>
        /// Taken from the user info status stream without formatting, for the view to decide how
        /// the SF amount is presented.
        /// </summary>
        public GetQuitRefundInfoUploadResponse.eSfValueDisplayStatus? SfValueDisplayStatus => _sfValueDisplayStatus.Value;

        /* ボタンコマンド */

        /// <summary>
        /// メインボタンコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterMainButton_Click { get; private set; }

        /// <summary>
        /// リンクボタンコマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterLinkButton_Click { get; private set; }


        /// <summary>
        /// Pipelines subscribe as soon as ToProperty runs, so services that replay their latest
        /// value fill these properties during construction.
        /// </summary>
        public DeleteConfirmWhenUnreceivedSuicaViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IDeleteUnreceivedSuicaCardService deleteUnreceivedSuicaCardService
            ) : base(backgroundTaskService, appStateService, null)
        {
            // Must be assigned before any pipeline below, because each one reads this field;
            // assigning it later would throw a NullReferenceException.
            _deleteUnreceivedSuicaCardService = deleteUnreceivedSuicaCardService;

            // Both commands wrap the public Impl methods, which can therefore also be awaited
            // directly.
            FooterLinkButton_Click = CreateMSAsyncCommand(FooterLinkButton_ClickImpl);

            FooterMainButton_Click = CreateMSAsyncCommand(FooterMainButton_ClickImpl);

            // CombineLatest emits nothing until both the refund info and the status stream have
            // emitted once, then emits again on every change of either; the balance uses "#,0"
            // grouping, so 12345 shows as "12,345" under a comma culture, and a missing info or
            // balance gives "".
            _displaySfAmount = _deleteUnreceivedSuicaCardService.RefundCardSfRefundInfo
                        .CombineLatest(
                        _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus.Select(i => i?.SfValueDisplayStatus),
                        (x, y) => new { RefundInfo = x, SfValueDisplayStatus = y }
                        )
                        .Select(i => i?.RefundInfo?.SfBalance?.ToString("#,0") ?? "")
                        .ToProperty(this, x => x.DisplaySfAmount)
                        .DisposeWith(_disposeBag);

            // A fee compares with > 0 as a lifted nullable, so a null Contents or fee is false and
            // shows "0", as does a zero fee; a fee of 1500 shows "1,500".
            _displaySfRefundFee = _deleteUnreceivedSuicaCardService.RefundCardSfRefundInfo
                                .CombineLatest(
                                _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus.Select(i => i?.SfValueDisplayStatus),
                                (x, y) => new { RefundInfo = x, SfValueDisplayStatus = y }
                                )
                                .Select(i => i.RefundInfo?.Contents?.RefundFee > 0 ? i.RefundInfo.Contents.RefundFee?.ToString("#,0") : "0")
                                .ToProperty(this, x => x.DisplaySfRefundFee)
                                .DisposeWith(_disposeBag);

            // GetValueOrDefault turns a missing info, contents or amount into 0, so this shows "0"
            // rather than the empty string used by the pass and window amounts.
            _displaySfRefundAmount = _deleteUnreceivedSuicaCardService.RefundCardSfRefundInfo
                                    .CombineLatest(
                                    _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus.Select(i => i?.SfValueDisplayStatus),
                                    (x, y) => new { RefundInfo = x, SfValueDisplayStatus = y }
                                    )
                                    .Select(x => (x.RefundInfo?.Contents?.RefundAmount).GetValueOrDefault().ToString("#,0"))
                                    .ToProperty(this, x => x.DisplaySfRefundAmount)
                                    .DisposeWith(_disposeBag);

            // Passed through unchanged; whether the SF section shows depends on this flag from the
            // service, not on the SF refund info itself.
            _existsSfRefund = _deleteUnreceivedSuicaCardService.IsShowSfRefund
                            .Select(x => x)
                            .ToProperty(this, x => x.ExistsSfRefund)
                            .DisposeWith(_disposeBag);

            // Gives null unless the amount is positive; for example, an amount of 0 or a null
            // amount yields null even when a RefundType is present.
            _sfRefundType = _deleteUnreceivedSuicaCardService.RefundCardSfRefundInfo
                            .Select(i => (i != null && i.Contents?.RefundAmount > 0) ? i?.Contents?.RefundType : null)
                            .ToProperty(this, x => x.SfRefundType)
                            .DisposeWith(_disposeBag);

             // True as soon as the service publishes any pass refund info, whatever its amounts
             // are.
             _existsPassRefund = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                                .Select(i => i != null)
                                .ToProperty(this, x => x.ExistsPassRefund)
                                .DisposeWith(_disposeBag);

            // A missing info or fare shows "", while a fare of 50000 shows "50,000".
            _displayPassFare = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                                .Select(i => i?.PassFare?.ToString("#,0") ?? "")
                                .ToProperty(this, x => x.DisplayPassFare)
                                .DisposeWith(_disposeBag);

            // Same fee rule as the SF fee: null or non-positive fees show "0".
            _displayPassRefundFee = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                                    .Select(i => (i != null && i.Contents?.RefundFee > 0) ? i.Contents.RefundFee?.ToString("#,0") : "0")
                                    .ToProperty(this, x => x.DisplayPassRefundFee)
                                    .DisposeWith(_disposeBag);

            // A missing amount shows "" here, unlike the SF amount, which falls back to "0".
            _displayPassRefundAmount = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                                    .Select(i => i?.Contents?.RefundAmount?.ToString("#,0") ?? "")
                                    .ToProperty(this, x => x.DisplayPassRefundAmount)
                                    .DisposeWith(_disposeBag);

            // Formats the fare part of the pass refund the same way, with "" when it is absent.
            _displayPassRefundFare = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                                    .Select(i => i?.Contents?.RefundPassFare?.ToString("#,0") ?? "")
                                    .ToProperty(this, x => x.DisplayPassRefundFare)
                                    .DisposeWith(_disposeBag);

            // Same positive-amount rule as SF: the type is exposed only when RefundAmount is
            // greater than 0.
            _passRefundType = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                            .Select(i => (i != null && i.Contents?.RefundAmount > 0) ? i?.Contents?.RefundType : null)
                            .ToProperty(this, x => x.PassRefundType)
                            .DisposeWith(_disposeBag);

            // With no CreditCard the result is ""; when RefundName is CreditCard the card number
            // is shown, otherwise the display name from GetRefundDisplayName; a null result from
            // either branch falls back to "".
            _passRefundCreditCard = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                                .Select(i => i?.CreditCard != null ? ((i?.CreditCard?.RefundName == eRefundName.CreditCard ? i?.CreditCard?.CardNumber : i?.CreditCard?.RefundName.GetRefundDisplayName()) ?? "") : "")
                                .ToProperty(this, x => x.PassRefundCreditCard)
                                .DisposeWith(_disposeBag);

            // Null when there is no pass refund info or no card, which the view can use to hide
            // the card brand.
            _passRefundCardType = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                            .Select(x => x?.CreditCard?.CardType)
                            .ToProperty(this, x => x.PassRefundCardType)
                            .DisposeWith(_disposeBag);

            // True whenever window refund info exists, independent of its amounts.
            _existsGreenRefund = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                                .Select(i => i != null)
                                .ToProperty(this, x => x.ExistsGreenRefund)
                                .DisposeWith(_disposeBag);

            // Concatenating null with strings yields empty parts, so missing info produces a
            // single space " " rather than an empty string.
            _displayGreenTypeAndFare = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                                    .Select(i => i?.TicketFace?.FareType.GetPriceTypeString() + " " + i?.TicketFace?.Fare?.ToString("#,0"))
                                    .ToProperty(this, x => x.DisplayGreenTypeAndFare)
                                    .DisposeWith(_disposeBag);

            // Same fee rule as the SF and pass fees: null or non-positive fees show "0".
            _displayGreenRefundFee = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                                    .Select(i => (i != null && i.Contents?.RefundFee > 0) ? i.Contents.RefundFee?.ToString("#,0") : "0")
                                    .ToProperty(this, x => x.DisplayGreenRefundFee)
                                    .DisposeWith(_disposeBag);

            // A missing amount shows "", matching the pass amount.
            _displayGreenRefundAmount = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                                    .Select(i => i?.Contents?.RefundAmount?.ToString("#,0") ?? "")
                                    .ToProperty(this, x => x.DisplayGreenRefundAmount)
                                    .DisposeWith(_disposeBag);

            // Exposes the type only when the window refund amount is positive.
            _greenRefundType = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                            .Select(i => (i != null && i.Contents?.RefundAmount > 0) ? i?.Contents?.RefundType : null)
                            .ToProperty(this, x => x.GreenRefundType)
                            .DisposeWith(_disposeBag);

            // Null when there is no window refund info or no card.
            _greenRefundCardType = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                            .Select(x => x?.CreditCard?.CardType)
                            .ToProperty(this, x => x.GreenRefundCardType)
                            .DisposeWith(_disposeBag);

            // Same choice as the pass card text: card number for CreditCard, display name for any
            // other refund name, "" when there is no card.
            _greenRefundCreditCard = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                                .Select(i => i?.CreditCard != null ? ((i?.CreditCard?.RefundName == eRefundName.CreditCard ? i?.CreditCard?.CardNumber : i?.CreditCard?.RefundName.GetRefundDisplayName()) ?? "") : "")
                                .ToProperty(this, x => x.GreenRefundCreditCard)
                                .DisposeWith(_disposeBag);

            // Needs both a bank and a branch emission before anything appears; if either is null
            // the text is "", otherwise the two names are joined by one space.
            _bankAndBranch = _deleteUnreceivedSuicaCardService.DecideBankInfo
                            .CombineLatest(
                            _deleteUnreceivedSuicaCardService.DecideBranchInfo,
                            (x, y) => new { Bank = x, Branch = y }
                            )
                            .Select(x => x.Bank == null || x.Branch == null ? "" : x.Bank.Name + " " + x.Branch.Name)
                            .ToProperty(this, x => x.BankAndBranch)
                            .DisposeWith(_disposeBag);

            // The account type goes through ValueConverters.BankAccountTypeConverter and is
            // followed by a space and the account number; a null account gives "".
            _accountAndNumber = _deleteUnreceivedSuicaCardService.RefundBankAccount
                                .Select(x => x == null ? "" : ValueConverters.BankAccountTypeConverter(x.AccountType) + " " + x.AccountNumber)
                                .ToProperty(this, x => x.AccountAndNumber)
                                .DisposeWith(_disposeBag);

            // WithLatestFrom emits only when the first name emits, and only after the last name
            // has emitted once; a change of the last name alone is not shown until the first name
            // emits again.
            _accountName = _deleteUnreceivedSuicaCardService.InputAccountFirstName
                            .WithLatestFrom(
                            _deleteUnreceivedSuicaCardService.InputAccountLastName,
                            (firstName, lastName) => string.IsNullOrEmpty(firstName) ? lastName ?? "" : lastName + "　" + firstName
                            )
                            .ToProperty(this, x => x.AccountName)
                            .DisposeWith(_disposeBag);

            // Shares its source with the status used in the SF pipelines, but is exposed directly
            // as a property.
            _sfValueDisplayStatus = _deleteUnreceivedSuicaCardService.RefundCardUserInfoStatus
                                .Select(x => x.SfValueDisplayStatus)
                                .ToProperty(this, x => x.SfValueDisplayStatus)
                                .DisposeWith(_disposeBag);

            // True only when window refund info exists and its refund name is CreditCard; a card
            // with any other refund name gives false.
            _willGreenRefundWithCreditCard = _deleteUnreceivedSuicaCardService.RefundCardGreenRefundInfo
                                .Select(x => x != null && x.CreditCard?.RefundName == eRefundName.CreditCard)
                                .ToProperty(this, x => x.WillGreenRefundWithCreditCard)
                                .DisposeWith(_disposeBag);

            // Same test for the pass refund: info must exist and its refund name must be
            // CreditCard.
            _willPassRefundWithCreditCard = _deleteUnreceivedSuicaCardService.RefundCardPassRefundInfo
                                .Select(x => x != null && x.CreditCard?.RefundName == eRefundName.CreditCard)
                                .ToProperty(this, x => x.WillPassRefundWithCreditCard)
                                .DisposeWith(_disposeBag);
        }

        /// <summary>
        /// メインボタン押下時の非同期処理
        /// </summary>
        /// <returns></returns>
        public async Task FooterMainButton_ClickImpl()
        {
            // 確認ダイアログを起動
            bool confirmed = await DeleteSuicaCardConfirm.Handle(Unit.Default);

            // A false answer returns at once, with no request, dialog or navigation.
            if (confirmed)
            {
                // 削除SF結果格納変数を初期化
                bool result = false;

                // 準備中止実行
                await ExecuteBackGroundTask(async cancellationToken =>
                {
                    // 準備中止支払情報を実行
                    var businessResult = await _deleteUnreceivedSuicaCardService.RequestQuitRefundInfoUpload();

                    // リクエスト結果に該当する場合、削除SF結果格納変数にtrueを格納
                    bool IsMatchSuccessCode(BusinessResultCode code) => code == businessResult;
                    // Compares the returned code with each entry of SuccessCodes; result becomes
                    // true only if at least one entry equals it.
                    if (BusinessResultCodeConstants.SuccessCodes.Any(IsMatchSuccessCode))
                    {
                        // Written inside the lambda but read after the await, so the success
                        // decision reaches the outer method through this captured local.
                        result = true;
                    }
                    // Returns true whether or not the code matched, so success is decided only by
                    // the captured result, not by this return value.
                    return true;
                }, "");

                // 削除SF成功していればダイアログ起動
                if (result)
                {
                    // Runs only after a success code; if the lambda never sets result, the user
                    // stays on this screen with no dialog.
                    await DeleteSuicaCardCompletedDialog.Handle(Unit.Default);
                    // 削除SFしたらメイン画面に遷移
                    await GoMainImpl();
                }
            }
        }

        /// <summary>
        /// リンクボタン押下時の非同期処理
        /// </summary>
        /// <returns></returns>
        public async Task FooterLinkButton_ClickImpl()
        {
            // A true answer navigates to the main screen without any service request, and false
            // leaves the screen unchanged.
            var result = await CancelToDeleteSuicaCardConfirm.Handle(Unit.Default);

            if (result)
            {
                // メイン画面に遷移
                await GoMainImpl();
            }
        }
    }
}
