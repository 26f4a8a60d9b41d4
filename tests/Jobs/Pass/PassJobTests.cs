using ApiServer;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Exceptions;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Jobs.Pass;

/// <summary>The app's start sets process-wide state (logger, IocUtil.Container), so these run apart from other tests.</summary>
[CollectionDefinition(nameof(PassJobTests), DisableParallelization = true)]
[Collection(nameof(PassJobTests))]
public class PassJobTests
{
    [Fact]
    public async Task J21_AWaitingPass_IsWrittenToTheCard_FromThePassMenuNotice()
    {
        // The seed pass is left waiting on the server and is not yet on the card.
        using var app = await PassApp.StartAsync(state => state.PassesOf(PassApp.IDm).Pass!.Delivery = PassDelivery.AwaitingDelivery);

        // The hub's notices run as it appears, ending with the waiting pass.
        await app.OpenPassMenuAsync(("ShowRedeliveryPassDialogInterction", "true"));
        Assert.IsType<ConfirmRedeliveryCommuterPassViewModel>(app.Runner.Current);

        // The waiting pass is already within its validity, so the screen asks before writing it.
        await app.RunAsync("run RequestRedeliveryTicket", ("ShowConfirmRedeliveryDialogInterction", "true"), ("LaunchWalletAppConfirmation", "false"));
        Assert.Contains(".ShowIssueSuccessPopup(", app.Screen.ToString());
        // The pass is on the card and no write is left waiting.
        Assert.Equal(PassDelivery.OnCard, app.Card.Pass!.Delivery);
        Assert.Empty(app.Card.PendingWrites);
        // The cards are read again, so the card tab shows the pass with no pull-down refresh.
        Assert.Equal(app.Card.Pass.EndDate, app.ShownPass?.EndDate);
    }

    [Theory]
    [InlineData("creditCard")]
    [InlineData("GooglePay")]
    public async Task J18_ThePassOnTheCard_IsRefundedTheWayItWasPaid_AndTakenOff(string paidBy)
    {
        // The seed pass's means of payment is set from the theory data, and the refund route
        // follows it.
        using var app = await PassApp.StartAsync(state => state.PassesOf(PassApp.IDm).Pass!.PaidBy = paidBy);

        // The card tab stays open under the pass menu, as on the phone: it sets the current card again when the cards are read again.
        app.Show<SuicaMainViewModel>();
        await app.OpenPassMenuAsync();
        app.Show<CommuterPassMainViewModel>();
        await app.RunAsync("run Cmd_FooterBottomButton_Click");
        if (paidBy != "creditCard")
        {
            // Paid by the wallet: refunded by bank transfer, through the guide and the account entry.
            Assert.IsType<GuideRegisterBankAccountForRefundPassViewModel>(app.Runner.Current);
            // Bank and branch are each searched by name and the first hit taken, and "back" leaves
            // each search screen. Account type index 1 shows as 当座 on the confirm screen.
            foreach (var line in new[] { "run GoInputBankAccount", "run BankNameEditText_Click", "set UserInput みつば", "set SelectedBankInfo BankSearchResult[0]", "run DecideBankInfo", "back",
                "run BranchNameEditText_Click", "set UserInput 上野", "set SelectedBankInfo BankSearchResult[0]", "run DecideBankInfo", "back",
                "set SelectedAccountTypeIndex 1", "set AccountNumber 2718281", "set AccountLastName タナカ", "run CheckAccount" })
            {
                await app.RunAsync(line);
            }
        }
        var screen = Assert.IsType<ConfirmRefundCommuterPassViewModel>(app.Runner.Current);
        // The screen names the card that paid (its brand and last four digits), or the account.
        var shown = paidBy == "creditCard" ? $"{screen.CreditCardType}{screen.AccountRefundingToCreditCardNumber_Text}" : screen.DisplayBankAccountInfo;
        // For a card, the brand followed by the masked number.
        Assert.Equal(paidBy == "creditCard" ? "VISA ************ 1234" : "当座 2718281", shown);

        await app.RunAsync("run Cmd_Footer_MainButtonClick", ("ShowRefundConfirmDialog", "true"));
        Assert.Contains(".ShowSucceededDialog(", app.Screen.ToString());
        // The refund screens still open read the refunded pass's face after the cards are read again.
        Assert.DoesNotContain("the app stopped", app.Screen.ToString());
        Assert.Null(app.Card.Pass);
        var refund = Assert.Single(app.Card.Refunds);
        Assert.True(refund.Completed);
        // A wallet payment is refunded to the bank account.
        Assert.Equal(paidBy == "creditCard" ? "creditCard" : "bankAccount", refund.RefundType);
        // 3 months for 19,380 yen, begun 20 days ago: one month's fare (6,800) and the fee (220) are kept.
        Assert.Equal(12_360, refund.RefundAmount);
        // The cards are read again, so the card tab's ticket list no longer shows the pass.
        Assert.Null(app.ShownPass);
    }

    [Fact]
    public async Task J17_ThePassOnTheCard_IsChangedToAnotherRoute_AndTheOldOneRefunded()
    {
        using var app = await PassApp.StartAsync();
        var today = DateTime.Today;

        await app.OpenPassMenuAsync();
        app.Show<CommuterPassMainViewModel>();
        await app.RunAsync("run Cmd_FooterMiddle2Button_Click");
        Assert.IsType<SelectPassTypeWhenChangeSectionViewModel>(app.Runner.Current);

        await app.RunAsync("run RbCommuterPass_Click");
        await app.RunAsync("run FooterButton_Click");
        await app.RunAsync("run GoDepartureStationSearch");
        await app.PickStationAsync("東京");
        await app.RunAsync("run GoArrivalStationSearch");
        await app.PickStationAsync("新宿");
        await app.RunAsync("run GetPassRoute");
        Assert.IsType<SelectPassRouteWhenChangeSectionViewModel>(app.Runner.Current);

        // The card's pass runs via Ochanomizu (R0001): change to the route via Shinagawa and Shibuya.
        await app.RunAsync("set RouteComponentListAdapter_SelectedPosition 1");
        await app.RunAsync("run Cmd_Adapter_ItemSelected");
        await app.RunAsync("run FooterButton_Click");
        // One month on R0002 costs 7,400. These tests price one month on R0001 at 6,800.
        Assert.Equal("１箇月　7,400円", Assert.IsType<SelectPassPeriodWhenChangeSectionViewModel>(app.Runner.Current).RadioButtonOneMonthText);

        await app.RunAsync("run RadioButtonOneMonth_Click");
        await app.RunAsync($"set SelectedUsingStartDate {today:yyyy-MM-dd}");
        await app.RunAsync("run FooterButton_Click");
        Assert.IsType<ChangePassSectionConfirmViewModel>(app.Runner.Current);

        // The dialogs are answered in order: confirm the change, give the wallet's payment token,
        // and decline to open the wallet app.
        await app.RunAsync("run PayByGPayButton_Click", ("ExecuteChangeSectionConfirmation", "true"), ("GooglePaymentInteraction", PassApp.PaymentToken), ("LaunchWalletAppConfirmation", "false"));
        var pass = app.Card.Pass!;
        Assert.Equal(("R0002", 1, 7_400, today, PassDelivery.OnCard), (pass.PassRouteInfo, pass.TermOfValidity, pass.Fare, pass.StartDate, pass.Delivery));
        var refund = Assert.Single(app.Card.Refunds);
        // The old R0001 pass is refunded the same 12,360 as in J18, since it is the same seed
        // pass.
        Assert.Equal(("R0001", 12_360, true), (refund.Pass.PassRouteInfo, refund.RefundAmount, refund.Completed));
        Assert.Empty(app.Card.PendingWrites);
        Assert.Equal(pass.EndDate, app.ShownPass?.EndDate);
    }

    [Fact]
    public async Task J15_TheCardTabsTicketButton_OpensTheTicketMenu_WhosePassEntryOpensThePassMenu()
    {
        using var app = await PassApp.StartAsync();

        app.Show<SuicaMainViewModel>();
        await app.RunAsync("run Cmd_FooterButton_Click");
        // The button raises the ticket dialog, and the test then opens that dialog's view model
        // itself.
        Assert.Contains("SuicaMainViewModel.ShowTicketDialogInteraction(", app.Screen.ToString());
        await app.RunAsync("open TicketMenuDialogViewModel");
        await app.RunAsync("run Cmd_PurchaseCommuterPass_Click");
        Assert.IsType<CommuterPassMainParentViewModel>(app.Runner.Current);
    }

    [Fact]
    public async Task J15_ANewPass_IsBoughtOnTheRouteChosen_AndWrittenToTheCard()
    {
        // The server refuses a new pass while one is valid, so the card starts with none.
        using var app = await PassApp.StartAsync(state => state.PassesOf(PassApp.IDm).Pass = null);
        var start = DateTime.Today.AddDays(1);

        await app.OpenPassMenuAsync();
        app.Show<CommuterPassNewPurchaseViewModel>();
        await app.RunAsync("run RbCommuterPass_Click");
        await app.RunAsync("run FooterButton_Click");
        Assert.True(Assert.IsType<CommuterPassInputStationViewModel>(app.Runner.Current).CanAddViaStation);

        await app.RunAsync("run Cmd_DepartureStation_EditText_Click");
        await app.PickStationAsync("東京");
        await app.RunAsync("run Cmd_ArrivalStation_EditText_Click");
        await app.PickStationAsync("新宿");
        await app.RunAsync("run Cmd_FooterButton_Click");
        Assert.IsType<CommuterPassSelectRouteViewModel>(app.Runner.Current);

        // Two routes join the stations: take the second (via Shinagawa and Shibuya).
        await app.RunAsync("set RouteComponentListAdapter_SelectedPosition 1");
        await app.RunAsync("run Cmd_Adapter_ItemSelected");
        await app.RunAsync("run FooterButton_Click");
        Assert.IsType<CommuterPassSelectPeriodViewModel>(app.Runner.Current);

        await app.RunAsync("run Cmd_rbPassPeriodThreeMonth_Click");
        await app.RunAsync($"set UsingStartDate {start:yyyy-MM-dd}");
        await app.RunAsync("run FooterButton_Click");
        // The wallet button is on with the shipped settings, which ask the wallet's payment sheet.
        Assert.True(Assert.IsType<ConfirmPurchaseCommuterPassViewModel>(app.Runner.Current).CanPurchaseByGPay);

        await app.RunAsync("run Cmd_payByGPayButton_Click", ("PaymentConfirmPopup", "true"), ("GooglePaymentInteraction", PassApp.PaymentToken), ("LaunchWalletAppConfirmation", "false"));
        var pass = app.Card.Pass!;
        // Three months on R0002 cost 21,090, paid by the wallet.
        Assert.Equal(("R0002", 3, 21_090, start, "GooglePay"), (pass.PassRouteInfo, pass.TermOfValidity, pass.Fare, pass.StartDate, pass.PaidBy));
        Assert.Equal(PassDelivery.OnCard, pass.Delivery);
        Assert.Empty(app.Card.PendingWrites);
        Assert.Equal(pass.EndDate, app.ShownPass?.EndDate);
    }

    [Fact]
    public async Task J16_ThePassEndingSoon_IsContinued_FromTheDayAfterItEnds()
    {
        using var app = await PassApp.StartAsync(state =>
        {
            var pass = state.PassesOf(PassApp.IDm).Pass!;
            // With today as 10 June, the pass runs from 15 March to 14 June, so it ends in four
            // days. The continuation then runs from 15 June to 14 July.
            pass.StartDate = DateTime.Today.AddMonths(-3).AddDays(5);
            pass.EndDate = pass.StartDate.AddMonths(3).AddDays(-1);
        });
        var next = app.Card.Pass!.EndDate.AddDays(1);

        await app.OpenPassMenuAsync();
        app.Show<CommuterPassMainViewModel>();
        await app.RunAsync("run Cmd_FooterMiddleButton_Click");
        Assert.IsType<ContinuousCommuterPassSelectPeriodViewModel>(app.Runner.Current);

        // One month at R0001's fare of 6,800.
        await app.RunAsync("set SelectedPeriod 1");
        await app.RunAsync("set SelectedFare 6800");
        await app.RunAsync($"set UsingStartDate {next:yyyy-MM-dd}");
        await app.RunAsync("run FooterButton_Click");
        Assert.True(Assert.IsType<ConfirmPurchaseContinueCommuterPassViewModel>(app.Runner.Current).CanPurchaseByGPay);

        await app.RunAsync("run Cmd_payByGPayButton_Click", ("PaymentConfirmPopup", "true"), ("GooglePaymentInteraction", PassApp.PaymentToken), ("LaunchWalletAppConfirmation", "false"));
        var pass = app.Card.Pass!;
        Assert.Equal(("R0001", next, next.AddMonths(1).AddDays(-1)), (pass.PassRouteInfo, pass.StartDate, pass.EndDate));
        Assert.Equal(PassDelivery.OnCard, pass.Delivery);
        // Only the continuation is recorded as a purchase.
        Assert.Single(app.Card.Purchases);
        Assert.Equal(pass.EndDate, app.ShownPass?.EndDate);
    }

    [Fact]
    public async Task J20_AnApprovedReservation_IsBought_AndWrittenToTheCard()
    {
        // The seed pass becomes an approved reservation, with no pass on the card.
        using var app = await PassApp.StartAsync(ReserveTheSeedPass);
        var start = DateTime.Today.AddDays(2);

        await app.OpenPassMenuAsync(("ShowReservationPassDialogInteraction", "true"));
        await app.RunAsync("run FooterMainButton_Click");
        Assert.IsType<ReservationCommuterPassSelectPeriodViewModel>(app.Runner.Current);

        await app.RunAsync("run Cmd_rbPassPeriodSixMonth_Click");
        await app.RunAsync($"set UsingStartDate {start:yyyy-MM-dd}");
        await app.RunAsync("run FooterButton_Click");
        Assert.True(Assert.IsType<ConfirmPurchaseReservationCommuterPassViewModel>(app.Runner.Current).CanPurchaseByGPay);
        // The confirm screen carries the chosen start date through.
        Assert.Equal(start, ((ConfirmPurchaseReservationCommuterPassViewModel)app.Runner.Current!).PeriodStartDate);

        await app.RunAsync("run Cmd_payByGPayButton_Click", ("PaymentConfirmPopup", "true"), ("GooglePaymentInteraction", PassApp.PaymentToken), ("LaunchWalletAppConfirmation", "false"));
        // Buying the pass uses up the reservation.
        Assert.Null(app.Card.Reservation);
        var pass = app.Card.Pass!;
        // Six months on R0001 cost 36,720.
        Assert.Equal(("R0001", 6, 36_720, start, PassDelivery.OnCard), (pass.PassRouteInfo, pass.TermOfValidity, pass.Fare, pass.StartDate, pass.Delivery));
        Assert.Equal(pass.EndDate, app.ShownPass?.EndDate);
    }

    /// <summary>The seed card's pass, taken off the card and approved as a reservation instead.</summary>
    private static void ReserveTheSeedPass(ServerState state)
    {
        var passes = state.PassesOf(PassApp.IDm);
        passes.Reservation = new PassReservation { Pass = passes.Pass!, Status = PassReservation.Approved };
        passes.Pass = null;
    }

    [Fact]
    public async Task J20_AnApprovedReservation_IsCancelled_FromThePassMenuNotice()
    {
        using var app = await PassApp.StartAsync(ReserveTheSeedPass);

        await app.OpenPassMenuAsync(("ShowReservationPassDialogInteraction", "true"));
        Assert.IsType<ReservationCommuterPassConfirmRouteViewModel>(app.Runner.Current);

        // The link button cancels the reservation, and its dialog is confirmed.
        await app.RunAsync("run Cmd_FooterLinkButton_Click", ("ShowCancelDialog", "true"));
        Assert.Null(app.Card.Reservation);
    }

    [Fact]
    public async Task J19_AStudentPass_IsAppliedFor_WithTheSchoolAndTheStudentIDPhotos()
    {
        using var app = await PassApp.StartAsync(state => state.PassesOf(PassApp.IDm).Pass = null);
        var graduation = DateTime.Today.Year + 2;

        await app.OpenPassMenuAsync();
        app.Show<CommuterPassNewPurchaseViewModel>();
        await app.RunAsync("run RbStudentPass_Click");
        await app.RunAsync("run FooterButton_Click");
        // A student pass is reserved and waits for approval rather than being bought.
        await app.RunAsync("run ReservateButton_Click");
        // A high-school pass, one of the types the screen offers besides the university one.
        await app.RunAsync("run RbKoukousei_Click");
        await app.RunAsync("run FooterButton_Click");
        await app.RunAsync("run Cmd_DepartureStation_EditText_Click");
        await app.PickStationAsync("東京");
        await app.RunAsync("run Cmd_ArrivalStation_EditText_Click");
        await app.PickStationAsync("新宿");
        await app.RunAsync("run Cmd_FooterButton_Click");
        await app.RunAsync("set RouteComponentListAdapter_SelectedPosition 0");
        await app.RunAsync("run Cmd_Adapter_ItemSelected");
        await app.RunAsync("run FooterButton_Click");
        await app.RunAsync("run Cmd_rbPassPeriodOneMonth_Click");
        await app.RunAsync($"set UsingStartDate {DateTime.Today:yyyy-MM-dd}");
        await app.RunAsync("run FooterButton_Click");
        var school = Assert.IsType<CommuterPassStudentInputSchoolInfoViewModel>(app.Runner.Current);
        // A field focused and left twice untyped gets its own "required" result, not the Z003 popup.
        await app.RunAsync("run CustomerNearestStationValidationCheck");
        await app.RunAsync("run CustomerNearestStationValidationCheck");
        Assert.Equal(MSValidationCheckResult.NoRequiredError, school.CustomerNearestStationValidationResult);

        foreach (var (name, value) in new[] { ("SchoolName", "東都高校"), ("SchoolAddress", "東京都新宿区1-1"), ("SchoolNearestStation", "新宿"), ("CustomerAddress", "東京都千代田区1-1"), ("CustomerNearestStation", "東京") })
        {
            await app.RunAsync($"set {name} {value}");
        }
        // The index is graduation year − this year + 1, which is 3 here. GraduationYM below shows
        // that it selects the graduation year.
        await app.RunAsync($"set YearSelectedIndex {graduation - DateTime.Today.Year + 1}");
        // The first press only arms the checks of fields never left; the second sends them (NAKHTK08 20).
        await app.RunAsync("run FooterButton_Click");
        await app.RunAsync("run FooterButton_Click");
        Assert.IsType<CommuterPassStudentGuideViewModel>(app.Runner.Current);

        await app.RunAsync("run Cmd_StartTakingPicture");
        ((CommuterPassStudentTakePictureViewModel)app.Runner.Current!).FrontCardData = new byte[] { 1, 2, 3 };
        await app.RunAsync("run Cmd_NextScreen");
        await app.RunAsync("run Cmd_TakeBackCard");
        ((CommuterPassStudentTakePictureViewModel)app.Runner.Current!).BackCardData = new byte[] { 4, 5, 6 };
        await app.RunAsync("run Cmd_NextScreen");
        await app.RunAsync("run Cmd_CompleteTakingPicture");
        Assert.IsType<CommuterPassStudentConfirmReservationViewModel>(app.Runner.Current);

        await app.RunAsync("run Cmd_FooterMainButton", ("ConvertCardImageToBase64Interaction", "AQID"));
        var reservation = app.Card.Reservation!;
        Assert.Equal((PassReservation.UnApproved, 17, "R0001", "東都高校", $"{graduation}03", true),
            (reservation.Status, reservation.Pass.PassType, reservation.Pass.PassRouteInfo, reservation.SchoolName, reservation.GraduationYM, reservation.StudentCardReceived));
        // The pass is not written while the reservation waits for approval.
        Assert.Null(app.Card.Pass);
    }

    [Fact]
    public async Task TheServerRefuses_ANewPassWhileOneIsValid_AFareNoLongerDue_AStartDayNotOnOffer_AndNoWayToPay()
    {
        using var app = await PassApp.StartAsync();
        var webApi = app.App.Resolve<IWebAPI>();
        var today = DateTime.Today;
        // Buys a one-month Tokyo–Shinjuku R0001 pass through the web API, without the screens.
        Task<RequestPassPurchaseResponse> Buy(int fare, DateTime start, eSettlementInfoMode mode)
        {
            var request = new RequestPassPurchaseRequest();
            request.Header.BusinessType = RequestPassPurchaseRequest.BusinessType_01;
            request.AddCard(PassApp.IDm, app.Cid, null,
                new RequestPassPurchaseRequest.TicketFace { DepartureStationName1 = "東京", ArrivalStationName1 = "新宿", PassType = 10, TermOfValidity = 1, StartDate = start, Fare = fare },
                new List<string> { "R0001" }, new RequestPassPurchaseRequest.SettlementInfo { Mode = mode, Token = PassApp.PaymentToken }, null, null);
            return webApi.RequestPassPurchaseAsync(request);
        }

        // The seed pass is still valid, so the refusal is an error in the header instead of a
        // thrown warning.
        Assert.Equal(ApiHandlers.ServiceError, (await Buy(6_800, today, eSettlementInfoMode.GooglePay)).Header.ResultCode);
        // With the pass removed, the later calls reach the fare, start-date and payment checks.
        app.Card.Pass = null;
        // 6,000 is not the 6,800 due for one month on R0001.
        Assert.Equal(ApiHandlers.ServiceWarning, (await Assert.ThrowsAsync<WebApiWarningException>(() => Buy(6_000, today, eSettlementInfoMode.GooglePay))).ResultCode);
        // A start 15 days ahead is not on offer.
        Assert.Equal(ApiHandlers.ServiceWarning, (await Assert.ThrowsAsync<WebApiWarningException>(() => Buy(6_800, today.AddDays(15), eSettlementInfoMode.GooglePay))).ResultCode);
        // The member has no credit card registered.
        Assert.Equal(ApiHandlers.ServiceWarning, (await Assert.ThrowsAsync<WebApiWarningException>(() => Buy(6_800, today, eSettlementInfoMode.creditCard))).ResultCode);
        // None of the refusals left a pass or a purchase behind.
        Assert.Null(app.Card.Pass);
        Assert.Empty(app.Card.Purchases);
    }

    [Fact]
    public async Task TheServerRefuses_AChangeToTheSameRoute_AStaleRefund_ARefundToABankWithNoAccount_AndNoPassToChange()
    {
        using var app = await PassApp.StartAsync();
        var webApi = app.App.Resolve<IWebAPI>();
        Task<RequestPassPurchaseResponse> Change(string route, int refundAmount, eRefundType refundType)
        {
            var request = new RequestPassPurchaseRequest();
            request.Header.BusinessType = RequestPassPurchaseRequest.BusinessType_04;
            // The fare follows the route: 6,800 for R0001, 7,400 for any other.
            request.AddCard(PassApp.IDm, app.Cid, null,
                new RequestPassPurchaseRequest.TicketFace { DepartureStationName1 = "東京", ArrivalStationName1 = "新宿", PassType = 10, TermOfValidity = 1, StartDate = DateTime.Today, Fare = route == "R0001" ? 6_800 : 7_400 },
                new List<string> { route }, new RequestPassPurchaseRequest.SettlementInfo { Mode = eSettlementInfoMode.GooglePay, Token = PassApp.PaymentToken },
                new RequestPassPurchaseRequest.RefundInfoContents { RefundType = refundType, RefundAmount = refundAmount, RefundFee = 220 }, null);
            return webApi.RequestPassPurchaseAsync(request);
        }

        // R0001 is the route of the pass already on the card.
        Assert.Equal(ApiHandlers.ServiceWarning, (await Assert.ThrowsAsync<WebApiWarningException>(() => Change("R0001", 12_360, eRefundType.CreditCard))).ResultCode);
        // 12,000 is not the 12,360 the old pass is now worth.
        Assert.Equal(ApiHandlers.ServiceWarning, (await Assert.ThrowsAsync<WebApiWarningException>(() => Change("R0002", 12_000, eRefundType.CreditCard))).ResultCode);
        // The pass counts as paid by bank account, so its refund must go to a bank, and the test
        // name states the member has no account.
        app.Card.Pass!.PaidBy = "bankAccount";
        Assert.Equal(ApiHandlers.ServiceWarning, (await Assert.ThrowsAsync<WebApiWarningException>(() => Change("R0002", 12_360, eRefundType.BankAccount))).ResultCode);
        // This check comes last because the others need the pass. With no pass to change, the
        // refusal is an error in the header.
        app.Card.Pass = null;
        Assert.Equal(ApiHandlers.ServiceError, (await Change("R0002", 12_360, eRefundType.CreditCard)).Header.ResultCode);
        // None of the refused changes refunded or bought anything.
        Assert.Empty(app.Card.Refunds);
        Assert.Empty(app.Card.Purchases);
    }
}
