/*
 * Drives a confirmation screen for cancelling a card. It exposes refund and bank-account figures
 * as read-only properties, derived from streams on the delete and bank-registration services, and
 * runs the cancellation when the main footer action is confirmed. The constructor wires every
 * property through ToProperty, so values appear only after the services emit. The main action asks
 * for agreement, sends a quit-refund request built from these same properties plus chip data,
 * accesses the chip, checks the server result, calls the delete API and writes the returned
 * linkage data back to the chip. After success a callback shows a completion dialog, then either
 * moves to the unsubscribe-completed screen or restarts the app and routes by the returned screen
 * ID.
 */
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAVAMC;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.RegisterBank;
using Suica.Model.SearchBank;
using Suica.Model.Services;
using Suica.Model.SuicaDelete;
using Suica.Model.Utils;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Suica.ViewModel.ADSC_10;

/// <summary>
/// Suica解約確認画面
/// </summary>
public class SuicaCardDeleteConfirmViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// Services injected by the constructor and kept for the view model's lifetime. The delete
    /// service supplies the refund streams and sends the quit-refund request, and the bank service
    /// supplies the entered account details. The provider and web API reach the chip and the server
    /// during cancellation.
    /// </summary>
    private readonly ISuicaDeleteService _fenranorDeleteService;
    private readonly IRegisterBankService _registerBankService;
    private readonly IFelicaProvider _felicaProvider;
    private readonly IWebAPI _webAPI;

    /// <summary>
    /// Each helper below is assigned once in the constructor and disposed with _disposeBag. Until
    /// its source stream emits, its Value is the type's default (false or null) unless an
    /// initialValue is given.
    /// </summary>
    private readonly ObservableAsPropertyHelper<bool> _willGreenRefundWithCreditCard;
    private readonly ObservableAsPropertyHelper<bool> _willPassRefundWithCreditCard;
    private readonly ObservableAsPropertyHelper<string> _deleteCardIDm;
    private readonly ObservableAsPropertyHelper<string> _deleteCardCid;
    private readonly ObservableAsPropertyHelper<bool> _needBankAccountInput;
    private readonly ObservableAsPropertyHelper<bool?> _isDeletingLastCard;
    private readonly ObservableAsPropertyHelper<bool?> _viewExpressStatus;
    private readonly ObservableAsPropertyHelper<string?> _sfRefundDestination;
    private readonly ObservableAsPropertyHelper<bool> _existsSfRefund;
    private readonly ObservableAsPropertyHelper<bool> _existsGreenRefund;
    private readonly ObservableAsPropertyHelper<bool> _existsPassRefund;
    private readonly ObservableAsPropertyHelper<string?> _sfRefundBalance;
    private readonly ObservableAsPropertyHelper<string?> _sfRefundFee;
    private readonly ObservableAsPropertyHelper<string?> _sfRefundAmount;
    private readonly ObservableAsPropertyHelper<eRefundType?> _sfRefundType;
    private readonly ObservableAsPropertyHelper<eRefundType?> _passRefundType;
    private readonly ObservableAsPropertyHelper<string?> _passFare;
    private readonly ObservableAsPropertyHelper<string?> _refundPassFare;
    private readonly ObservableAsPropertyHelper<string?> _passRefundFee;
    private readonly ObservableAsPropertyHelper<string?> _passRefundAmount;
    private readonly ObservableAsPropertyHelper<eCreditCardType?> _passRefundCardType;
    private readonly ObservableAsPropertyHelper<string?> _passRefundDestination;
    private readonly ObservableAsPropertyHelper<eRefundType?> _greenRefundType;
    private readonly ObservableAsPropertyHelper<string?> _greenFare;
    private readonly ObservableAsPropertyHelper<string?> _greenRefundFee;
    private readonly ObservableAsPropertyHelper<string?> _greenRefundAmount;
    private readonly ObservableAsPropertyHelper<eCreditCardType?> _greenRefundCardType;
    private readonly ObservableAsPropertyHelper<string?> _greenRefundDestination;
    /// <summary>
    /// The input and decided-bank helpers feed only private properties, which
    /// RequestQuitRefundInfoCardAsync reads to build the bank account part of the request.
    /// </summary>
    private readonly ObservableAsPropertyHelper<string?> _inputAccountFirstName;
    private readonly ObservableAsPropertyHelper<string?> _inputAccountLastName;
    private readonly ObservableAsPropertyHelper<string?> _inputAccountNumber;
    private readonly ObservableAsPropertyHelper<int?> _selectedAccountType;
    private readonly ObservableAsPropertyHelper<string?> _decideBankCode;
    private readonly ObservableAsPropertyHelper<string?> _decideBranchCode;
    private readonly ObservableAsPropertyHelper<string?> _sfBankBranchName;
    private readonly ObservableAsPropertyHelper<string?> _sfAccountNumber;
    private readonly ObservableAsPropertyHelper<string?> _sfAccountName;
    private readonly ObservableAsPropertyHelper<string?> _commuterPassBankName;
    private readonly ObservableAsPropertyHelper<string?> _commuterPassAccountNumber;
    private readonly ObservableAsPropertyHelper<string?> _commuterPassAccountName;
    private readonly ObservableAsPropertyHelper<string?> _greenBankName;
    private readonly ObservableAsPropertyHelper<string?> _greenAccountNumber;
    private readonly ObservableAsPropertyHelper<string?> _greenAccountName;

    /// <summary>
    /// ダイアログ表示要求
    /// </summary>
    public Interaction<Unit, bool> ShowDeleteSuicaCardConfirmDialog = new();

    /// <summary>
    /// ダイアログ表示要求
    /// </summary>
    /// <remarks>
    /// Suica解約が完了しました。
    /// </remarks>
    public Interaction<Unit, Unit> ShowDeleteSuicaCardCompletedDialog = new();

    /// <summary>
    /// ダイアログ表示要求
    /// </summary>
    /// <remarks>
    /// キャンセルした場合は、前の画面に戻る
    /// </remarks>
    public Interaction<Unit, bool> CancelToDeleteSuicaCardConfirm { get; } = new();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="backgroundTaskService"></param>
    /// <param name="appStateService"></param>
    /// <exception cref="ArgumentNullException"></exception>
    public SuicaCardDeleteConfirmViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IFelicaProvider felicaProvider,
        ISuicaDeleteService fenranorDeleteService,
        IRegisterBankService registerBankService,
        IWebAPI webApi)
        : base(backgroundTaskService, appStateService)
    {
        _fenranorDeleteService = fenranorDeleteService;
        _registerBankService = registerBankService;
        _felicaProvider = felicaProvider;
        _webAPI = webApi;

        //フッターボタン
        FooterLinkButton_Click = CreateMSAsyncCommand(FooterLinkButton_ClickImpl);
        FooterMainButton_Click = CreateMSAsyncCommand(FooterMainButton_ClickImpl);

        // The card IDs pass through unchanged. DeleteCardCid picks the card for chip access and
        // for matching in the quit-refund response, and DeleteCardIDm goes into the server
        // requests.
        _deleteCardCid = _fenranorDeleteService.CurrentSuicaDeleteCid
            .ToProperty(this, x => x.DeleteCardCid)
            .DisposeWith(_disposeBag);

        _deleteCardIDm = _fenranorDeleteService.CurrentSuicaDeleteIDm
            .ToProperty(this, x => x.DeleteCardIDm)
            .DisposeWith(_disposeBag);

        // Comparing with true maps a null BankAccountInput to false, so account details are left
        // out of the request unless the response explicitly asks for them.
        _needBankAccountInput = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.UserInfoStatus.BankAccountInput == true)
            .ToProperty(this, x => x.NeedBankAccountInput)
            .DisposeWith(_disposeBag);

        // These two come from QuitRefundUserStatus rather than GetQuitRefundInfo, so they stay
        // null until that stream emits; CardDeleteCompletedCallback handles a null
        // IsDeletingLastCard the same way as false.
        _isDeletingLastCard = _fenranorDeleteService.QuitRefundUserStatus
            .Select(x => x.UserInfoStatus.LastSuicaFlg)
            .ToProperty(this, x => x.IsDeletingLastCard)
            .DisposeWith(_disposeBag);

        _viewExpressStatus = _fenranorDeleteService.QuitRefundUserStatus
            .Select(x => x.UserInfoStatus.ViewExpressStatus)
            .ToProperty(this, x => x.ViewExpressStatus)
            .DisposeWith(_disposeBag);

        // A null SfRefundInfo, Contents or RefundAmount makes the lifted comparison with 0 false.
        // The fixed label therefore appears only for a positive amount, and an amount of 0 or a
        // missing one yields "-".
        _sfRefundDestination = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.SfRefundInfo?.Contents?.RefundAmount > 0 ? "口座振込" : "-")
            .ToProperty(this, x => x.SfRefundDestination)
            .DisposeWith(_disposeBag);

        // The three Exists flags start as false and become true when the matching refund section
        // is present in the response, whatever its amounts.
        _existsSfRefund = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.SfRefundInfo != null)
            .ToProperty(this, x => x.ExistsSfRefund, initialValue: false)
            .DisposeWith(_disposeBag);

        _existsPassRefund = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.PassRefundInfo != null)
            .ToProperty(this, x => x.ExistsPassRefund, initialValue: false)
            .DisposeWith(_disposeBag);

        _existsGreenRefund = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.GreenRefundInfo != null)
            .ToProperty(this, x => x.ExistsGreenRefund, initialValue: false)
            .DisposeWith(_disposeBag);

        // The balance is formatted with the "#,0" group-separator pattern on the main-thread
        // scheduler, so 12345 becomes "12,345".
        _sfRefundBalance = _fenranorDeleteService.RefundSfBalance
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(i => i!.Value.ToString("#,0"))
            .ToProperty(this, x => x.SfRefundBalance)
            .DisposeWith(_disposeBag);

        // Fees and amounts are kept only as "#,0" display strings, for example a RefundFee of 1500
        // shows "1,500". A missing value anywhere along the chain stays null.
        _sfRefundFee = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.SfRefundInfo?.Contents?.RefundFee?.ToString("#,0"))
            .ToProperty(this, x => x.SfRefundFee)
            .DisposeWith(_disposeBag);

        _sfRefundAmount = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.SfRefundInfo?.Contents?.RefundAmount?.ToString("#,0"))
            .ToProperty(this, x => x.SfRefundAmount)
            .DisposeWith(_disposeBag);

        // The refund type is exposed only when the amount is positive; with an amount of 0 or any
        // missing link it is null. The pass and green types below follow the same rule.
        _sfRefundType = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.SfRefundInfo?.Contents?.RefundAmount > 0
                ? x?.SfRefundInfo?.Contents?.RefundType
                : null)
            .ToProperty(this, x => x.SfRefundType)
            .DisposeWith(_disposeBag);

        _passRefundType = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.PassRefundInfo?.Contents?.RefundAmount > 0
                ? x?.PassRefundInfo?.Contents?.RefundType
                : null)
            .ToProperty(this, x => x.PassRefundType)
            .DisposeWith(_disposeBag);

        // PassFare reads PassFare directly on PassRefundInfo, outside Contents, while the next
        // value reads Contents.RefundPassFare; both are null when the pass section is absent.
        _passFare = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x?.PassRefundInfo?.PassFare?.ToString("#,0"))
            .ToProperty(this, x => x.PassFare)
            .DisposeWith(_disposeBag);

        _refundPassFare = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x?.PassRefundInfo?.Contents?.RefundPassFare?.ToString("#,0"))
            .ToProperty(this, x => x.RefundPassFare)
            .DisposeWith(_disposeBag);

        _passRefundFee = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x?.PassRefundInfo?.Contents?.RefundFee?.ToString("#,0"))
            .ToProperty(this, x => x.PassRefundFee)
            .DisposeWith(_disposeBag);

        _passRefundAmount = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x?.PassRefundInfo?.Contents?.RefundAmount?.ToString("#,0"))
            .ToProperty(this, x => x.PassRefundAmount)
            .DisposeWith(_disposeBag);

        // True only when a pass credit card entry exists and its RefundName equals the enum's
        // default value. If PassRefundInfo or CreditCard is null, the left side is null, and null
        // never equals a non-null enum value, so the result is false.
        _willPassRefundWithCreditCard = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x != null && x.PassRefundInfo?.CreditCard?.RefundName == default(eRefundName))
            .ToProperty(this, x => x.WillPassRefundWithCreditCard)
            .DisposeWith(_disposeBag);

        // Shows the card number when it has text. Otherwise it falls back to the display name of
        // RefundName, or to an empty string when the pass section or its card entry is missing.
        _passRefundDestination = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => string.IsNullOrEmpty(x.PassRefundInfo?.CreditCard?.CardNumber)
                ? x.PassRefundInfo?.CreditCard?.RefundName.GetRefundDisplayName() ?? string.Empty
                : x.PassRefundInfo.CreditCard.CardNumber)
            .ToProperty(this, x => x.PassRefundDestination)
            .DisposeWith(_disposeBag);

        _passRefundCardType = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.PassRefundInfo?.CreditCard?.CardType)
            .ToProperty(this, x => x.PassRefundCardType)
            .DisposeWith(_disposeBag);

        _greenRefundType = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.GreenRefundInfo?.Contents?.RefundAmount > 0
                ? x?.GreenRefundInfo?.Contents?.RefundType
                : null)
            .ToProperty(this, x => x.GreenRefundType)
            .DisposeWith(_disposeBag);

        // Joins the fare type text and the fare with a space, so a fare of 2000 gives the type
        // text followed by " 2,000". If TicketFace is missing, the type part is empty and the fare
        // defaults to 0, giving " 0".
        _greenFare = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => $"{x.GreenRefundInfo?.TicketFace?.FareType.GetPriceTypeString()} {x.GreenRefundInfo?.TicketFace?.Fare ?? 0:#,0}")
            .ObserveOn(RxApp.MainThreadScheduler)
            .ToProperty(this, x => x.GreenFare)
            .DisposeWith(_disposeBag);

        _greenRefundFee = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x?.GreenRefundInfo?.Contents?.RefundFee?.ToString("#,0"))
            .ToProperty(this, x => x.GreenRefundFee)
            .DisposeWith(_disposeBag);

        _greenRefundAmount = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x?.GreenRefundInfo?.Contents?.RefundAmount?.ToString("#,0"))
            .ToProperty(this, x => x.GreenRefundAmount)
            .DisposeWith(_disposeBag);

        // Same rule as the pass flag, but without the null check on the response itself.
        _willGreenRefundWithCreditCard = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.GreenRefundInfo?.CreditCard?.RefundName == default(eRefundName))
            .ToProperty(this, x => x.WillGreenRefundWithCreditCard)
            .DisposeWith(_disposeBag);

        _greenRefundCardType = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => x.GreenRefundInfo?.CreditCard?.CardType)
            .ToProperty(this, x => x.GreenRefundCardType)
            .DisposeWith(_disposeBag);

        _greenRefundDestination = _fenranorDeleteService.GetQuitRefundInfo
            .Select(x => string.IsNullOrEmpty(x.GreenRefundInfo?.CreditCard?.CardNumber)
                ? x.GreenRefundInfo?.CreditCard?.RefundName.GetRefundDisplayName() ?? string.Empty
                : x.GreenRefundInfo.CreditCard.CardNumber)
            .ToProperty(this, x => x.GreenRefundDestination)
            .DisposeWith(_disposeBag);

        // Raw inputs from the bank service are mirrored unchanged so the request can use them.
        _inputAccountFirstName = _registerBankService.InputAccountFirstName
            .ToProperty(this, x => x.InputAccountFirstName)
            .DisposeWith(_disposeBag);

        _inputAccountLastName = _registerBankService.InputAccountLastName
            .ToProperty(this, x => x.InputAccountLastName)
            .DisposeWith(_disposeBag);

        _inputAccountNumber = _registerBankService.InputAccountNumber
            .ToProperty(this, x => x.InputAccountNumber)
            .DisposeWith(_disposeBag);

        _selectedAccountType = _registerBankService.SelectedAccountType
            .ToProperty(this, x => x.SelectedAccountType)
            .DisposeWith(_disposeBag);

        // Only the Code of the decided bank and branch is kept; a null selection gives a null
        // code.
        _decideBankCode = _registerBankService.DecideBankInfo
            .Select(x => x?.Code)
            .ToProperty(this, x => x.DecidedBankCode)
            .DisposeWith(_disposeBag);

        _decideBranchCode = _registerBankService.DecideBranchInfo
            .Select(x => x?.Code)
            .ToProperty(this, x => x.DecidedBranchCode)
            .DisposeWith(_disposeBag);

        _sfBankBranchName = _registerBankService.DecideBankInfo
            .Select(bankInfo => bankInfo?.Name)
            .WithLatestFrom(_registerBankService.DecideBranchInfo
                    .Select(branchInfo => branchInfo?.Name),
                (bank, branch) => $"{bank}　{branch}")
            .ToProperty(this, x => x.SfBankBranchName)
            .DisposeWith(_disposeBag);

        // Account type 1 maps to the first label and any other value, including null, maps to the
        // second. The latest account number follows after a full-width space, and only a new
        // account-type emission refreshes the text.
        _sfAccountNumber = _registerBankService.SelectedAccountType
            .Select(type => type == 1 ? "普通" : "当座")
            .WithLatestFrom(_registerBankService.InputAccountNumber, (type, number) => $"{type}　{number}")
            .ToProperty(this, x => x.SfAccountNumber)
            .DisposeWith(_disposeBag);

        // An empty or null first name shows the last name alone. Otherwise the text is the last
        // name, a full-width space, then the first name, refreshed only when the first-name stream
        // emits.
        _sfAccountName = _registerBankService.InputAccountFirstName
            .WithLatestFrom(_registerBankService.InputAccountLastName, (firstName, lastName) =>
                string.IsNullOrEmpty(firstName) ? lastName : $"{lastName}　{firstName}")
            .ToProperty(this, x => x.SfAccountName)
            .DisposeWith(_disposeBag);

        // The commuter-pass and green texts below use the same streams and the same functions as
        // the three preceding values, so they show the same account details.
        _commuterPassBankName = _registerBankService.DecideBankInfo
            .Select(bankInfo => bankInfo?.Name)
            .WithLatestFrom(_registerBankService.DecideBranchInfo
                    .Select(branchInfo => branchInfo?.Name),
                (bank, branch) => $"{bank}　{branch}")
            .ToProperty(this, x => x.CommuterPassBankName)
            .DisposeWith(_disposeBag);

        _commuterPassAccountNumber = _registerBankService.SelectedAccountType
            .Select(type => type == 1 ? "普通" : "当座")
            .WithLatestFrom(_registerBankService.InputAccountNumber, (type, number) => $"{type}　{number}")
            .ToProperty(this, x => x.CommuterPassAccountNumber)
            .DisposeWith(_disposeBag);

        _commuterPassAccountName = _registerBankService.InputAccountFirstName
            .WithLatestFrom(_registerBankService.InputAccountLastName, (firstName, lastName) =>
                string.IsNullOrEmpty(firstName) ? lastName : $"{lastName}　{firstName}")
            .ToProperty(this, x => x.CommuterPassAccountName)
            .DisposeWith(_disposeBag);

        _greenBankName = _registerBankService.DecideBankInfo
            .Select(bankInfo => bankInfo?.Name)
            .WithLatestFrom(_registerBankService.DecideBranchInfo
                    .Select(branchInfo => branchInfo?.Name),
                (bank, branch) => $"{bank}　{branch}")
            .ToProperty(this, x => x.GreenBankName)
            .DisposeWith(_disposeBag);

        _greenAccountNumber = _registerBankService.SelectedAccountType
            .Select(type => type == 1 ? "普通" : "当座")
            .WithLatestFrom(_registerBankService.InputAccountNumber, (type, number) => $"{type}　{number}")
            .ToProperty(this, x => x.GreenAccountNumber)
            .DisposeWith(_disposeBag);

        _greenAccountName = _registerBankService.InputAccountFirstName
            .WithLatestFrom(_registerBankService.InputAccountLastName, (firstName, lastName) =>
                string.IsNullOrEmpty(firstName) ? lastName : $"{lastName}　{firstName}")
            .ToProperty(this, x => x.GreenAccountName)
            .DisposeWith(_disposeBag);
    }

    /// <summary>
    /// 解約確認対象のSuica初期化成功したカードリスト
    /// </summary>
    public ObservableCollection<MobileSuicaNGAPI.API.NAVAMC.GetBeforeChgCardInfoResponse.Card> BeforeChgCardList => _fenranorDeleteService.BeforeChgCardList;

    /// <summary>
    /// These expose each helper's latest value, and ToProperty raises change notifications so
    /// bindings refresh when a source emits.
    /// </summary>
    public bool WillGreenRefundWithCreditCard => _willGreenRefundWithCreditCard.Value;

    public bool WillPassRefundWithCreditCard => _willPassRefundWithCreditCard.Value;

    public string DeleteCardIDm => _deleteCardIDm.Value;

    public string DeleteCardCid => _deleteCardCid.Value;

    public bool NeedBankAccountInput => _needBankAccountInput.Value;

    public bool? IsDeletingLastCard => _isDeletingLastCard.Value;

    public bool? ViewExpressStatus => _viewExpressStatus.Value;

    public string? SfRefundDestination => _sfRefundDestination.Value;

    public bool ExistsSfRefund => _existsSfRefund.Value;

    public bool ExistsGreenRefund => _existsGreenRefund.Value;

    public bool ExistsPassRefund => _existsPassRefund.Value;

    public string? SfRefundBalance => _sfRefundBalance.Value;

    public string? SfRefundFee => _sfRefundFee.Value;

    public string? SfRefundAmount => _sfRefundAmount.Value;

    public eRefundType? SfRefundType => _sfRefundType.Value;

    public eRefundType? PassRefundType => _passRefundType.Value;

    public string? PassFare => _passFare.Value;

    public string? RefundPassFare => _refundPassFare.Value;

    public string? PassRefundFee => _passRefundFee.Value;

    public string? PassRefundAmount => _passRefundAmount.Value;

    public eCreditCardType? PassRefundCardType => _passRefundCardType.Value;

    public string? PassRefundDestination => _passRefundDestination.Value;

    public eRefundType? GreenRefundType => _greenRefundType.Value;

    public string? GreenFare => _greenFare.Value;

    public string? GreenRefundFee => _greenRefundFee.Value;

    public string? GreenRefundAmount => _greenRefundAmount.Value;

    public eCreditCardType? GreenRefundCardType => _greenRefundCardType.Value;

    public string? GreenRefundDestination => _greenRefundDestination.Value;

    /// <summary>
    /// These private accessors are read only by RequestQuitRefundInfoCardAsync, which needs the
    /// latest bank input synchronously.
    /// </summary>
    private string? InputAccountFirstName => _inputAccountFirstName.Value;

    private string? InputAccountLastName => _inputAccountLastName.Value;

    private string? InputAccountNumber => _inputAccountNumber.Value;

    private int? SelectedAccountType => _selectedAccountType.Value;

    private string? DecidedBankCode => _decideBankCode.Value;

    private string? DecidedBranchCode => _decideBranchCode.Value;

    public string? SfBankBranchName => _sfBankBranchName.Value;

    public string? SfAccountNumber => _sfAccountNumber.Value;

    public string? SfAccountName => _sfAccountName.Value;

    public string? CommuterPassBankName => _commuterPassBankName.Value;

    public string? CommuterPassAccountNumber => _commuterPassAccountNumber.Value;

    public string? CommuterPassAccountName => _commuterPassAccountName.Value;

    public string? GreenBankName => _greenBankName.Value;

    public string? GreenAccountNumber => _greenAccountNumber.Value;

    public string? GreenAccountName => _greenAccountName.Value;

    /// <summary>
    /// OKボタンタップ時に実行されるコマンド
    /// </summary>
    public ReactiveCommand<Unit, Unit> FooterMainButton_Click { get; private set; } = default!;

    /// <summary>
    /// OKボタンタップ時に実行されるコマンド実装部分
    /// </summary>
    private async Task FooterMainButton_ClickImpl()
    {
        Logger.Debug($"StartDeleteSuicaCardImpl");
        // The dialog's answer decides whether anything runs. False returns before any server call
        // or chip access.
        bool agreement = await ShowDeleteSuicaCardConfirmDialog.Handle(Unit.Default);

        if (agreement == false)
        {
            return;
        }

        // 解約処理実行
        if (await ExecuteBackGroundTask(async (CancellationToken cancellationToken) =>
        {
            // _isProgressingWithLinkageData stays true from here until the chip has been written
            // with the delete linkage data. ResultCode2xxxErrorFromLinkageDataApi is set only
            // around the quit-refund request.
            this._isProgressingWithLinkageData = true;
            this._appStateService.ResultCode2xxxErrorFromLinkageDataApi = true;

            // The quit-refund request goes first because its response carries the linkage data
            // needed for the first chip access.
            MobileSuicaNGAPI.API.NAKAQT.RequestQuitRefundInfoResponse? quitRefundInfoCard = await RequestQuitRefundInfoCardAsync();
            this._appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            // A failed header makes the lambda return false, so no completion callback is
            // registered.
            if (!WebApiUtil.Succeeded(quitRefundInfoCard?.Header))
            {
                Logger.Debug("Failed To requestQuitRefundInfoCardAsync");
                return false;
            }

            // SuicaのリンクデータをFeliCaから取得し、カード保守期限前に状態に変更する
            RequestQuitRefundInfoResponse.Card? targetCard = quitRefundInfoCard.CardList?.FirstOrDefault((c) => c.Cid == DeleteCardCid);
            // The response card is matched by DeleteCardCid. If none matches, businessId and
            // linkageData are null and the empty check below throws.
            int? businessId = targetCard?.BusinessID;
            string? linkageData = targetCard?.LinkageData;
            if (string.IsNullOrEmpty(linkageData))
            {
                throw new Exception("Required value RequestQuitRefundInfoResponse#LinkageData is null or empty.");
            }

            // The chip is accessed with the quit-refund linkage data before the server check runs.
            // The check then uses the same IDm, Cid and business ID.
            await _felicaProvider.CardAccess(DeleteCardCid, linkageData);

            // CheckSSSResultProcessを通信
            CheckSSSResultProcessRequest request = new CheckSSSResultProcessRequest();
            request.AddCard(DeleteCardIDm, DeleteCardCid, businessId);

            // The check is retried with the count and interval from WebAccessConstants, and only a
            // successful header lets the delete call proceed.
            CheckSSSResultProcessResponse? checkSssResultProcessResponse = await _webAPI.CheckSSSResultProcessWithRetryAsync(
                    request,
                    WebAccessConstants.CheckSSSResultRetryCount,
                    WebAccessConstants.CheckSSSResultRetryTimeSpan);

            if (!WebApiUtil.Succeeded(checkSssResultProcessResponse?.Header))
            {
                Logger.Debug("Failed To CheckSSSResultProcessAsync");
                return false;
            }

            // The delete request identifies the card by IDm alone.
            DeleteCardRequest deleteCardRequest = new DeleteCardRequest();
            deleteCardRequest.AddCard(DeleteCardIDm);

            // 解約処理実行
            DeleteCardResponse? response = await _webAPI.DeleteCardAsync(deleteCardRequest);

            // FeliCaカードの更新
            string? linkageDataOfSubscriptionCancellation = response?.IssueData?.LinkageData;
            // The linkage data is read before the header check but used only after it passes. A
            // failed header returns false, while a success without linkage data throws.
            if (!WebApiUtil.Succeeded(response?.Header))
            {
                Logger.Debug("Failed To DeleteCardAsync");
                return false;
            }

            if (string.IsNullOrEmpty(linkageDataOfSubscriptionCancellation))
            {
                throw new Exception("Required value DeleteCardResponse#LinkageData is null or empty.");
            }

            // FeliCaカードの更新
            await _felicaProvider.CardDelete(DeleteCardCid, linkageDataOfSubscriptionCancellation);

            // The flag is cleared only on this success path, just before returning true, which
            // leads to registering CardDeleteCompletedCallback.
            this._isProgressingWithLinkageData = false;
            return true;
        }, ""))
        {
            // 「解約完了」コールバック登録
            await RegisterCallBack(CardDeleteCompletedCallback, nameof(FooterMainButton_ClickImpl));
        }

        Logger.Debug($"FinishDeleteSuicaCardImpl");
    }

    /// <summary>
    /// Suica解約完了コールバック
    /// </summary>
    private async Task CardDeleteCompletedCallback()
    {
        // The completed dialog is awaited first, so navigation happens only after it closes.
        await ShowDeleteSuicaCardCompletedDialog.Handle(Unit.Default);
        // Only an explicit true goes to the unsubscribe-completed screen; false or null restarts
        // the app instead.
        if (IsDeletingLastCard == true)
        {
            Transition<UnsubscribeCompletedViewModel>();
        }
        else
        {
            await RestartAppImpl();
        }

        return;
    }

    /// <summary>
    /// アプリを再起動します
    /// </summary>
    private async Task RestartAppImpl()
    {
        Logger.Debug("StartRestartAppImpl");
        // The chip is refreshed before the start-up info is requested. Both run inside one
        // background task, and its result picks the next screen.
        GetAppStartUpInfoResponse? response = await ExecuteBackGroundTask(async (_) =>
        {
            await _appStateService.RefleshChip(true);

            return await _appStateService.GetAppStartUpInfoAsync();
        });

        // Login and every unlisted screen ID throw InvalidOperationException. The other three
        // cases register a callback that performs the navigation.
        switch (response?.Result.ScreenID)
        {
            case eScreenID.Login:
            default:
                throw new InvalidOperationException($"Unexpected ScreenID:{response.Result.ScreenID}");

            // Main leads to GoMainImpl, NotSuicaCard to the unsubscribe-completed screen, and
            // ForceUpdate to the splash screen, through the callbacks in the region below.
            case eScreenID.Main:
                await RegisterCallBack(RefleshChipGoMainCallback, nameof(RestartAppImpl));
                break;

            case eScreenID.NotSuicaCard:
                RegisterCallBack(RefleshChipGoUnsubscribeCompletedCallback, nameof(RestartAppImpl));
                break;

            case eScreenID.ForceUpdate:
                await RegisterCallBack(RefleshChipShowVersionUpForceConfirmCallback, nameof(RestartAppImpl));
                break;
        }

        Logger.Debug($"FinishRestartAppImpl");
    }

    #region チップ情報更新のコールバック

    /// <summary>
    /// Each callback performs only the navigation chosen in RestartAppImpl.
    /// </summary>
    private async Task RefleshChipGoMainCallback()
    {
        await GoMainImpl();
    }

    private void RefleshChipGoUnsubscribeCompletedCallback()
    {
        Transition<UnsubscribeCompletedViewModel>();
    }

    private async Task RefleshChipShowVersionUpForceConfirmCallback()
    {
        await GoSplash();
    }

    #endregion

    private async Task<RequestQuitRefundInfoResponse?> RequestQuitRefundInfoCardAsync()
    {
        // The bank account stays null unless NeedBankAccountInput is true, so entered account
        // details are sent only when the response asked for them.
        RequestQuitRefundInfoRequest.BankAccount? bankAccount = null;

        // 入力した口座情報がある場合は有効
        if (NeedBankAccountInput)
        {
            bankAccount = new RequestQuitRefundInfoRequest.BankAccount()
            {
                AccountFirstName = InputAccountFirstName,
                AccountLastName = InputAccountLastName,
                AccountNumber = InputAccountNumber,
                AccountType = SelectedAccountType,
                BankCode = DecidedBankCode,
                BranchCode = DecidedBranchCode
            };
        }

        // Chip properties are read for DeleteCardCid alone and the first entry is used. A missing
        // entry throws, so the request is never sent without chip data.
        CardProperty? cardProperty = (await _felicaProvider.GetCardProperties(new System.Collections.Generic.List<string>() { DeleteCardCid }, false))?.FirstOrDefault();
        if (cardProperty == null)
        {
            Logger.Debug("required value:cardProperty is null");
            throw new Exception("required value:cardProperty is null");
        }

        // Each refund figure is parsed back from its "#,0" display string with commas removed, so
        // "1,200" becomes 1200 and a null display value stays null. The chip section takes its
        // values from cardProperty, with the transit balance cast to int.
        var card = new RequestQuitRefundInfoCard
        {
            Cid = DeleteCardCid,
            IDm = DeleteCardIDm,
            RefundInfo = new RequestQuitRefundInfoRequest.RefundInfo()
            {
                GreenRefundAmount = GreenRefundAmount == null ? null : int.Parse(GreenRefundAmount?.Replace(",", "")),
                GreenRefundFee = GreenRefundFee == null ? null : int.Parse(GreenRefundFee?.Replace(",", "")),
                PassRefundAmount = PassRefundAmount == null ? null : int.Parse(PassRefundAmount?.Replace(",", "")),
                PassRefundFee = PassRefundFee == null ? null : int.Parse(PassRefundFee?.Replace(",", "")),
                SfRefundAmount = SfRefundAmount == null ? null : int.Parse(SfRefundAmount?.Replace(",", "")),
                SfRefundFee = SfRefundFee == null ? null : int.Parse(SfRefundFee?.Replace(",", "")),
            },
            BankAccount = bankAccount,
            IcChipInfo = new RequestQuitRefundInfoRequest.IcChipInfo()
            {
                SFBalance = (int)cardProperty.TransitBalance,
                InOut = cardProperty.IsInStation,
                ShinkansenInOut = cardProperty.IsInBulletTrainStation,
                GreenSaleInfo = cardProperty.GreenSaleInfo,
                GreenPunched = cardProperty.IsGreenCarTicketUsed,
            },
        };

        // The service sends the assembled card. Its response returns to the main action flow,
        // which checks the header and the linkage data.
        return await _fenranorDeleteService.RequestQuitRefundInfoAsync(card);
    }

    /// <summary>
    /// 左下ボタンをクリック
    /// </summary>
    public ReactiveCommand<Unit, Unit> FooterLinkButton_Click { get; private set; } = null!;

    private async Task FooterLinkButton_ClickImpl()
    {
        // Only a true answer from the cancel dialog leaves for the main screen; false keeps the
        // user on this screen.
        bool cancel = await CancelToDeleteSuicaCardConfirm.Handle(Unit.Default);

        if (cancel == false)
        {
            return;
        }

        await GoMainImpl();
    }
}
