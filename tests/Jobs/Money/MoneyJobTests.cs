using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAEXVI;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Exceptions;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Charge;
using Suica.Model.MemberShips;
using Suica.Model.RegisterCreditCard;
using Suica.Model.SuicaNameChange;
using Suica.Model.SuicaOtherSettings;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.ViewExpress;
using Suica.ViewModel;
using Suica.ViewModel.ADSC_10;
using System.Reactive.Linq;
using Xunit;
using static Suica.Tests.Jobs.Money.MoneyApp;

namespace Suica.Tests.Jobs.Money;

/// <summary>J01-J06: each job through the session's own service over the real web API client and chip.</summary>
[Collection(Suica.Tests.Start.AppScreensCollection.Name)]
public class MoneyJobTests
{
    /// <summary>The business types of the card-management entry screens.</summary>
    private sealed class ManagementEntry : IBusinessTypeSelectable
    {
        public string SecurityCodeConfirmationForNecessity => "03";
        public string SecurityCodeConfirmationAfterInput => "13";
        public CheckCreditCardInfoDataRequest.Personal CreatePersonal(IPersonalEntity personalEntity) => personalEntity.ExportPersonal();
    }

    /// <param name="balance">The balance the card face shows (the server's when not given).</param>
    private static IChargeService ChargeOf(MoneyApp app, int amount, eSettlementInfoMode mode = eSettlementInfoMode.creditCard, int? balance = null)
    {
        var charge = app.App.Resolve<IChargeSessionProvider>().GetChargeService(true);
        // Without a balance, the face shows the server's balance. J01's second charge passes the
        // chip's balance so it starts from what the chip holds.
        charge.SelectedCardFaceInfoSubject.OnNext(new SuicaCardFaceInfo("マイSuica", balance ?? app.Card.Balance, IDm, Cid, new List<TicketFace>(),
            GetSuicaCardInfoResponse.eUnfinishedState.normal, GetSuicaCardInfoResponse.eCardCondition.available, eCreditCardType.VISA, 0, false));
        charge.SelectSettlementSubject.OnNext(mode);
        charge.ChargeAmountAndType.OnNext(new ChargeAmountAndType(amount, SelectableChargeType._1000));
        return charge;
    }

    [Fact]
    public async Task J01_Charge_ByTheRegisteredCard_RaisesTheBalanceOnTheChipAndTheServer_OnceTheChipWriteIsConfirmed()
    {
        using var app = await StartAsync();
        app.RegisterCreditCard();
        var charge = ChargeOf(app, 1000);

        // The check only vets the charge. The balance stays at the starting 1,000 until
        // ExecuteCharge runs.
        await charge.ExecuteCheckMode();
        Assert.Equal(1000, app.Card.Balance);
        var result = await charge.ExecuteCharge(false);

        // The 1,000 already on the card plus the 1,000 charged.
        Assert.Equal(2000, result.AfterChargeAmount);
        Assert.Equal((2000, 2000), (app.Card.Balance, await app.ChipBalance()));
        // The newest history record is this charge, holding its amount and the balance after it.
        var record = app.State.MoneyCardOf(app.Card).History.Last();
        Assert.Equal(("チャージ", 1000, 2000), (record.Type1, record.Amount, record.Balance));

        // The next charge starts from the balance the chip now holds, counted once.
        var second = await ChargeOf(app, 500, balance: await app.ChipBalance()).ExecuteCharge(false);
        // The chip's 2,000 plus 500.
        Assert.Equal((2500, 2500, 2500), (second!.AfterChargeAmount, app.Card.Balance, await app.ChipBalance()));
    }

    [Fact]
    public async Task Charge_IsRefused_PastTheBalanceLimit_OrWithNoCardToPayBy()
    {
        using var app = await StartAsync();

        // No card is registered yet, so the check is refused on the means of payment.
        var unpaid = await Assert.ThrowsAsync<WebApiWarningException>(() => ChargeOf(app, 1000).ExecuteCheckMode());
        Assert.Contains("クレジットカード", unpaid.ResultMessage);

        app.RegisterCreditCard();
        // 1,000 on the card plus 19,500 is 20,500, which is past the server's limit. The refused
        // check leaves the balance alone.
        var tooMuch = await Assert.ThrowsAsync<WebApiWarningException>(() => ChargeOf(app, 19500).ExecuteCheckMode());
        Assert.Contains("上限", tooMuch.ResultMessage);
        Assert.Equal(1000, app.Card.Balance);
    }

    [Fact]
    public async Task ChipWriteConfirmation_OfAProcessTheServerDidNotStart_IsAnError()
    {
        using var app = await StartAsync();
        var request = new CheckSSSResultProcessRequest();
        // The server never began process 4242 for this card.
        request.AddCard(IDm, Cid, 4242);

        // This refusal comes back in the response header, not as an exception.
        var response = await app.Api.CheckSSSResultProcessAsync(request);

        Assert.Equal("3300", response.Header.ResultCode);
    }

    [Fact]
    public async Task J02_AutoCharge_OffersTheServersAmounts_AndApplyingTurnsItOnWithTheChosenAmounts()
    {
        using var app = await StartAsync();
        app.RegisterCreditCard();
        var service = app.App.Resolve<ISuicaManageTopSessionProvider>().GetAutoChargeSettingService();

        // The offer must be read first because it fills AutoChargeJudgementList.
        await service.GetAChargeInfoObservable(IDm, Cid);
        // The server offers thresholds from 1,000 to 10,000 in steps of 1,000.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i * 1000), service.AutoChargeJudgementList);
        // Threshold 2,000 and amount 3,000, checked below on the server's stored card.
        await service.RequestAChargeApplyObservable(IDm, Cid, 2000, 3000);

        Assert.True(app.Card.AutoChargeStatus);
        var money = app.State.MoneyCardOf(app.Card);
        Assert.Equal((2000, 3000), (money.AutoChargeJudgementAmount, money.AutoChargeAmount));
    }

    [Fact]
    public async Task AutoCharge_NeedsARegisteredCard_AndCannotBeStoppedWhenOff()
    {
        using var app = await StartAsync();
        var service = app.App.Resolve<ISuicaManageTopSessionProvider>().GetAutoChargeSettingService();

        // No card is registered, so applying is refused.
        await Assert.ThrowsAsync<WebApiWarningException>(() => service.RequestAChargeApplyObservable(IDm, Cid, 2000, 3000));
        // Auto-charge is off, so stopping it is refused too. Neither call turns it on.
        await Assert.ThrowsAsync<WebApiWarningException>(() => service.RequestAChargeStopObservable(IDm, Cid));
        Assert.False(app.Card.AutoChargeStatus);
    }

    /// <summary>What the entry screens and the tokenizer push for a new card.</summary>
    private static void Enter(IRegisterCreditCardService service, string token, string securityCode)
    {
        service.InputCreditCardNumber.OnNext(token);
        service.CardPeriod.OnNext("203012");
        service.InputCreditHolderName.OnNext("TARO YAMADA");
        service.CardBrandType.OnNext("01");
        service.TokenVersion.OnNext("1");
        service.TokenedCreditCardNumber.OnNext(token);
        service.InputSecurityCode.OnNext(securityCode);
    }

    [Fact]
    public async Task J03_CreditCard_IsCheckedRegisteredAndDeleted_OnTheServer()
    {
        using var app = await StartAsync();
        var service = app.App.Resolve<ITopMenuSessionProvider>().GetRegisterCreditCardService(true);
        // Nothing is registered at the start, so the registered card reads null.
        await service.GetRegisteredCreditCards(IDm, Cid);
        Assert.Null(await service.RegisteredCreditCard.FirstAsync());

        // A one-time password must come back for the tokenizer before the card is entered.
        Assert.False(string.IsNullOrEmpty((await service.GetAuthInfoForTokenConvAsync()).CardList.Single().OneTimePassword));
        Enter(service, "5500000000000004", "123");
        // This check runs before the security-code check. For this card the server asks for the
        // code.
        var check = await service.CheckCreditCardWhenChargeAsync(IDm, Cid, new ManagementEntry());
        Assert.True(check.CardList.Single().RequireSecurityCode);
        await service.CheckSecurityCodeWhenChargeAsync(IDm, Cid, new ManagementEntry());
        await service.RegisterCreditCardAsync(IDm, Cid, false);

        // The server names the brand from the card number.
        Assert.Equal(("MASTER", "5500000000000004"), (app.State.CreditCardOf(app.Card)?.CardType, app.State.CreditCardOf(app.Card)?.CardNumber));
        // Once a card is registered, the service offers the auto-charge setting next.
        Assert.True(await service.AutoChargeSettingNotice.FirstAsync());

        // What the management screen reads before it opens the credit-card screen.
        var appState = app.App.Resolve<IAppStateService>();
        await appState.GetSuicaCardInfoAsync(false);
        await service.GetRegisteredCreditCards(IDm, Cid);
        // The change check must pass before deleting. It passes here because auto-charge is off.
        await service.CheckChangingAsync(IDm, Cid, "22");
        await service.DeleteCreditCardAsync(IDm, Cid);
        // Deleting clears both the stored card and the registered flag.
        Assert.Null(app.State.CreditCardOf(app.Card));
        Assert.False(app.Card.CreditCardRegistered);
        // The open credit-card screen keeps a card it can show; the cards read again hold none.
        Assert.NotNull(await service.RegisteredCreditCard.FirstAsync());
        Assert.Equal((false, null), (appState.CardList.Single().UserInfo.Status.CreditCardRegistered, appState.CardList.Single().UserInfo.CreditCard));
    }

    [Fact]
    public async Task CreditCard_AWrongSecurityCodeIsRefused_AndTheCardStaysWhileAutoChargePaysByIt()
    {
        using var app = await StartAsync();
        var service = app.App.Resolve<ITopMenuSessionProvider>().GetRegisterCreditCardService(true);
        Enter(service, "340000000000009", "123");
        // For this card number, "123" is refused by the security-code check.
        var refused = await Assert.ThrowsAsync<WebApiWarningException>(() => service.CheckSecurityCodeWhenChargeAsync(IDm, Cid, new ManagementEntry()));
        Assert.Contains("セキュリティコード", refused.ResultMessage);

        app.RegisterCreditCard();
        // Auto-charge pays by the registered card, so while it is on, both the change check and
        // the deletion are refused.
        app.Card.AutoChargeStatus = true;
        await Assert.ThrowsAsync<WebApiWarningException>(() => service.CheckChangingAsync(IDm, Cid, "22"));
        await Assert.ThrowsAsync<WebApiWarningException>(() => service.DeleteCreditCardAsync(IDm, Cid));
        Assert.NotNull(app.State.CreditCardOf(app.Card));
    }

    /// <summary>A 16-byte chip history block: terminal, process, date, entry and exit station, balance.</summary>
    private static string Block(byte terminal, byte process, DateTime date, ushort entry, ushort exit, int balance)
    {
        // The date packs the year since 2000 into the top 7 bits, the month into the next 4 and
        // the day into the low 5. For 2 April 2025 that is 25<<9 | 4<<5 | 2 = 12,930 = 0x3282.
        // Years outside 2000–2127 do not fit.
        var d = ((date.Year - 2000) << 9) | (date.Month << 5) | date.Day;
        // Station codes are written high byte first. The balance is written low byte first and
        // keeps only its low 16 bits, so 1,980 (0x07BC) becomes BC 07.
        return Convert.ToHexString(new byte[]
        {
            terminal, process, 0, 0, (byte)(d >> 8), (byte)d, (byte)(entry >> 8), (byte)entry, (byte)(exit >> 8), (byte)exit,
            (byte)balance, (byte)(balance >> 8), 0, 0, 1, 0,
        });
    }

    [Fact]
    public async Task J04_History_ListsTheChipsRidesReadOut_WithTheServersRecords_NewestFirst()
    {
        // The newer block comes first: a ride on 2 April after a block from 1 April.
        using var app = await StartAsync(
            Block(0x16, 0x01, new DateTime(2025, 4, 2), 0xE025, 0xE02A, 1980),
            Block(0x08, 0x02, new DateTime(2025, 4, 1), 0, 0, 2190));
        var service = app.App.Resolve<ITopMenuSessionProvider>().GetStoredFareHistoryService(true);

        await service.ProcessStoredFareHistory(IDm, Cid);

        var history = service.StoredFareHistoryList;
        // Two chip blocks plus the server's records.
        Assert.Equal(5, history.Count);
        var ride = history[0].Record;
        // -210 is the drop from the older block's 2,190 to 1,980. The stations are named from the
        // entry and exit codes.
        Assert.Equal(("運賃", "東京", "新宿", -210, 1980), (ride.Type1, ride.Place1, ride.Place2, ride.Amount, ride.Balance));
        Assert.Equal(("チャージ", null), (history[1].Record.Type1, history[1].Record.Amount));
        // A server record dated before both chip blocks sorts after them.
        Assert.Equal(new DateTime(2025, 3, 29, 18, 40, 0), history[2].Record.Date);
    }

    [Fact]
    public async Task J05_NameAndServiceSwitches_AreChangedOnTheServer()
    {
        using var app = await StartAsync();
        var manage = app.App.Resolve<ISuicaManageTopSessionProvider>();
        var names = manage.GetSuicaNameChangeService();
        // The card is taken from the service's current card, not from the IDm and Cid constants.
        var card = new { IDm = await names.CurrentSuicaNameChangeIDm.FirstAsync(), Cid = await names.CurrentSuicaNameChangeCid.FirstAsync() };

        Assert.True(await names.GetUserInfoDataObservable(new() { new GetUserInfoDataCard { IDm = card.IDm, Cid = card.Cid } }));
        Assert.Equal("マイSuica", names.CurrentSuicaCardName.Value);
        await names.UpdateUserInfoObservable(new() { new UpdateUserInfoCard { IDm = card.IDm, Cid = card.Cid, SuicaCardName = "通勤用" } });
        // The new name shows on the service only after the card info is read again.
        Assert.True(await names.GetSuicaCardInfoObservable(new() { new GetSuicaCardInfoCard { IDm = card.IDm, Cid = card.Cid } }));
        Assert.Equal(("通勤用", "通勤用"), (app.Card.SuicaCardName, names.CurrentSuicaCardName.Value));

        var settings = manage.GetSuicaOtherSettingsService();
        Assert.True(await settings.GetOtherSettingsInfoObservable(new() { new SuicaOtherSettingsCard { IDm = IDm, Cid = Cid } }));
        // The result code is returned rather than thrown, so it is checked for success.
        var code = await settings.RequestServInfoChgObservable(new()
        {
            new RequestServInfoChgCard { IDm = IDm, Cid = Cid, SfUsable = false, VoiceGuidance = false, ShinkansenBySF = true },
        });
        Assert.True(Suica.Model.Enum.BusinessResultCodeConstants.IsSuccessCode(code));
        var money = app.State.MoneyCardOf(app.Card);
        Assert.Equal((false, false, true), (money.SfUsable, money.VoiceGuidance, money.ShinkansenBySF));
        // The chip holds the switches too, so they read back as set.
        Assert.True(await settings.GetOtherSettingsInfoObservable(new() { new SuicaOtherSettingsCard { IDm = IDm, Cid = Cid } }));
        Assert.Equal((false, false, true), (settings.IsSfUsableEnabled.Value, settings.IsVoiceGuidanceEnabled.Value, settings.IsTouchDeGoShinkansenEnabled.Value));
    }

    [Fact]
    public async Task J05_ADesignChosenOnTheDesignScreen_IsSentAndTheCardTabShowsIt_OnceTheMainScreenHasStoredTheOfferedDesigns()
    {
        using var phone = await Suica.Tests.Start.ConsoleTests.Phone.LoginAsync();

        // The main screen's resume stores the designs NAIQCI01 offers, which the management screen checks for.
        await phone.Type("open SuicaMembershipInfoViewModel",
            "set SelectedSuicaCard SuicaCardFaceInfoList[0]", "run SuicaCard_ItemClick", "run SuicaDesignChangeButton_Click");
        Assert.IsType<SuicaDesignChangeViewModel>(phone.Runner.Current);
        await phone.Type("set LastSelectedSuicaIndex 1", "run btChange_Click", "answer NoticeChangeConfirm",
            "open SuicaMainViewModel", "open CardFaceViewModel");

        // The chosen design is stored on the server as the card's campaign code.
        Assert.Equal("CAMPAIGN02", phone.State.MoneyCardOf(phone.State.FindCardByIDm(IDm)!.Value.card).CampaignCode);
        var image = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "files", "cardface", "CAMPAIGN02.png"));
        // The card tab shows the design's image file byte for byte.
        Assert.Equal(image, Assert.IsType<CardFaceViewModel>(phone.Runner.Current).CardFaceImg);
    }

    [Fact]
    public async Task J06_ExpressEntry_IsAppliedForWithTheOwnBrandCard_AndCancelled()
    {
        using var app = await StartAsync();
        // The own-brand card is what makes the entry appliable below.
        app.RegisterCreditCard("4917240000000009", "VIEW");
        var service = app.App.Resolve<ISuicaManageTopSessionProvider>().GetViewExpressService();
        var cards = new List<ViewExpressCard> { new() { IDm = IDm, Cid = Cid } };

        await service.CheckViewExStateObservable(cards);
        Assert.True(service.ViewExStateInfo.Value.ViewExpressInfo.Appliable);
        Assert.True(await service.IsViewCard());
        await service.RegistViewExEntryObservable(new() { new ViewExpressPinCard { IDm = IDm, Cid = Cid, Pin = "1234" } });
        Assert.True(app.State.MoneyCardOf(app.Card).ViewExpressStatus);

        // Read again after the entry, the state now gives "applied" as its reason.
        await service.CheckViewExStateObservable(cards);
        Assert.Equal(CheckViewExStateResponse.eAppliableReason.applied, service.ViewExStateInfo.Value.ViewExpressInfo.AppliableReason);
        await service.RegistViewExCancelObservable(cards);
        Assert.False(app.State.MoneyCardOf(app.Card).ViewExpressStatus);
    }

    [Fact]
    public async Task ExpressEntry_NeedsTheOwnBrandCard_AndAFourDigitPin()
    {
        using var app = await StartAsync();
        app.RegisterCreditCard();
        var service = app.App.Resolve<ISuicaManageTopSessionProvider>().GetViewExpressService();

        // The default registered card is not the own brand, so entry is refused even with a valid
        // PIN.
        Assert.False(await service.IsViewCard());
        await Assert.ThrowsAsync<WebApiWarningException>(() => service.RegistViewExEntryObservable(new() { new ViewExpressPinCard { IDm = IDm, Cid = Cid, Pin = "1234" } }));
        app.RegisterCreditCard("4917240000000009", "VIEW");
        // With the own-brand card, a PIN containing a letter is still refused.
        await Assert.ThrowsAsync<WebApiWarningException>(() => service.RegistViewExEntryObservable(new() { new ViewExpressPinCard { IDm = IDm, Cid = Cid, Pin = "12a4" } }));
        Assert.False(app.State.MoneyCardOf(app.Card).ViewExpressStatus);
    }
}
