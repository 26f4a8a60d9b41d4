using System.Reactive.Linq;
using ApiServer;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.API.NAKALG;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NASRRI;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Exceptions;
using Suica.App;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.NetPayment;
using Suica.Model.SearchBank;
using Suica.Model.SuicaDelete;
using Suica.Model.UnReceivedCard;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.Utils;
using Xunit;

namespace Suica.Tests.Jobs.Pocket;

/// <summary>
/// The Pocket jobs (J07-J11, J35): the app built through SuicaApp against the stand-in server,
/// logged in as the seed member, each job run through the session's real services.
/// </summary>
[Collection(Suica.Tests.Start.AppScreensCollection.Name)]
public sealed class PocketJobTests : IDisposable
{
    /// <summary>
    /// Must name a card in the seeded state: ServerCard uses Single, so a mismatch throws instead
    /// of failing an assertion.
    /// </summary>
    internal const string IDm = "0123456789ABCDEF";
    internal const string Cid = "JE000000000000010123456789ABCDEF";

    private readonly ServerState _state;
    private readonly ApiServerHost _server;
    private readonly SuicaApp _app;

    /// <summary>
    /// Each test gets fresh seed state, its own server and a new temp data directory, so a balance
    /// changed by one test (1000 → 1500) never reaches another.
    /// </summary>
    public PocketJobTests()
    {
        _state = Suica.Tests.Start.ApiServerLoginTests.SeedState();
        _server = Suica.Tests.Start.ApiServerLoginTests.StartServer(_state);
        _app = new SuicaApp(new SuicaAppOptions(Path.Combine(AppContext.BaseDirectory, "Assets"),
            Directory.CreateTempSubdirectory("suica-data").FullName));
    }

    public void Dispose()
    {
        _app.Dispose();
        _server.Dispose();
    }

    /// <summary>
    /// Read live from the server state, so assertions made after a call see what the server now
    /// holds rather than what the app has cached.
    /// </summary>
    private MemberCard ServerCard => _state.Data.Members[0].Cards.Single(c => c.IDm == IDm);

    /// <summary>Logs the seed member in and reads the chip and the member's cards, as the start does.</summary>
    private async Task LoginAsync()
    {
        var webApi = _app.Resolve<IWebAPI>();
        // Pointed at this test's server before the first call, since every test starts its own on
        // its own address.
        webApi.BaseUrl = _server.BaseUrl + "api";
        var login = new LoginRequest();
        login.AddCard(IDm);
        login.SetSuicaPassword("Suica1234", false);
        await webApi.LoginAsync(login);
        // Loads the card list held by IAppStateService; J10 later reads its banners from there.
        await _app.Resolve<IAppStateService>().GetSuicaCardInfoAsync(true);
    }

    /// <summary>
    /// Fills every account input. The default number has seven digits, the length the server
    /// accepts; a five-digit one is refused in the last test.
    /// </summary>
    private static void EnterAccount(IBankSearchable account, string number = "1234567")
    {
        account.DecideBankInfo.OnNext(new BankInfo { Code = "0001", Name = "みずなみ銀行" });
        account.DecideBranchInfo.OnNext(new BankInfo { Code = "110", Name = "新宿支店" });
        account.SelectedAccountType.OnNext(1);
        account.InputAccountNumber.OnNext(number);
        account.InputAccountLastName.OnNext("ﾔﾏﾀﾞ");
        account.InputAccountFirstName.OnNext("ﾀﾛｳ");
    }

    [Fact]
    public async Task J07_ReceivingPocketValue_AddsItToTheBalance_AndMarksItReceived()
    {
        await LoginAsync();
        var pocket = _app.Resolve<ITopMenuSessionProvider>().GetReceiveSuicaPocketService(true);
        await pocket.InitializeAsync(IDm, Cid);
        await pocket.GetSuicaPocketInfoAsync();
        // The seed holds one unreceived pocket value (301) and one expired (302); index 0 below
        // selects 301.
        Assert.Equal(301, Assert.Single(pocket.UnreceivedListItems).SuicaPocketID);
        Assert.Equal(302, Assert.Single(pocket.ExpiredListItems).SuicaPocketID);

        pocket.SetSelectedSuicaPocketInfoIndex(0);
        await pocket.RequestSuicaPocketReceiveAsync();

        // 500 received onto the seed balance of 1000 gives 1,500, on both the app's value and the
        // server record.
        Assert.Equal(500, pocket.ChargePrice);
        Assert.Equal(1000 + 500, pocket.TransitBalance);
        Assert.Equal(1000 + 500, ServerCard.Balance);
        // Read again: the received value must have moved from the unreceived list to the received
        // list.
        await pocket.GetSuicaPocketInfoAsync();
        Assert.Empty(pocket.UnreceivedListItems);
        Assert.Equal(301, Assert.Single(pocket.ReceivedListItems).SuicaPocketID);
    }

    [Fact]
    public async Task J07_TheCardManagementScreen_ShowsTheBalanceWithTheValueReceived_OnReturn()
    {
        using var phone = await Suica.Tests.Start.ConsoleTests.Phone.LoginAsync();

        // Receives pocket value 301 through the screens, then backs out three screens to the
        // management top, which must show the new balance.
        await phone.Type("open SuicaMembershipInfoViewModel", "set SelectedSuicaCard SuicaCardFaceInfoList[0]", "run SuicaCard_ItemClick",
            "run SuicaPocketArea_Click", "run AgreeButton_Click", "open SuicaPocketUnreceivedViewModel", "set SelectedItemIndex 0", "run ItemSelected",
            "run ReceiveButton_Click", "answer ShowConfirmPopupInteraction true", "run FooterBottomButtonClickCommand", "back", "back", "back");

        // 1000 + 500, shown with a thousands separator and 円.
        Assert.Equal("1,500円", Assert.IsType<Suica.ViewModel.ADSC_10.SuicaManagementTopViewModel>(phone.Runner.Current).Balance);
    }

    [Fact]
    public async Task J07_ANoticeResultCode_LetsThePocketCallGoOn_WithOrWithoutAPopupToShowIt()
    {
        var helper = new WebAPIHelper();
        // A notice header must let the call complete instead of throwing, whether or not a popup
        // action is set.
        var notice = new CommonResponseHeader("1000", "MNASPPRI0001", "お知らせがあります。", null);

        // The app sets no popup action.
        await helper.ThrowIfErrorAsync(notice).WaitAsync(TimeSpan.FromSeconds(5));

        string? shown = null;
        // The action closes the popup itself, so the awaited call can finish; WaitAsync turns a
        // call that never finishes into a failure instead of a hang.
        helper.SetShowPopupAction(message => { shown = message; helper.NotifyPopupClosed(); });
        await helper.ThrowIfErrorAsync(notice).WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal("お知らせがあります。", shown);
    }

    [Fact]
    public async Task J08_PayingAnOrder_TakesItFromTheBalance_AndMarksItPaid_AndAnOrderAboveTheBalanceIsRefused()
    {
        await LoginAsync();
        var payment = _app.Resolve<ISuicaManageTopSessionProvider>().GetNetPaymentService(true);
        await payment.GetSfSettlementInfoAsync(new NetPaymentCard { IDm = IDm, Cid = Cid });
        // Both seed orders start unpaid.
        Assert.Equal(new int?[] { 401, 402 }, payment.NetPaymentUnpaidItem.Select(o => o.SettlementID));

        // 5000 is above the balance of 1000, so the server refuses order 402 with a warning and
        // takes nothing.
        payment.Price.OnNext(5000);
        var refused = await Assert.ThrowsAsync<WebApiWarningException>(() => payment.RequestSfSettlementAsync(new SettlementCard { IDm = IDm, Cid = Cid, SettlementID = 402 }));
        Assert.Equal(ApiHandlers.ServiceWarning, refused.ResultCode);

        // 880 fits: 1000 − 880 leaves 120 on the server record.
        payment.Price.OnNext(880);
        var response = await payment.RequestSfSettlementAsync(new SettlementCard { IDm = IDm, Cid = Cid, SettlementID = 401 });
        // The payment is confirmed by checking the process result under the business ID that the
        // request returned.
        var result = await payment.CheckSSSResultProcessAsync(IDm, Cid, response.CardList.Single().BusinessID);

        Assert.Equal(880, result.CardList.Single().SfSettlementCompleteInfo.Amount);
        Assert.Equal(1000 - 880, ServerCard.Balance);
        await payment.GetSfSettlementInfoAsync(new NetPaymentCard { IDm = IDm, Cid = Cid });
        Assert.Equal(401, Assert.Single(payment.NetPaymentPaidItem).SettlementID);
    }

    [Fact]
    public async Task J09_RemovingAPartnerStoreLink_TakesItOffTheServer()
    {
        await LoginAsync();
        var stores = _app.Resolve<ITopMenuSessionProvider>().GetMemberStoreService();
        Assert.Equal(BusinessResultCode.Succeeded, await stores.GetTransactionIDAsync(new() { (IDm, Cid) }));
        var link = Assert.Single(Assert.Single(stores.CardList).CoordinationInfoList!);

        Assert.Equal(BusinessResultCode.Succeeded, await stores.SetTransactionIDAsync(IDm, Cid, link.TransactionID));
        // A second removal of the same transaction ID must fail, because the link is already gone.
        Assert.NotEqual(BusinessResultCode.Succeeded, await stores.SetTransactionIDAsync(IDm, Cid, link.TransactionID));

        Assert.Empty(_state.Pocket.StoreLinks);
        await stores.GetTransactionIDAsync(new() { (IDm, Cid) });
        // With no links left, the list comes back null, not empty.
        Assert.Null(Assert.Single(stores.CardList).CoordinationInfoList);
    }

    [Fact]
    public async Task J10_TheOfferedBalanceRefund_GoesToTheCheckedBankAccount()
    {
        await LoginAsync();
        var refund = _app.Resolve<ITopMenuSessionProvider>().GetSFRefundManager(true);
        // The seed offers the whole balance of 1000 as a refund.
        Assert.True(await refund.GetSFRepayObservable());
        Assert.Equal(1000, (await refund.SfRepayInfo.FirstAsync()).RefundAmount);

        EnterAccount(refund);
        // The account is checked with the server before the repayment is registered.
        Assert.Equal(BusinessResultCode.Succeeded, await ((Suica.Model.SFRefund.SFRefundManager)refund).CheckAccountInput());
        Assert.True(await refund.RequestRepayRegisterObservable(RequestRepayRegistRequest.eRepaymentType.bankAccount));

        var repayment = Assert.Single(_state.Pocket.Repayments);
        Assert.Equal("bankAccount", repayment.RepaymentType);
        Assert.Equal("1234567", (string?)repayment.BankAccount?["accountNumber"]);
        // Answered: the cards are read again and the banner is gone, so no second answer can be sent.
        var banners = _app.Resolve<IAppStateService>().CardList.Single(c => c.Cid == Cid).BannerList ?? new();
        Assert.DoesNotContain(banners, b => b.NoticeContents == global::MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfRepayment);
        Assert.False(await refund.RequestRepayRegisterObservable(RequestRepayRegistRequest.eRepaymentType.none));
    }

    [Fact]
    public async Task J11_CancellingTheCard_RefundsTheBalanceLessTheFee_AndRemovesTheCard()
    {
        await LoginAsync();
        // The card chosen on the management top.
        var selected = _app.Resolve<ITopMenuSessionProvider>().GetMembershipMenuSelectedSuicaCardService();
        selected.SelectedSuicaIDm.OnNext(IDm);
        selected.SelectedSuicaCid.OnNext(Cid);
        var session = _app.Resolve<ISuicaManageTopSessionProvider>();
        var delete = session.GetSuicaDeleteService(true);
        var bank = (Suica.Model.RegisterBank.RegisterBankService)session.GetRegisterBankService(true);
        await delete.CheckQuitRefundUserStatusAsync(IDm, Cid);
        // LastSuicaFlg: this is the member's only card.
        Assert.True(delete.QuitRefundUserStatus.Value.UserInfoStatus.LastSuicaFlg);
        Assert.True(delete.QuitRefundUserStatus.Value.UserInfoStatus.HasSuicaPocket); // pocket value 301 is still waiting

        // A held green ticket adds a green refund to the quit info, and that refund goes to the
        // credit card.
        _state.TicketsOf(ServerCard).GreenTicket = new HeldGreenTicket { DepartureStation = "東京", ArrivalStation = "横浜", PurchaseDate = DateTime.Now, Fare = 750 };
        await delete.GetQuitRefundInfoAsync(new GetQuitRefundInfoCard { IDm = IDm, Cid = Cid, IcChipInfo = new() { SFBalance = 1000 } });
        Assert.Equal(1000, delete.RefundSfBalance.Value);
        Assert.Equal(eRefundType.CreditCard, delete.GetQuitRefundInfo.Value.GreenRefundInfo.Contents.RefundType);
        var sf = delete.GetQuitRefundInfo.Value.SfRefundInfo.Contents;
        // The balance of 1000 less the 220 fee leaves 780.
        Assert.Equal((220, 780), (sf.RefundFee, sf.RefundAmount));
        // The card's pass (19,380 yen for 3 months, in its first month) is refunded by J18's rule.
        var pass = delete.GetQuitRefundInfo.Value.PassRefundInfo.Contents;
        Assert.Equal((220, 12360), (pass.RefundFee, pass.RefundAmount));

        EnterAccount(bank);
        Assert.Equal(BusinessResultCode.Succeeded, await bank.CheckAccountInput());
        // The bank account is sent again inside the quit request itself.
        var quit = await delete.RequestQuitRefundInfoAsync(new RequestQuitRefundInfoCard
        {
            IDm = IDm,
            Cid = Cid,
            IcChipInfo = new() { SFBalance = 1000 },
            BankAccount = new() { BankCode = "0001", BranchCode = "110", AccountType = 1, AccountNumber = "1234567", AccountLastName = "ﾔﾏﾀﾞ" },
        });
        var chip = _app.Resolve<IFelicaProvider>();
        var webApi = _app.Resolve<IWebAPI>();
        var access = quit.CardList.Single();
        // The chip applies the linkage data, after which its balance must read 0.
        await chip.CardAccess(Cid, access.LinkageData);
        Assert.Equal(0M, (await chip.GetCardProperties(new List<string> { Cid })).Single().TransitBalance);
        var check = new global::MobileSuicaNGAPI.API.NACMSB.CheckSSSResultProcessRequest();
        check.AddCard(IDm, Cid, access.BusinessID);
        // The server must confirm the process before the card can be deleted. The last test shows
        // that a delete without this step is refused.
        Assert.Equal(ApiHandlers.Succeeded, (await webApi.CheckSSSResultProcessAsync(check)).Header.ResultCode);
        var deleteCard = new global::MobileSuicaNGAPI.API.NAVASP.DeleteCardRequest();
        deleteCard.AddCard(IDm);
        var deleted = await webApi.DeleteCardAsync(deleteCard);
        // The chip deletes the card using the linkage data from the delete response.
        await chip.CardDelete(Cid, deleted.IssueData.LinkageData);

        Assert.Empty(await chip.GetAllCardList(false));
        Assert.Empty(_state.Data.Members[0].Cards);
        var refund = Assert.Single(_state.Pocket.QuitRefunds);
        Assert.True(refund.Done);
        Assert.Equal(780, refund.RefundAmount);
        Assert.NotNull(Assert.Single(_state.Pocket.Repayments).RepaymentType); // the cancel closed the balance-refund offer
        Assert.Null(_state.PassesOf(IDm).Pass);
        // The pass refund of 12,360 is recorded and completed, and the pass itself is gone.
        Assert.Equal((12360, true), (Assert.Single(_state.PassesOf(IDm).Refunds).RefundAmount, _state.PassesOf(IDm).Refunds[0].Completed));
    }

    [Fact]
    public async Task J35_ACardNeverReceived_IsCancelledWithItsBalanceRefundedToTheAccount()
    {
        // A second card holding 3000, added before login so that the card list read includes it.
        var unreceived = new MemberCard { IDm = "0114AAAABBBBCCCC", Cid = "000000000000000000000000000000000114AAAABBBBCCCC", UserNumber = 20000002, Balance = 3000 };
        _state.Data.Members[0].Cards.Add(unreceived);
        // It shares the seed card's pass, so the same 12,360 pass refund applies.
        _state.PassesOf(unreceived.IDm).Pass = _state.PassesOf(IDm).Pass;
        // The seed balance-refund offer is moved to this card, and the cancel must answer it.
        _state.Pocket.Repayments[0].IDm = unreceived.IDm;
        await LoginAsync();
        var service = _app.Resolve<ITopMenuSessionProvider>().GetDeleteUnreceivedSuicaCardService(true);

        await service.GetQuitRefundInfoUploadAsync(unreceived.IDm, unreceived.Cid);
        Assert.True((await service.RefundCardUserInfoStatus.FirstAsync()).BankAccountInput);
        // 3000 less the 220 fee gives 2780.
        Assert.Equal(2780, (await service.RefundCardSfRefundInfo.FirstAsync()).Contents.RefundAmount);
        Assert.True(await service.IsShowSfRefund.FirstAsync());
        Assert.Equal(12360, (await service.RefundCardPassRefundInfo.FirstAsync()).Contents.RefundAmount);

        EnterAccount(service);
        Assert.Equal(BusinessResultCode.Succeeded, await service.RequestQuitRefundInfoUpload());
        // The flow's screens, open until the completion dialog closes, still read what they show.
        Assert.NotNull(await service.RefundCardUserInfoStatus.FirstAsync());

        Assert.Equal("quit", unreceived.CardCondition);
        var refund = Assert.Single(_state.Pocket.QuitRefunds);
        Assert.Equal((2780, "0001"), (refund.RefundAmount, (string?)refund.BankAccount?["bankCode"]));
        // The seed card's 1000 stays untouched by the other card's cancel.
        Assert.Equal(1000, ServerCard.Balance);
        Assert.Equal(12360, Assert.Single(_state.PassesOf(unreceived.IDm).Refunds).RefundAmount);
        Assert.NotNull(_state.Pocket.Repayments[0].RepaymentType);
    }

    [Fact]
    public async Task TheServerRefuses_ValueAboveTheCardLimit_AWrongAccountNumber_AnUnknownResult_AndDeletingACardNotCancelled()
    {
        await LoginAsync();
        var webApi = _app.Resolve<IWebAPI>();

        var receive = new global::MobileSuicaNGAPI.API.NASPPR.RequestSuicaPocketReceiveRequest();
        // 19,800 on top of the card's 1000 is above the card limit.
        receive.AddCard(IDm, Cid, 301, 19_800);
        Assert.Equal(ApiHandlers.ServiceWarning, (await Assert.ThrowsAsync<WebApiWarningException>(() => webApi.RequestSuicaPocketReceiveAsync(receive))).ResultCode);

        var account = new CheckAccountInputRequest();
        // Five digits, where the server's message asks for seven.
        account.SetBankAccount(IDm, Cid, new CheckAccountInputRequest.BankAccount { AccountType = 1, AccountNumber = "12345", AccountLastName = "ﾔﾏﾀﾞ" });
        var wrong = await Assert.ThrowsAsync<WebApiWarningException>(() => webApi.CheckAccountInputAsync(account));
        Assert.Contains("7桁", wrong.ResultMessage);

        var check = new global::MobileSuicaNGAPI.API.NACMSB.CheckSSSResultProcessRequest();
        // Business ID 1 names no known process, so the failure comes back in the header rather
        // than as an exception.
        check.AddCard(IDm, Cid, 1);
        Assert.Equal(ApiHandlers.ServiceError, (await webApi.CheckSSSResultProcessAsync(check)).Header.ResultCode);

        // The card was never cancelled, so the delete is refused and the member keeps the card.
        var deleteCard = new global::MobileSuicaNGAPI.API.NAVASP.DeleteCardRequest();
        deleteCard.AddCard(IDm);
        Assert.Equal(ApiHandlers.ServiceError, (await webApi.DeleteCardAsync(deleteCard)).Header.ResultCode);
        Assert.Single(_state.Data.Members[0].Cards);
    }
}
