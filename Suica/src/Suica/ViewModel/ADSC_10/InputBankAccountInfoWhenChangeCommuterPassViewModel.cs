/*
 * Handles the bank-account step of changing a commuter pass's section. It mirrors the change
 * service's observable state (card identifiers, ticket face, fare, period, start date, route,
 * refund details and bank choices) into read-only properties. On an account check it validates the
 * input, checks the account against the server, requests purchase and refund information for the
 * new pass, then registers the next screen. Each property only reflects the service's latest
 * emitted value, so the service must already hold these values when CheckAccountImpl runs.
 */
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.SearchBank;
using Suica.Model.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Suica.ViewModel.ADSC_10;

public class InputBankAccountInfoWhenChangeCommuterPassViewModel : InputBankAccountInfoViewModelBase
{
    /// <summary>
    /// Source of every observable bound in the constructor and of the final GetPurchasePassInfo
    /// request; the same instance is also passed to the base class.
    /// </summary>
    private readonly Suica.Model.CommuterPassPurchase.IChangePassSectionService _changePassSectionService;

    private readonly ObservableAsPropertyHelper<string> _refundPassIDm;
    private readonly ObservableAsPropertyHelper<string> _refundPassCid;

    private ObservableAsPropertyHelper<Suica.Model.CommuterPassPurchase.PassType?> _commuterPassType;
    private ObservableAsPropertyHelper<string> _departureStation;
    private ObservableAsPropertyHelper<string> _arrivalStation;
    private ObservableAsPropertyHelper<int?> _selectedPeriod;
    private ObservableAsPropertyHelper<int?> _selectedFare;
    private ObservableAsPropertyHelper<DateTime?> _usingStartDate;
    private readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;
    /// <summary>
    /// Refund details; only Pass.Contents.RefundType is read, to decide whether bank details go
    /// into the purchase info request.
    /// </summary>
    private ObservableAsPropertyHelper<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo;
    private readonly ObservableAsPropertyHelper<Suica.Model.SearchBank.BankInfo> _decideBankInfo;
    private readonly ObservableAsPropertyHelper<Suica.Model.SearchBank.BankInfo> _decideBranchInfo;
    private ObservableAsPropertyHelper<string> _passRouteInfo;
    private readonly ObservableAsPropertyHelper<bool> _isAgreementOffpeak;

    public InputBankAccountInfoWhenChangeCommuterPassViewModel(
        Suica.Model.Services.IBackgroundTaskService backgroundTaskService,
        Suica.Model.ApplicationStates.IAppStateService appState,
        IWebAPI webAPI,
        Suica.Model.CommuterPassPurchase.IChangePassSectionService changePassSectionService
        ) 
        : base(backgroundTaskService, appState, webAPI, changePassSectionService)
    {
        // Stored first because every binding below reads from it.
        _changePassSectionService = changePassSectionService;

        // Each binding subscribes to a service observable through ReactiveUI ToProperty, so the
        // matching property returns the latest emitted value (the type's default until the first
        // emission) and raises change notification; DisposeWith ties the subscription to
        // _disposeBag so it ends when the bag is disposed.
        _refundPassIDm = _changePassSectionService.PassIDm
            .ToProperty(this, x => x.RefundPassIDm)
            .DisposeWith(_disposeBag);

        _refundPassCid = _changePassSectionService.PassCid
            .ToProperty(this, x => x.RefundPassCid)
            .DisposeWith(_disposeBag);

        // The ticket face is reduced to its pass type and converted to the commuter pass type
        // enum, which CheckAccountImpl later parses to an integer.
        _commuterPassType = _changePassSectionService.PurchaseTicketFace
            .Select(ticketFace => ticketFace.PassType.ConvertCommuterPassType())
            .ToProperty(this, vm => vm.CommuterPassType)
            .DisposeWith(_disposeBag);

        _departureStation = _changePassSectionService.PurchasePassDepartureFormal
            .ToProperty(this, vm => vm.DepartureStation)
            .DisposeWith(_disposeBag);

        _arrivalStation = _changePassSectionService.PurchasePassArrivalFormal
            .ToProperty(this, vm => vm.ArrivalStation)
            .DisposeWith(_disposeBag);

        _selectedFare = _changePassSectionService.Fare.ToProperty(this, vm => vm.SelectedFare)
            .DisposeWith(_disposeBag);

        _selectedPeriod = _changePassSectionService.Period.ToProperty(this, vm => vm.SelectedPeriod)
            .DisposeWith(_disposeBag);

        _usingStartDate = _changePassSectionService.UsingStartDate.ToProperty(this, vm => vm.UsingStartDate)
            .DisposeWith(_disposeBag);

        _transitionTreatFlag = _changePassSectionService.TransitionTreatFlag.ToProperty(this, vm => vm.TransitionTreatFlag)
            .DisposeWith(_disposeBag);

        _refundInfo = _changePassSectionService.RefundInfo.ToProperty(this, vm => vm.RefundInfo)
            .DisposeWith(_disposeBag);

        _decideBankInfo = _changePassSectionService.DecideBankInfo.ToProperty(this, vm => vm.DecideBankInfo)
            .DisposeWith(_disposeBag);

        _decideBranchInfo = _changePassSectionService.DecideBranchInfo.ToProperty(this, vm => vm.DecideBranchInfo)
            .DisposeWith(_disposeBag);

        // Only the route string of the selected route is kept; it is sent as a one-element list in
        // the purchase info request.
        _passRouteInfo = _changePassSectionService.SelectedRouteList
            .Select(route => route.PassRouteInfo)
            .ToProperty(this, vm => vm.PassRouteInfo)
            .DisposeWith(_disposeBag);

        _isAgreementOffpeak = _changePassSectionService.IsAgreementOffpeak
            .ToProperty(this, vm => vm.IsAgreementOffpeak)
            .DisposeWith(_disposeBag);
    }


    //------------------
    // Properties
    //------------------

    // 購入区間情報
    public string RefundPassIDm => _refundPassIDm.Value;
    public string RefundPassCid => _refundPassCid.Value;

    public Suica.Model.CommuterPassPurchase.PassType? CommuterPassType => _commuterPassType.Value;

    /// <summary>
    /// 出発駅
    /// </summary>
    private string? DepartureStation => _departureStation.Value;

    /// <summary>
    /// 到着駅
    /// </summary>
    private string? ArrivalStation => _arrivalStation.Value;

    /// <summary>
    /// 有効期間
    /// </summary>
    public int? SelectedPeriod => _selectedPeriod.Value;

    /// <summary>
    /// 運賃
    /// </summary>
    public int? SelectedFare => _selectedFare.Value;

    /// <summary>
    /// 使用開始日
    /// </summary>
    public DateTime? UsingStartDate => _usingStartDate.Value;

    /// <summary>
    /// 継続特例フラグ
    /// </summary>
    public bool TransitionTreatFlag => _transitionTreatFlag.Value;

    /// <summary>
    /// 通勤用定期券情報
    /// </summary>
    public MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.RefundInfo? RefundInfo => _refundInfo.Value;

    /// <summary>
    /// 口座情報入力画面で決定された銀行の情報
    /// </summary>
    public Suica.Model.SearchBank.BankInfo? DecideBankInfo => _decideBankInfo.Value;

    /// <summary>
    /// 口座情報入力画面で決定された支店の情報
    /// </summary>
    public Suica.Model.SearchBank.BankInfo? DecideBranchInfo => _decideBranchInfo.Value;

    /// <summary>
    /// 経路情報
    /// </summary>
    private string? PassRouteInfo => _passRouteInfo.Value;

    /// <summary>
    /// オフピーク合意有無
    /// </summary>
    public bool IsAgreementOffpeak => _isAgreementOffpeak.Value;

    //------------------
    // Implementatation
    //------------------


    protected override async Task CheckAccountImpl()
    {
        // Returns early with no server call when the input fails validation.
        bool isValidation = await ValidationCheck();
        if (!isValidation)
        {
            return;
        }

        await ExecuteBackGroundTask(async (CancellationToken cancellationToken) =>
        {
            // The account is checked against the refund pass's IDm and Cid; a null result ends the
            // task with no purchase request and no callback registered.
            var result = await CheckAccountInputAsync(RefundPassIDm, RefundPassCid, CheckAccountInputBusinessType.BusinessType02);
            if(result == null)
            {
                return;
            }

            // A pass type that cannot be parsed to an integer is logged and raised as
            // InvalidOperationException, which stops the task before the purchase info request.
            if (!PassTypeExtensions.TryParse(CommuterPassType, out int purchaseCommuterPassType))
            {
                Suica.Debug.Utility.Logger.Debug($"Invalid value PurchaseCommuterPassType :{CommuterPassType}");
                throw new InvalidOperationException($"Invalid value PurchaseCommuterPassType :{CommuterPassType}");
            }

            int passType;
            // An agreed off-peak pass replaces the parsed type with the fixed code 15; when
            // IsAgreementOffpeak is false, the parsed purchaseCommuterPassType is sent unchanged.
            if (IsAgreementOffpeak)
            {
                passType = 15;
            }
            else
            {
                passType = (int)purchaseCommuterPassType;
            }

            // Ticket face of the new pass, built from the values mirrored from the service;
            // nullable values such as the start date, period and fare are passed through as they
            // are.
            GetPurchaseRefundPassInfoRequest.TicketFace ticketFace = new()
            {
                DepartureStationName1 = DepartureStation,
                ArrivalStationName1 = ArrivalStation,
                PassType = passType,
                StartDate = UsingStartDate,
                TermOfValidity = SelectedPeriod,
                Fare = SelectedFare,
                TransitionTreatFlag = TransitionTreatFlag
            };

            // Bank details are sent only when the refund goes to a bank account and both a bank
            // code and a branch code are non-empty. If any check fails, for example when the
            // branch code is empty, bankAccount and bankAccountType both stay null and the request
            // carries no account.
            GetPurchaseRefundPassInfoRequest.BankAccount? bankAccount = null;
            string? bankAccountType = null;
            if (RefundInfo?.Pass?.Contents?.RefundType == MobileSuicaNGAPI.Constants.eRefundType.BankAccount)
            {
                if (!string.IsNullOrEmpty(DecideBankInfo?.Code))
                {
                    if (!string.IsNullOrEmpty(DecideBranchInfo?.Code))
                    {
                        bankAccount = new GetPurchaseRefundPassInfoRequest.BankAccount
                        {
                            BankCode = DecideBankInfo?.Code,
                            BranchCode = DecideBranchInfo?.Code
                        };

                        bankAccountType = "bankAccount";
                    }
                }
            }

            // Requests purchase and refund information for the new pass, sending the card
            // identifiers, ticket face, route, continuation flag and optional bank account.
            var dispResult = await _changePassSectionService.GetPurchasePassInfo(RefundPassIDm, RefundPassCid,
                ticketFace, new List<string> { PassRouteInfo }, TransitionTreatFlag, bankAccountType, bankAccount);

            // Only the first card in the response is inspected; comparing with true turns a null
            // anywhere in the chain into false, which selects the normal confirmation screen.
            var isOtherCompanyPassTermDispFlg = dispResult?.CardList?.FirstOrDefault()?.CommuterPassInfo?.Condition?.OtherCompanyTermDisplayFlag == true;
            if (isOtherCompanyPassTermDispFlg)
            {
                // The next screen is registered as a callback keyed by this method's name rather
                // than opened directly.
                RegisterCallBack(OtherCompanyPassPurchaseFlowCallback, nameof(CheckAccountImpl));
            }
            else
            {
                RegisterCallBack(() => Transition<ChangePassSectionConfirmViewModel>(), nameof(CheckAccountImpl));
            }
        });
    }

    /// <summary>
    /// Callback for the other-company branch; it opens the guide screen.
    /// </summary>
    private void OtherCompanyPassPurchaseFlowCallback()
    {
        Transition<OtherCompanyPassGuideViewModel>();
    }

    private void TransitionChangePassSectionConfirmView()
    {
        Transition<ChangePassSectionConfirmViewModel>();
    }
}
