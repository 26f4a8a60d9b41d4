using System.Reactive.Linq;
using ApiServer;
using Suica.App;
using Suica.Model.Charge;
using Suica.Model.UseCaseSessionProviders;
using Suica.Start;
using Suica.ViewModel;
using Suica.ViewModel.ADSC_10;
using Suica.ViewModel.ADSC_12;
using Xunit;

namespace Suica.Tests.Start;

/// <summary>
/// The console's part of the phone, through its runner over the app as start/run.sh joins them:
/// each test starts at the splash and goes on with the lines a user types.
/// </summary>
[Collection(AppScreensCollection.Name)]
public class ConsoleTests
{
    /// <summary>The stand-in server, the app and the runner, logged in from the splash.</summary>
    internal sealed class Phone : IDisposable
    {
        /// <summary>
        /// Each phone loads its own copy of the seed, so changes never carry over between tests.
        /// </summary>
        public ServerState State { get; } = ApiServerLoginTests.SeedState();
        public StringWriter Screen { get; } = new();
        public SuicaApp App { get; }
        public ScreenRunner Runner { get; }
        private readonly ApiServerHost _server;

        /// <param name="wallet">The chip's wallet file (the shipped one when not given).</param>
        public Phone(Action<ServerState>? arrange, string? wallet = null)
        {
            // Arrange runs before the server starts, so the server serves the changed state.
            arrange?.Invoke(State);
            _server = ApiServerLoginTests.StartServer(State);
            // A new data folder per phone means the app starts with no state saved by another
            // test.
            var data = Directory.CreateTempSubdirectory("suica-data").FullName;
            if (wallet != null) File.WriteAllText(Path.Combine(data, "Wallet.json"), wallet);
            // The assets point the app at this phone's server.
            App = new SuicaApp(new SuicaAppOptions(StartChainTests.AssetsFor(_server.BaseUrl), data));
            Runner = new ScreenRunner(App.Resolve, new[] { typeof(SuicaApp).Assembly }, Screen) { Timeout = TimeSpan.FromSeconds(15), Launch = App.Launch };
            // Every test begins at the splash.
            Runner.Show(App.Start());
        }

        public static async Task<Phone> LoginAsync(Action<ServerState>? arrange = null)
        {
            var phone = new Phone(arrange);
            // LaunchView runs twice: once for onboarding, and again after it finishes to reach the
            // login screen.
            await phone.Type("run LaunchView", "run FinishOnboarding", "run LaunchView", "set MobileSuicaPassword Suica1234", "run MobileSuicaLogin_Click", "answer OnbordingInteraction");
            return phone;
        }

        public async Task Type(params string[] lines)
        {
            // Each line is awaited before the next one runs.
            foreach (var line in lines) await Runner.ExecuteAsync(line);
        }

        public void Dispose()
        {
            // The app is disposed before the server it talks to.
            App.Dispose();
            _server.Dispose();
        }
    }

    [Fact]
    public async Task ARowTheScreenLists_IsChosenByIndex_IntoAPropertyOfTheRowsBaseType()
    {
        using var phone = await Phone.LoginAsync();

        // LinkageCardList[1] picks the second row, which the screen lists as [1].
        await phone.Type("open SuicaMembershipInfoViewModel", "run MemberStoreSettingButton_Click", "set SelectedMemberStore LinkageCardList[1]",
            "run MemberStore_ItemClick", "answer ShowConfirmInteraction true");

        Assert.Contains("[1] {storeName=\"カフェ・ステーション\"", phone.Screen.ToString());
        // The confirmed removal leaves no store link on the server.
        Assert.Empty(phone.State.Pocket.StoreLinks);
    }

    [Fact]
    public async Task AMemberOfARow_IsSetAsATapOnTheRowSetsIt()
    {
        using var phone = await Phone.LoginAsync();

        // Setting Checked and then clicking the row is what a tap on the row does.
        await phone.Type("open TicketMenuDialogViewModel", "run Cmd_GreenTicketFavoriteSection_Click", "run DeleteButton_Click",
            "set FavoriteSectionList[0].Checked true", "run FavoriteSectionList_Click", "run Footer_RightButton_Click");

        Assert.IsType<DisplayFavoriteGreenTicketSectionViewModel>(phone.Runner.Current);
        // Deleting the checked section leaves the card with no favourites.
        Assert.Empty(phone.State.TicketsOf(phone.State.FindCardByIDm("0123456789ABCDEF")!.Value.card).FavoriteSections);
    }

    [Fact]
    public async Task AGreyedOutButton_IsRefused_UntilTheScreenEnablesIt()
    {
        // A newer article date means the member must agree again. The footer stays greyed out
        // until the text is scrolled to the end.
        using var phone = await Phone.LoginAsync(state => state.Data.Articles[0].UpdateDate = new DateTime(2025, 4, 1));

        await phone.Type("set SelectedItemIndex 0", "run Cmd_Adapter_ItemSelected", "run FooterButton_Click");
        Assert.Contains("! FooterButton_Click is disabled now (greyed out)", phone.Screen.ToString());
        // The greyed-out tap records no new agreement.
        Assert.NotEqual(new DateTime(2025, 4, 1), phone.State.Data.Members[0].AgreedArticles[1]);

        await phone.Type("run ScrollEnd", "run FooterButton_Click");
        Assert.Equal(new DateTime(2025, 4, 1), phone.State.Data.Members[0].AgreedArticles[1]);
    }

    [Fact]
    public async Task AScreensSubscriptionOnTheMainThread_RunsAfterItsConstructor()
    {
        using var phone = await Phone.LoginAsync();

        // The green ticket menu knows the card's last purchase, which the new-section screen's
        // constructor subscribes to on the main thread before it sets the fields the handler reads.
        await phone.Type("open TicketMenuDialogViewModel", "run Cmd_PurchaseNewGreenTicket_Click", "open BuyNewGreenTicketViewModel");

        Assert.IsType<BuyNewGreenTicketViewModel>(phone.Runner.Current);
        Assert.DoesNotContain("\n! ", phone.Screen.ToString());
    }

    [Fact]
    public async Task AnItemScreen_GetsTheItemChosenOnTheScreenThatAskedForIt_NotOnAClosedOne()
    {
        using var phone = await Phone.LoginAsync(state =>
        {
            state.Data.Articles[0].UpdateDate = new DateTime(2025, 4, 1);
            // Both articles need agreeing. The second is agreed first, then index 0 is chosen on
            // the list screen.
            state.Data.Articles.Add(new Article { ArticlesId = 2, ArticlesTitle = "個人情報の取扱い", UpdateDate = new DateTime(2025, 4, 1) });
        });

        await phone.Type("set SelectedItemIndex 1", "run Cmd_Adapter_ItemSelected", "run ScrollEnd", "run FooterButton_Click",
            "set SelectedItemIndex 0", "run Cmd_Adapter_ItemSelected");

        // The detail shown is the article chosen on the open list, not the one chosen on the
        // closed agreement screen.
        Assert.Equal(1, Assert.IsType<AgreementDetailViewModel>(phone.Runner.Current).AgreementInfoDetail.Id);
    }

    [Fact]
    public async Task TheCardCarouselsCell_IsTheCardAtTheSelectedPosition_AndItsChargeButtonChargesThatCard()
    {
        using var phone = await Phone.LoginAsync();

        await phone.Type("open SuicaMainViewModel", "open CardFaceViewModel", "run Cmd_RechargeButton_Click");

        // The recharge dialog waits as a pending interaction until it is answered.
        Assert.Equal("ShowRechargeDialog", Assert.Single(phone.Runner.Pending).Name);
        var card = await phone.App.Resolve<IChargeSessionProvider>().GetChargeService(false).SelectedCardFaceInfoSubject.FirstAsync();
        // Position 0 is the seeded card with its balance of 1000.
        Assert.Equal(("JE000000000000010123456789ABCDEF", 1000), (card.Cid, card.ChargedBalance));
        // While its dialog is asked for, the button's command still runs: it is greyed out.
        await phone.Type("run Cmd_RechargeButton_Click");
        Assert.Contains("! Cmd_RechargeButton_Click is disabled now (greyed out)", phone.Screen.ToString());
        // The dialog closes: the app's screens share one busy guard, which the waiting tap holds.
        await phone.Type("answer ShowRechargeDialog");
    }

    [Fact]
    public async Task J01_WorkTheAppGoesOnWithAfterAnAnsweredDialog_IsWaitedFor_AsARunCommandIs()
    {
        using var phone = await Phone.LoginAsync();

        await phone.Type("open SuicaMainViewModel", "open CardFaceViewModel", "run Cmd_RechargeButton_Click", "answer ShowRechargeDialog",
            "open RechargeDialogViewModel", "run Cmd_GetCurrentBalance", "run Yen2000ButtonClicked", "run GooglePayButtonClicked",
            "answer ExecuteChargeConfirmation true", "answer ShowChargeProgressDialog", "answer GooglePaymentInteraction wallet-token");

        // The charge (the chip's write takes seconds) has ended before the prompt comes back.
        Assert.Equal("DismissChargeProgressDialog", Assert.Single(phone.Runner.Pending).Name);
        // The seeded 1000 plus the 2000 charge gives 3000.
        Assert.Equal(3000, phone.State.FindCardByIDm("0123456789ABCDEF")!.Value.card.Balance);
        // The charge's dialogs close, so the busy guard the app's screens share is freed.
        await phone.Type("answer DismissChargeProgressDialog", "answer ExecuteChargeCompleteInteraction");
    }

    [Fact]
    public async Task J31_ADialogOpenedForAWaitingInteraction_RunsItsOwnButtons_ThenTheAskingScreenGoesOn()
    {
        using var phone = await Phone.LoginAsync();

        await phone.Type("open SuicaMembershipInfoViewModel", "run ChangePasswordButton_Click", "open ChangePasswordViewModel",
            "set BeforeText Suica1234", "set AfterText Changed789", "set ConfirmText Changed789", "run RightButton_Click",
            "answer ShowUpdateSuccessDialog", "answer SetUpdateSuccessResponse", "answer ShowUpdatePasswordDialogInteraction true");

        Assert.Equal("Changed789", phone.State.Data.Members[0].Password);
        // Every dialog the change opened has been answered.
        Assert.Empty(phone.Runner.Pending);
    }

    [Fact]
    public async Task J11_TheCardTappedInTheMemberMenu_IsManagedAndCancelled_AndTheAppGoesOnAtTheMainScreen()
    {
        using var phone = await Phone.LoginAsync();
        // This issues a second card, named カード2, so the member menu lists two.
        await phone.Type("open SuicaMembershipInfoViewModel", "run NewSuicaIssueButton_Click", "set IssueMode MySuica", "run FooterButton_Click",
            "set SuicaName カード2", "run FooterButton_Click", "set Mode Cancel", "run FooterButtonClick", "run OneThousandYen_Click", "run GPayButton_Click",
            "answer ChargeConfirmInteraction true", "answer GooglePaymentInteraction wallet-token", "answer IssueSuccessInteraction",
            "answer NotifyWalletAppSettingInteraction false");

        // The card tab shows the first card; the member menu's second is tapped.
        await phone.Type("open SuicaMainViewModel", "set SelectedSuicaCardFacePosition 0", "open SuicaMembershipInfoViewModel",
            "set SelectedSuicaCard SuicaCardFaceInfoList[1]", "run SuicaCard_ItemClick");
        // The screen shows the card tapped in the member menu, not the one on the card tab.
        Assert.Equal("カード2", Assert.IsType<SuicaManagementTopViewModel>(phone.Runner.Current).SuicaName);
        await phone.Type("run RefundSuicaButton_Click", "run GetQuitRefundCommand", "run FooterButton_Click",
            "run BankNameEditText_Click", "set UserInput みずなみ", "set SelectedBankInfo BankSearchResult[0]", "run DecideBankInfo", "answer AfterDecideBankInfoTransition", "back",
            "run BranchNameEditText_Click", "set UserInput 東京", "set SelectedBankInfo BankSearchResult[0]", "run DecideBankInfo", "answer AfterDecideBankInfoTransition", "back",
            "set AccountNumber 1234567", "set AccountLastName ヤマダ", "set AccountFirstName タロウ", "run CheckAccount",
            "run FooterMainButton_Click", "answer ShowDeleteSuicaCardConfirmDialog true", "answer ShowDeleteSuicaCardCompletedDialog");

        Assert.IsType<SuicaMainParentViewModel>(phone.Runner.Current);
        // After the cancel, only the seeded card is left on the chip.
        var left = await phone.App.Resolve<global::MFCCommonLibrary.Interfaces.IFelicaProvider>().GetAllCardList(false);
        Assert.Equal("JE000000000000010123456789ABCDEF", Assert.Single(left).CardInfo.Cid);
    }

    /// <summary>The card tab's pocket value 301 received, up to its completion screen.</summary>
    private static readonly string[] ReceivingPocketValue =
    {
        "open SuicaMembershipInfoViewModel", "set SelectedSuicaCard SuicaCardFaceInfoList[0]", "run SuicaCard_ItemClick",
        "run SuicaPocketArea_Click", "run AgreeButton_Click", "open SuicaPocketUnreceivedViewModel", "set SelectedItemIndex 0", "run ItemSelected",
        "run ReceiveButton_Click", "answer ShowConfirmPopupInteraction true",
    };

    [Fact]
    public async Task AReturnKey_GoesBackToTheScreenItNames()
    {
        using var phone = await Phone.LoginAsync();

        await phone.Type(ReceivingPocketValue);
        await phone.Type("run FooterBottomButtonClickCommand");

        // The return key names the screen the runner goes back to.
        Assert.Contains("-> StartReceiveSuicaPocket", phone.Screen.ToString());
        // The received value is no longer listed as unreceived.
        Assert.False(Assert.IsType<SuicaPocketUnreceivedViewModel>(phone.Runner.Current).IsExists);
    }

    [Fact]
    public async Task J09_APartnerStoreLink_IsAddedFromTheCompletionScreenOfAStoresPocketValue()
    {
        using var phone = await Phone.LoginAsync();

        await phone.Type(ReceivingPocketValue);
        await phone.Type("run FooterTopButton_Click", "run FooterTopButton_Click", "answer WebUrlInteraction");

        // The store's page gets the new link's ID, as the app hands the phone back to it.
        var link = phone.State.Pocket.StoreLinks.Single(l => l.LinkageName == "えきなかストア");
        // The page address carries the new link's transaction ID.
        Assert.Contains($"WebUrlInteraction(\"https://ekinaka-store.example.jp/suica/return?ID={link.TransactionID}\")", phone.Screen.ToString());
    }

    [Fact]
    public async Task J35_ACardNotOnThisPhone_IsARowToPickWithItsType_NotACancelledOne_AndWithNoneTheMemberIsTold()
    {
        using var phone = await Phone.LoginAsync();
        await phone.Type("open SuicaMembershipInfoViewModel", "run UnreceivedSuicaButton_Click");
        // With no other card, the member is told there is none to receive.
        Assert.Contains("この端末で受け取れるSuicaはありません。", phone.Screen.ToString());

        var cards = phone.State.Data.Members[0].Cards;
        cards.Add(new MemberCard { IDm = "0114AAAABBBBCCCC", Cid = "000000000000000000000000000000000114AAAABBBBCCCC", UserNumber = 20000002 });
        // One card is not on this phone and one is cancelled ("quit"). Only the first must become
        // a row.
        cards.Add(new MemberCard { IDm = "0114DDDDEEEEFFFF", Cid = "000000000000000000000000000000000114DDDDEEEEFFFF", UserNumber = 20000003, CardCondition = "quit" });
        await phone.Type("run UnreceivedSuicaButton_Click");

        var row = Assert.Single(Assert.IsType<SelectUnreceivedSuicaCardViewModel>(phone.Runner.Current).UnreceivedSuicaList.Items);
        Assert.Equal(("0114AAAABBBBCCCC", true, "1"), (row.IDm, row.Enabled, row.SuicaTypeCode));
    }

    [Fact]
    public async Task J28_ANewPhonesSignUp_GoesThroughTheCommonIdPageTheAppOpened_AndBackToTheAppsSignUpForm()
    {
        // An empty wallet starts the app at the first login screen.
        using var phone = new Phone(null, wallet: "[]");

        await phone.Type("run LaunchView", "run FinishOnboarding", "run LaunchView");
        Assert.IsType<FirstLoginViewModel>(phone.Runner.Current);
        // Browse follows the page that the app opened, which reopens the app with a link.
        await phone.Type("run RegisterButton_Click", "run EvdenexRegistButton_Click", "answer LaunchGoogleCustomTabs", "browse", "run LaunchView");

        Assert.Contains("-> the app opens with suica://launch?state=", phone.Screen.ToString());
        // The mail address comes from the common ID page.
        Assert.Equal("hanako@example.jp", Assert.IsType<RegisterMemberInfoViewModel>(phone.Runner.Current).MailAddress);
    }

    [Fact]
    public async Task J07_J08_AMerchantsLink_OpensTheItemItNames_OnTheCardChosen()
    {
        using var phone = await Phone.LoginAsync();

        // The link names pocket value 301, and the card is chosen from the payment card list.
        await phone.Type("launch suica://launch?suicaPocketID=301", "run LaunchView", "set SelectedCard UseForPaymentCardList[0]",
            "run SuicaCard_ItemClick", "run AgreeButton_Click");
        Assert.Equal(301, Assert.IsType<SuicaPocketUnreceivedDetailViewModel>(phone.Runner.Current).SuicaPocketID);

        await phone.Type("launch suica://launch?settlementID=401", "run LaunchView", "set SelectedCard UseForPaymentCardList[0]",
            "run SuicaCard_ItemClick");
        Assert.Equal(401, Assert.IsType<NetPaymentUnPaidDetailViewModel>(phone.Runner.Current).SettlementID);

        // The app saved its state as the link came, so the main screen does not show its onboarding again.
        await phone.Type("run ExecutePayment", "answer PaymentConfirm true", "run TransitionMainView");
        Assert.IsType<SuicaMainParentViewModel>(phone.Runner.Current);
        Assert.DoesNotContain(phone.Runner.Pending, p => p.Name == "OnbordingInteraction");
    }

    [Fact]
    public async Task APublicMethodTheViewCalls_RunsAsACommand()
    {
        // No login is needed to reach the diagnosis result screen.
        using var phone = new Phone(null);

        // TransitionLogin is a plain public method, yet run reaches it as it would a command.
        await phone.Type("open SuicaStatusDiagnosisResultsViewModel", "run TransitionLogin");

        Assert.IsType<FirstMembershipLoginViewModel>(phone.Runner.Current);
    }

    [Fact]
    public async Task J03_TheCardNumberPage_InTheWebView_TokenizesTheTypedNumber_ForTheSecurityCodeScreen()
    {
        using var phone = await Phone.LoginAsync();

        await phone.Type("open SuicaMembershipInfoViewModel", "set SelectedSuicaCard SuicaCardFaceInfoList[0]", "run SuicaCard_ItemClick",
            "run CreditCardSettingButton_Click", "set InputCreditCardNumber 4111111111111111", "set InputCreditHolderName TARO YAMADA",
            "set CreditCardExpiryMonthSelectedIndex 12", "run CreditCardExpiry_PullDownLeftItemSelected",
            "set CreditCardExpiryYearSelectedIndex 5", "run CreditCardExpiry_PullDownRightItemSelected", "run BtGoNext_Click",
            "open CreditCardNumberTokenizationViewModel", "browse TokenizationURL", "answer ToTokenedNumberInteraction");

        Assert.IsType<InputSecurityCodeWhenRegisterFromSuicaManagementViewModel>(phone.Runner.Current);
        var token = await phone.App.Resolve<ITopMenuSessionProvider>().GetRegisterCreditCardService(false).TokenedCreditCardNumber.FirstAsync();
        // The token keeps the first six and last four digits but differs from the typed number.
        Assert.Matches("^411111[0-9]{6}1111$", token);
        Assert.NotEqual("4111111111111111", token);
    }
}
