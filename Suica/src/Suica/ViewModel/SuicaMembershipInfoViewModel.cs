/*
 * Builds the state behind the membership menu screen in ReactiveUI. It turns the shared card list
 * into a filtered list of card-face records for display, and keeps the menu visibility flags in
 * step with the shared app state. It also wires every menu button to a command. A command either
 * navigates straight away, fetches data in the background and navigates only on success, or hands
 * a URL from the text resource provider to the view. All card data comes from _appStateService,
 * where CardList, SuicaCardInfoList and SuicaPassProperties are matched by Cid. Logout can set
 * InAppBrowserLaunchFlag, which Con_IsMembershipLogin later reads and clears before returning to
 * the splash screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reactive.Disposables;
using DynamicData;
using DynamicData.Binding;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Constants;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.ChangeMembership;
using Suica.Model.Constants;
using Suica.Model.Enum;
using Suica.Model.LaunchApplication;
using Suica.Model.TextResourceProvider;
using Suica.Model.UnReceivedCard;
using Suica.Model.Utils;
using Suica.Model.MemberStoreService;

using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.Evdenex;
using MobileSuicaNGAPI.Client;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using static MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse;

namespace Suica.ViewModel
{
    /// <summary>
    /// Members used here but not declared, such as _appStateService, _disposeBag,
    /// CreateMSAsyncCommand, CreateMSCommand, ExecuteBackGroundTask, Transition, GoSplash and
    /// LaunchGoogleCustomTabs, come from SuicaBaseViewModel.
    /// </summary>
    public class SuicaMembershipInfoViewModel : SuicaBaseViewModel
    {
        private readonly IFelicaProvider _felicaProvider;
        public ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Card> CardList => _appStateService.CardList;
        public ReadOnlyObservableCollection<MFCCommonLibrary.Models.CardProperty> SuicaPassProperties => _appStateService.SuicaPassProperties;
        /// <summary>
        /// Each read builds a new pipeline that maps every SE info value to true only when SeType
        /// equals "00". Publish().RefCount() shares one upstream subscription only among
        /// subscribers of that same instance. The constructor reads this property once to feed
        /// IsFaver.
        /// </summary>
        public IObservable<bool> IsFaverObservable { get=> _felicaProvider.GetSeInfo().Select(s => string.Equals(s.SeType, "00")).Publish().RefCount(); }
        /// <summary>
        /// Assigned once in the constructor from CardList through a DynamicData pipeline, so it
        /// updates as cards are added to or removed from CardList.
        /// </summary>
        public IObservableList<SuicaCardFaceInfo> SuicaCardFaceInfoList { get; }
        private readonly ITopMenuSessionProvider _topMenuSessionProvider;
        private readonly ITextResourceProvider _textResourceProvider;
        private readonly IWebAPI _webAPI;
        private readonly IEvdenexService _evdenexService;
        private readonly ILaunchAppService _launchAppService;

        // _currentCardのプロパティ用フィールド
        private ObservableAsPropertyHelper<string> _currentCid;

        /// <summary>
        /// Holds the latest value pushed by CurrentSuicaCardCidSubject through the helper created
        /// in the constructor.
        /// </summary>
        public string CurrentCid { get => _currentCid.Value;}
        /// <summary>
        /// The view answers this prompt with a bool; in ChangePasswordButton_ClickImpl a true
        /// answer triggers a reload of card info.
        /// </summary>
        public Interaction<Unit, bool> ShowUpdatePasswordDialogInteraction { get; } = new Interaction<Unit, bool>();
        /// <summary>
        /// Set by LogoutButton_ClickImpl only on the external logout path, then read and cleared by
        /// Con_IsMembershipLogin.
        /// </summary>
        private bool InAppBrowserLaunchFlag;
        public ReactiveCommand<Unit, Unit> SuicaCard_ItemClick { get; private set; }
        public ReactiveCommand<Unit, Unit> NewSuicaIssueButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> ChangeMemberInfoButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> ChamgeMailSendSettingButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> MemberStoreSettingButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UnreceivedSuicaButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> ChangePasswordButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> TutorialButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> ChangeLoginMethodButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> CardKeepingButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> MainCardSettingButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> LogoutButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UserPolicyButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> AppInfoButton_Click { get; private set; }
        /// <summary>
        /// Every link command hands its URL to the view through this interaction; the view decides
        /// how to open it.
        /// </summary>
        public Interaction<string, Unit> WebUrlInteraction { get; } = new Interaction<string, Unit>();
        public Interaction<Unit, bool> NotifyWalletAppSettingInteraction = new Interaction<Unit, bool>();
        public ReactiveCommand<Unit, Unit> UsefulLink1Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UsefulLink2Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UsefulLink3Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UsefulLink4Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UsefulLink5Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UsefulLink6Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UsefulLink7Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UsefulLink8Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UsefulLink9Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> UsefulLink10Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> InfoLink1Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> InfoLink2Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> InfoLink3Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> InfoLink4Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> InfoLink5Button_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> InfoLink6Button_Click { get; private set; }
        // AKJ-F005 QR支払い機能対応
        public Interaction<Unit, bool> ChangePasswordClicked { get; } = new Interaction<Unit, bool>();
        /// <summary>
        /// Navigates directly, with no background work and no result check.
        /// </summary>
        public ReactiveCommand<Unit, Unit> BackToSelectRegisterCredit { get; private set; }
        public ReactiveCommand<Unit, Unit> GoSelectImportSuicaCard { get; private set; }
        /// <summary>
        /// Raised by NewSuicaIssueButton_ClickImpl instead of navigating when IsFaver is true.
        /// </summary>
        public Interaction<Unit, Unit> NewSuicaClickedWhenFaverInteraction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// Order matters here: services are stored first, because the list pipeline, the commands
        /// and the visibility updates below all read them or _appStateService during construction.
        /// </summary>
        public SuicaMembershipInfoViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IFelicaProvider felicaProvider,
            ITopMenuSessionProvider topMenuSessionProvider,
            ITextResourceProvider textResourceProvider,
            IWebAPI webAPI,
            ILaunchAppService launchAppService,
            IEvdenexService evdenexService
        ) : base(backgroundTaskService, appState)
        {
            _felicaProvider = felicaProvider;
            _launchAppService = launchAppService;
            _topMenuSessionProvider = topMenuSessionProvider;
            _textResourceProvider = textResourceProvider;
            _webAPI = webAPI;
            _launchAppService = launchAppService;
            _evdenexService = evdenexService;

            // _currentCardのプロパティをバインドする
            _currentCid = _appStateService.CurrentSuicaCardCidSubject
                            .ToProperty(this, vm => vm.CurrentCid).DisposeWith(_disposeBag);

            // ObservableCollection<T>をIReadOnlyCollection<T> IObservableListに変換
            SuicaCardFaceInfoList
                = CardList
                .ToObservableChangeSet()
                .Filter(c => _appStateService.SuicaCardInfoList
                    .FirstOrDefault(card => card.CardInfo.Cid == c.Cid)?.CardInfo.CardStatus != MfCardStatus.STATUS_DELETED
                    && _appStateService.SuicaCardInfoList.FirstOrDefault(card => card.CardInfo.Cid == c.Cid)?.CardInfo.CardStatus != MfCardStatus.STATUS_LOST
                )
                .Transform(c =>
                {
                    // カード情報チェック ADSC-F001-TIC-020-01角
                    var state = c.UnfinishedState.GetValueOrDefault();
                    // A card without a CardCondition is treated as available.
                    var cardCondition = c.CardCondition ?? eCardCondition.available;
                    // Balance comes from the SuicaPassProperties entry with the same Cid; with no
                    // entry or a null balance it is 0, then cast to int.
                    int transitBalance = (int)(SuicaPassProperties.FirstOrDefault(spp => spp.Cid == c.Cid)?.TransitBalance ?? 0);
                    // グリーン購入情報取得
                    var greenSalesInfo = _appStateService.SuicaPassProperties
                    .FirstOrDefault(property => property.Cid == c?.Cid)
                    ?.GreenSaleInfo;
                    // Card type and masked number are taken from the linked credit card, if the
                    // user has one.
                    var cardType = c.UserInfo?.CreditCard?.CardType;
                    // The masked number is built only when the card number is non-empty and a card
                    // type is set; for example, CardNumber "1234" gives "**** 1234". Otherwise it
                    // stays null.
                    var lastFourDigits = (!string.IsNullOrEmpty(c.UserInfo?.CreditCard?.CardNumber) && c.UserInfo?.CreditCard?.CardType != null) ? "**** " + c.UserInfo.CreditCard.CardNumber : null;
                    // A card with no SuicaCardInfoList entry is shown as ACTIVE; DELETED and LOST
                    // cards never reach here because of the filter above.
                    var status = _appStateService.SuicaCardInfoList
                    .FirstOrDefault(status => status.CardInfo.Cid == c.Cid)
                    ?.CardInfo.CardStatus ?? MfCardStatus.STATUS_ACTIVE;

                    // With no matching pass property, the card is shown as not in nega state.
                    bool isNegaState = _appStateService.SuicaPassProperties.FirstOrDefault(property => property.Cid == c.Cid)?.NegaState ?? false;
                    bool isDefaultCard = false;
                    // The default card is the first SuicaCardInfoList entry at CardPosition 0.
                    // When no entry has position 0, no card is marked default.
                    var defaultCard = _appStateService.SuicaCardInfoList.FirstOrDefault(sci => sci.CardInfo.CardPosition == 0);
                    if (defaultCard != null)
                    {
                        isDefaultCard = c.Cid == defaultCard.CardInfo.Cid;
                    }

                    // A missing card face or campaign code becomes an empty string rather than
                    // null.
                    var displayCampaignCode = c.CardFaceInfo?.DisplayCampaignCode ?? "";

                    // The display name passes through TextUtil.ReplaceBackSlashToYen, and the
                    // fixed fallback name is used when that result is null.
                    return new SuicaCardFaceInfo(TextUtil.ReplaceBackSlashToYen(c.UserInfo?.Group?.SuicaCardName) ?? "名称未設定のSuica", transitBalance, c.IDm, c.Cid, c.GetTicketFaces(greenSalesInfo), state, cardCondition, cardType, status, isNegaState, lastFourDigits, isDefaultCard, displayCampaignCode);
                },
                false)
                .AsObservableList();
            // Each command wraps one of the private *_ClickImpl methods below, so clicks run the
            // async work through the base class's command factory.
            SuicaCard_ItemClick = CreateMSAsyncCommand(SuicaCard_ItemClickImpl);
            NewSuicaIssueButton_Click = CreateMSAsyncCommand(NewSuicaIssueButton_ClickImpl);
            ChangeMemberInfoButton_Click = CreateMSAsyncCommand(ChangeMemberInfoButton_ClickImpl);
            ChamgeMailSendSettingButton_Click = CreateMSAsyncCommand(ChamgeMailSendSettingButton_ClickImpl);
            MemberStoreSettingButton_Click = CreateMSAsyncCommand(MemberStoreSettingButton_ClickImpl);
            UnreceivedSuicaButton_Click = CreateMSAsyncCommand(UnreceivedSuicaButton_ClickImpl);
            ChangePasswordButton_Click = CreateMSAsyncCommand(ChangePasswordButton_ClickImpl);
            TutorialButton_Click = CreateMSAsyncCommand(TutorialButton_ClickImpl);
            ChangeLoginMethodButton_Click = CreateMSAsyncCommand(ChangeLoginMethodButton_ClickImpl);
            CardKeepingButton_Click = CreateMSAsyncCommand(CardKeepingButton_ClickImpl);
            MainCardSettingButton_Click = CreateMSAsyncCommand(MainCardSettingButton_ClickImpl);
            LogoutButton_Click = CreateMSAsyncCommand(LogoutButton_ClickImpl);
            UserPolicyButton_Click = CreateMSAsyncCommand(UserPolicyButton_ClickImpl);
            AppInfoButton_Click = CreateMSAsyncCommand(AppInfoButton_ClickImpl);

            // Navigates directly, with no background work.
            BackToSelectRegisterCredit = CreateMSCommand(() =>
            {
                Transition<SelectRegisterCreditCardViewModel>();
            });

            GoSelectImportSuicaCard = CreateMSCommand(() =>
            {
                Transition<SelectImportSuicaCardViewModel>();
            });

            // IsFaver reads false until GetSeInfo first emits, so an early tap on the new-issue
            // button takes the non-Faver path.
            _isFaver = IsFaverObservable.ToProperty(this, vm => vm.IsFaver).DisposeWith(_disposeBag);

            UsefulLink1Button_Click = CreateMSAsyncCommand(UsefulLink1Button_ClickImpl);
            UsefulLink2Button_Click = CreateMSAsyncCommand(UsefulLink2Button_ClickImpl);
            UsefulLink3Button_Click = CreateMSAsyncCommand(UsefulLink3Button_ClickImpl);
            UsefulLink4Button_Click = CreateMSAsyncCommand(UsefulLink4Button_ClickImpl);
            UsefulLink5Button_Click = CreateMSAsyncCommand(UsefulLink5Button_ClickImpl);
            UsefulLink6Button_Click = CreateMSAsyncCommand(UsefulLink6Button_ClickImpl);
            UsefulLink7Button_Click = CreateMSAsyncCommand(UsefulLink7Button_ClickImpl);
            UsefulLink8Button_Click = CreateMSAsyncCommand(UsefulLink8Button_ClickImpl);
            UsefulLink9Button_Click = CreateMSAsyncCommand(UsefulLink9Button_ClickImpl);
            UsefulLink10Button_Click = CreateMSAsyncCommand(UsefulLink10Button_ClickImpl);

            InfoLink1Button_Click = CreateMSAsyncCommand(InfoLink1Button_ClickImpl);
            InfoLink2Button_Click = CreateMSAsyncCommand(InfoLink2Button_ClickImpl);
            InfoLink3Button_Click = CreateMSAsyncCommand(InfoLink3Button_ClickImpl);
            InfoLink4Button_Click = CreateMSAsyncCommand(InfoLink4Button_ClickImpl);
            InfoLink5Button_Click = CreateMSAsyncCommand(InfoLink5Button_ClickImpl);
            InfoLink6Button_Click = CreateMSAsyncCommand(InfoLink6Button_ClickImpl);

            // Computed once now so the bound flags are right on first display, then again after
            // each completed card info fetch. The recomputation runs on the main thread because
            // the setters raise change notifications for the view.
            UpdateMenuVisibility();
            _appStateService.GetSuicaCardInfoCompletedObservable
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ =>
                {
                    UpdateMenuVisibility();
                 } ).DisposeWith(_disposeBag);

            // Same pattern for the member store menu: an initial evaluation, then one after each
            // completed card info fetch.
            UpdateMenuMemberStoreSettingVisibility();
            _appStateService.GetSuicaCardInfoCompletedObservable
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ =>
                {
                    UpdateMenuMemberStoreSettingVisibility();
                } ).DisposeWith(_disposeBag);

            // Copies the launch parameter once, straight into the field, so no change notification
            // fires and later changes to LaunchViewParam are not seen here.
            _cardAddDeterFlag = _launchAppService.LaunchViewParam.CardAddDeterFlag;
        }

        // 以下、xamlからアクセスするプロパティ
        private string _maskedCardNumber;
        /// <summary>
        /// Plain bindable properties; RaiseAndSetIfChanged notifies only when the value actually
        /// changes.
        /// </summary>
        public string MaskedCardNumber { get => _maskedCardNumber; set => this.RaiseAndSetIfChanged(ref _maskedCardNumber, value); }
        private string _cardExpiredDate;
        public string CardExpiredDate { get => _cardExpiredDate; set => this.RaiseAndSetIfChanged(ref _cardExpiredDate, value); }
        private SuicaCardFaceInfo _suicaCardFaceInfo;
        /// <summary>
        /// Backed by _suicaCardFaceInfo, which SuicaCard_ItemClickImpl reads directly, so the view
        /// must set this before that command runs.
        /// </summary>
        public SuicaCardFaceInfo SelectedSuicaCard { get => _suicaCardFaceInfo; set => this.RaiseAndSetIfChanged(ref _suicaCardFaceInfo, value); }

        // メニュー表示フラグ
        private bool _menuCardStatus_Visibility;
        /// <summary>
        /// Set by UpdateMenuVisibility: true when at least one card passes its three lookups.
        /// </summary>
        public bool MenuCardStatus_Visibility { get => _menuCardStatus_Visibility; set => this.RaiseAndSetIfChanged(ref _menuCardStatus_Visibility, value); }
        private bool _menuCardStatusPattern1Enabled;
        /// <summary>
        /// True only when a card that passes those lookups also has CardCondition available.
        /// </summary>
        public bool MenuCardStatusPattern1Enabled { get => _menuCardStatusPattern1Enabled; set => this.RaiseAndSetIfChanged(ref _menuCardStatusPattern1Enabled, value); }
        private eUnfinishedState _menuCardStatus_UnfinishState;
        /// <summary>
        /// Ends as unfinished if any qualifying card is unfinished; otherwise it takes the state of
        /// the last qualifying card in sfDownload or useDateRenew, and otherwise stays normal.
        /// </summary>
        public eUnfinishedState MenuCardStatus_UnfinishState { get => _menuCardStatus_UnfinishState; set => this.RaiseAndSetIfChanged(ref _menuCardStatus_UnfinishState, value); }

        private bool _menuMemberStore_Visibility;
        /// <summary>
        /// Set by UpdateMenuMemberStoreSettingVisibility.
        /// </summary>
        public bool MenuMemberStore_Visibility { get => _menuMemberStore_Visibility; set => this.RaiseAndSetIfChanged(ref _menuMemberStore_Visibility, value); }

        // カード卒倒打ち抑止フラグ
        private bool _cardAddDeterFlag;
        /// <summary>
        /// Starts from LaunchViewParam.CardAddDeterFlag; the view can still set it afterwards.
        /// </summary>
        public bool CardAddDeterFlag { get => _cardAddDeterFlag; set => this.RaiseAndSetIfChanged(ref _cardAddDeterFlag, value); }

        // フェイバー機能のON/OFFに基づいてフェイバー表示を切り替えるために使用
        private ObservableAsPropertyHelper<bool> _isFaver;
        /// <summary>
        /// Backed by the helper bound to IsFaverObservable in the constructor.
        /// </summary>
        public bool IsFaver { get => _isFaver.Value; }

        /// <summary>
        /// かざすだけ簡単移行コード発行URL(1)(開発者向け情報)
        /// </summary>
        public string ReturnUrlLink1
        {
            // Like every link getter below, this queries the text resource provider on each read.
            // The click handlers read it twice: once for the null check and once for the handoff.
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link9");
        }

        /// <summary>
        /// かざすだけ簡単移行コード発行URL(2)(開発者向け情報)
        /// </summary>
        public string ReturnUrlLink2
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link10");
        }

        /// <summary>
        /// かざすだけ簡単移行コード発行URL(3)(開発者向け情報)
        /// </summary>
        public string ReturnUrlLink3
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link11");
        }

        /// <summary>
        /// かざすだけ簡単移行コード発行URL(4)(開発者向け情報)
        /// </summary>
        public string ReturnUrlLink4
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link12");
        }

        /// <summary>
        /// かざすだけ簡単移行コード発行URL(5)((開発者向け情報)
        /// </summary>
        public string ReturnUrlLink5
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link13");
        }

        /// <summary>
        /// かざすだけ簡単移行コード発行URL(6)(開発者向け情報)
        /// </summary>
        public string ReturnUrlLink6
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link14");
        }

        /// <summary>
        /// かざすだけ簡単移行コード発行URL(7)(開発者向け情報)
        /// </summary>
        public string ReturnUrlLink7
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link15");
        }

        /// <summary>
        /// かざすだけ簡単移行コード発行URL(8)(開発者向け情報)
        /// </summary>
        public string ReturnUrlLink8
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link16");
        }

        /// <summary>
        /// かざすだけ簡単移行コード発行URL(9)(開発者向け情報)
        /// </summary>
        public string ReturnUrlLink9
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link17");
        }

        /// <summary>
        /// かざすだけ簡単移行コード発行URL(10)(開発者向け情報)
        /// </summary>
        public string ReturnUrlLink10
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link18");
        }

        /// <summary>
        /// ADSC-F001-STP-070 ご利用の方へのお知らせ(1)(開発者向け情報)
        /// </summary>
        public string InfoUrlLink1
        {
            // Same lookup pattern as the return links, using a different key of the same resource
            // group.
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link3");
        }

        /// <summary>
        /// ADSC-F001-STP-070 ご利用の方へのお知らせ(2)(開発者向け情報)
        /// </summary>
        public string InfoUrlLink2
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link4");
        }

        /// <summary>
        /// ADSC-F001-STP-070 ご利用の方へのお知らせ(3)(開発者向け情報)
        /// </summary>
        public string InfoUrlLink3
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link5");
        }

        /// <summary>
        /// ADSC-F001-STP-070 ご利用の方へのお知らせ(4)(開発者向け情報)
        /// </summary>
        public string InfoUrlLink4
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link6");
        }

        /// <summary>
        /// ADSC-F001-STP-070 ご利用の方へのお知らせ(5)(開発者向け情報)
        /// </summary>
        public string InfoUrlLink5
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link7");
        }

        /// <summary>
        /// ADSC-F001-STP-070 ご利用の方へのお知らせ(6)(開発者向け情報)
        /// </summary>
        public string InfoUrlLink6
        {
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link8");
        }
        
        /// <summary>
        /// ADSC-F001-STP-070 プライバシーポリシー
        /// </summary>
        public string UserPolicyUrlLink
        {
            // Read by UserPolicyButton_ClickImpl; a null result makes that command do nothing.
            get => _textResourceProvider.GetTextResourceById("ADSC-0901-01", "0901-01-link2");
        }


        /// <summary>
        /// Pushes the selected card's IDm and then its Cid into the session's selected-card service
        /// before navigating, so the management screen can read them. It needs SelectedSuicaCard to
        /// be non-null.
        /// </summary>
        private async Task SuicaCard_ItemClickImpl()
        {
            // 選択中のSuicaIDmを通知
            var selectedSuicaCardService = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService();
            selectedSuicaCardService.SelectedSuicaIDm.OnNext(_suicaCardFaceInfo.IDm);
            selectedSuicaCardService.SelectedSuicaCid.OnNext(_suicaCardFaceInfo.Cid);
            await GoSuicaManagementTop();
        }

        /// <summary>
        /// ExecuteBackGroundTask returns the lambda's bool, and navigation happens only when the
        /// membership info fetch reports success. The logic matches TransitionChangeMemberInfo.
        /// </summary>
        async Task ChangeMemberInfoButton_ClickImpl()
        {
            // 変更可能性のある情報取得
            var changeMembershipService = _topMenuSessionProvider.GetChangeMembershipService();
            var isSuccess = await ExecuteBackGroundTask(async cancellationToken =>
            {
                return await changeMembershipService.GetMembershipInfoAsync();
            });
            if (isSuccess)
            {
                Transition<ChangeMemberInfoViewModel>();
            }
        }

        /// <summary>
        /// Fetches the mail send settings first; on failure the user stays on this screen.
        /// </summary>
        async Task ChamgeMailSendSettingButton_ClickImpl()
        {
            // 変更可能性のある情報取得
            var changeMembershipService = _topMenuSessionProvider.GetChangeMembershipService();
            var isSuccess = await ExecuteBackGroundTask(async cancellationToken =>
            {
                return await changeMembershipService.GetMailSendSettingAsync();
            });
            if (isSuccess)
            {
                Transition<ChangeMailSendSettingViewModel>();
            }
        }

        /// <summary>
        /// Sends only cards that are not nega and not LOST. For example, with three cards where one
        /// is nega and one is LOST, a single (IDm, Cid) pair goes to GetTransactionIDAsync.
        /// Navigation follows only when the result is a success code.
        /// </summary>
        async Task MemberStoreSettingButton_ClickImpl()
        {
            var memberStoreService = _topMenuSessionProvider.GetMemberStoreService();
            List<(string idm, string cid)> cardList = new List<(string, string)>();
            foreach (var card in CardList)
            {
                ICard suicaCardState = _appStateService.SuicaCardInfoList.FirstOrDefault(c => c.CardInfo.Cid == card.Cid);
                if (card.CardCondition != eCardCondition.nega && suicaCardState.CardInfo.CardStatus != MfCardStatus.STATUS_LOST)
                {
                    cardList.Add((card.IDm, card.Cid));
                }
            }

            var result = await ExecuteBackGroundTask(async cancellationToken =>
            {
                return await memberStoreService.GetTransactionIDAsync(cardList);
            });

            if (BusinessResultCodeConstants.IsSuccessCode(result))
            {
                Transition<LinkageSettingsViewModel>();
            }
        }

        /// <summary>
        /// ADSC-F001-MNU-081 "未受領のSuicaを探す"ボタン"
        /// 
        /// 未受領のSuicaがある場合は一覧の初期値を設定する。
        /// 未受領のSuicaがない場合は未受領のSuicaなしのメッセージをモーダルで表示
        /// </summary>
        async Task UnreceivedSuicaButton_ClickImpl()
        {
            // Fetches the cards from before a change, then navigates from inside the background
            // task only when the result is one of the listed success codes; any other result
            // leaves the screen as it is.
            var _unreceivedSuicaCardProvider
                = _topMenuSessionProvider.GetUnreceivedSuicaCardProvider();
            await ExecuteBackGroundTask(async cancellationToken =>
            {
                BusinessResultCode result = await _unreceivedSuicaCardProvider.GetBeforeChgCardInfoAsync();
                if (BusinessResultCodeConstants.SuccessCodes.Any(c => c == result))
                {
                    Transition<SelectUnreceivedSuicaCardViewModel>();
                }
            });
        }

        /// <summary>
        /// Branches on the link state in LaunchViewParam. The not-completed state shows the
        /// password dialog. The three linked or in-progress states go through ChangePasswordClicked
        /// into the member info flow. Any other state throws ArgumentException.
        /// </summary>
        private async Task ChangePasswordButton_ClickImpl()
        {
            if(_launchAppService.LaunchViewParam.EvdeNexLinkState == EEvdeNexLinkStates.NotCompletedEvdeNexLink) // 紐つけ未完了時のみ
            {
                bool resultChg = await ShowUpdatePasswordDialogInteraction.Handle(Unit.Default);
                if (resultChg)
                {
                    await ExecuteBackGroundTask(async _ =>
                    {
                        // A true answer reloads card info in the background, passing true to
                        // GetSuicaCardInfoAsync and an empty string to ExecuteBackGroundTask.
                        await _appStateService.GetSuicaCardInfoAsync(true);
                    }, "");
                }
                return ;
            }

            if (_launchAppService.LaunchViewParam.EvdeNexLinkState == EvdeNexLinkStateKind.LinkCompleted || _launchAppService.LaunchViewParam.EvdeNexLinkState == EvdeNexLinkStateKind.LinkProcess || _launchAppService.LaunchViewParam.EvdeNexLinkState == EvdeNexLinkStateKind.LinkProcessAllocate)
            {
                // A true answer from the view runs the same fetch-then-navigate path as the member
                // info button.
                bool resultChg = await ChangePasswordClicked.Handle(Unit.Default);
                if (resultChg)
                {
                    await TransitionChangeMemberInfo();
                }
                return;
            }
            throw new ArgumentException();
        }

        /// <summary>
        /// Synchronous navigation returning a completed task, so it fits the async command factory;
        /// the next four handlers and AppInfoButton_ClickImpl follow the same shape.
        /// </summary>
        Task TutorialButton_ClickImpl()
        {
            Transition<TutorialListViewModel>();
            return Task.CompletedTask;
        }

        Task ChangeLoginMethodButton_ClickImpl()
        {
            Transition<ChangeLoginMethodViewModel>();
            return Task.CompletedTask;
        }

        Task CardKeepingButton_ClickImpl()
        {
            Transition<CardKeepingViewModel>();
            return Task.CompletedTask;
        }

        Task MainCardSettingButton_ClickImpl()
        {
            Transition<MainCardSettingViewModel>();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The access token is cleared first on both paths. With an Evdenex login, the flag is set
        /// and a logout URL is handed to LaunchGoogleCustomTabs; Con_IsMembershipLogin later sends
        /// the app to the splash screen. Otherwise it goes straight to the splash screen.
        /// </summary>
        async Task LogoutButton_ClickImpl()
        {
            _webAPI.ClearAccessToken();
            // ADSC-F001-LGN-20 ADSC-F001-STP-010 ADSC-F001-STP-280(FeliCaのみ ) ADSC-F001-STP-030
            if (_launchAppService.IsEvdenexLogin)
            {
                // SC-FT服アプリログイン遷移フラグを更新する
                InAppBrowserLaunchFlag = true;

                // ログアウトURLを取得する
                var suica = CardList.FirstOrDefault();
                // The logout URL is requested with the IDm of the first card in CardList, or none
                // when the list is empty.
                string url = _evdenexService.RequestCommonIdLogoutURL(suica?.IDm);

                // The method returns here without going to the splash screen itself; that happens
                // later through the flag.
                await LaunchGoogleCustomTabs.Handle(url);
                return;
            }
            else
            {
                // ADSC-F001-STP-035 スプラッシュ画面へ
                await GoSplash();
            }
        }

        /// <summary>
        /// Opens the privacy policy URL through the view, or does nothing when the resource lookup
        /// returns null.
        /// </summary>
        async Task UserPolicyButton_ClickImpl()
        {
            if (UserPolicyUrlLink == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(UserPolicyUrlLink);
        }

        Task AppInfoButton_ClickImpl()
        {
            Transition<AppInfoViewModel>();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Each useful-link handler reads its ReturnUrlLink property; a null lookup makes the click
        /// a no-op, and any other value goes to the view through WebUrlInteraction.
        /// </summary>
        async Task UsefulLink1Button_ClickImpl()
        {
            if (ReturnUrlLink1 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(ReturnUrlLink1);
        }

        /// <summary>
        /// Same as the first link, using ReturnUrlLink2.
        /// </summary>
        async Task UsefulLink2Button_ClickImpl()
        {
            if (ReturnUrlLink2 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(ReturnUrlLink2);
        }

        /// <summary>
        /// Same pattern, using ReturnUrlLink3.
        /// </summary>
        async Task UsefulLink3Button_ClickImpl()
        {
            if (ReturnUrlLink3 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(ReturnUrlLink3);
        }

        /// <summary>
        /// Same pattern, using ReturnUrlLink4.
        /// </summary>
        async Task UsefulLink4Button_ClickImpl()
        {
            if (ReturnUrlLink4 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(ReturnUrlLink4);
        }

        /// <summary>
        /// Same pattern, using ReturnUrlLink5.
        /// </summary>
        async Task UsefulLink5Button_ClickImpl()
        {
            if (ReturnUrlLink5 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(ReturnUrlLink5);
        }

        /// <summary>
        /// Same pattern, using ReturnUrlLink6.
        /// </summary>
        async Task UsefulLink6Button_ClickImpl()
        {
            if (ReturnUrlLink6 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(ReturnUrlLink6);
        }

        /// <summary>
        /// Same pattern, using ReturnUrlLink7.
        /// </summary>
        async Task UsefulLink7Button_ClickImpl()
        {
            if (ReturnUrlLink7 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(ReturnUrlLink7);
        }

        /// <summary>
        /// Same pattern, using ReturnUrlLink8.
        /// </summary>
        async Task UsefulLink8Button_ClickImpl()
        {
            if (ReturnUrlLink8 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(ReturnUrlLink8);
        }

        /// <summary>
        /// Same pattern, using ReturnUrlLink9.
        /// </summary>
        async Task UsefulLink9Button_ClickImpl()
        {
            if (ReturnUrlLink9 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(ReturnUrlLink9);
        }

        /// <summary>
        /// Same pattern, using ReturnUrlLink10.
        /// </summary>
        async Task UsefulLink10Button_ClickImpl()
        {
            if (ReturnUrlLink10 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(ReturnUrlLink10);
        }

        /// <summary>
        /// Info-link handlers follow the useful-link pattern, reading InfoUrlLink1 through
        /// InfoUrlLink6.
        /// </summary>
        async Task InfoLink1Button_ClickImpl()
        {
            if (InfoUrlLink1 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(InfoUrlLink1);
        }

        /// <summary>
        /// Same pattern, using InfoUrlLink2.
        /// </summary>
        async Task InfoLink2Button_ClickImpl()
        {
            if (InfoUrlLink2 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(InfoUrlLink2);
        }

        /// <summary>
        /// Same pattern, using InfoUrlLink3.
        /// </summary>
        async Task InfoLink3Button_ClickImpl()
        {
            if (InfoUrlLink3 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(InfoUrlLink3);
        }

        /// <summary>
        /// Same pattern, using InfoUrlLink4.
        /// </summary>
        async Task InfoLink4Button_ClickImpl()
        {
            if (InfoUrlLink4 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(InfoUrlLink4);
        }

        /// <summary>
        /// Same pattern, using InfoUrlLink5.
        /// </summary>
        async Task InfoLink5Button_ClickImpl()
        {
            if (InfoUrlLink5 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(InfoUrlLink5);
        }

        /// <summary>
        /// Same pattern, using InfoUrlLink6.
        /// </summary>
        async Task InfoLink6Button_ClickImpl()
        {
            if (InfoUrlLink6 == null)
            {
                return;
            }
            await WebUrlInteraction.Handle(InfoUrlLink6);
        }

        /// <summary>
        /// デフォルトカード選択	BRW-F019-STP-010-04
        /// nのカード状態に対する制御を行う
        /// </summary>
        private void UpdateMenuVisibility()
        {
            // All three flags are reset first, so with an empty CardList the menu ends hidden,
            // disabled and normal.
            MenuCardStatus_Visibility = false;
            MenuCardStatusPattern1Enabled = false;
            MenuCardStatus_UnfinishState = eUnfinishedState.normal;
            // A card qualifies only with a CardList entry, an ACTIVE SuicaCardInfoList entry and a
            // pass property whose NegaState is false, all matched by Cid; with duplicate Cids the
            // first entry wins.
            foreach (var card in _appStateService.CardList)
            {
                // カードリストから最新データを取得
                var cardGroup = _appStateService.CardList
                    .FirstOrDefault(c => c.Cid == card.Cid);
                // 最新のカード状態（分類）取得
                var cardStatus = _appStateService.SuicaCardInfoList
                    .FirstOrDefault(c => c.CardInfo.Cid == card.Cid && c.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE);
                var transitBalance = SuicaPassProperties
                    .FirstOrDefault(c => c.Cid == card.Cid && c.NegaState == false);
                var unfinishedState = CardList.FirstOrDefault(c => c.Cid == card.Cid)?.UnfinishedState ?? eUnfinishedState.normal;
                // カードリストにカードが存在し、カード状態が存在し、カード処理中でない場合
                if (cardGroup != null && cardStatus != null && transitBalance != null)
                {
                    MenuCardStatus_Visibility = true;
                    // ADSC-F001-MNU-080	お手続き状況確認メニュー
                    if (cardGroup.CardCondition.HasValue && cardGroup.CardCondition == eCardCondition.available)
                    {
                        MenuCardStatusPattern1Enabled = true;
                    }

                    // 再生処理中
                    if (unfinishedState == eUnfinishedState.unfinished)
                    {
                        MenuCardStatus_UnfinishState = eUnfinishedState.unfinished;
                    }
                    // カード処理移行中、ニッキャン代行処理中、前処置ニッキャン代行中
                    else if (unfinishedState == eUnfinishedState.sfDownload || unfinishedState == eUnfinishedState.useDateRenew)
                    {
                        // 再生処理中が表示中でない場合のみ表示
                        if (MenuCardStatus_UnfinishState != eUnfinishedState.unfinished)
                        {
                            MenuCardStatus_UnfinishState = unfinishedState;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Suica管理メニュー	BRW-F019-STP-010-02
        /// nのカード状態に対する制御を行う
        /// </summary>
        private void UpdateMenuMemberStoreSettingVisibility()
        {
            // Starts hidden, so an empty CardList leaves the menu hidden.
            MenuMemberStore_Visibility = false;
            // カード一覧のうち、カード状態取得リストにもあるもの(存在するカード)で
            // 存在するカードのカード状態ごとに想定系を返す
            foreach (var card in _appStateService.CardList)
            {
                // カードリストからカードを取得
                var cardGroup = _appStateService.CardList
                    .FirstOrDefault(c => c.IDm == card.IDm
                        && c.CardCondition != eCardCondition.nega);
                // カードステータス取得（最新データの分類）
                var cardStatus = _appStateService.SuicaCardInfoList
                    .FirstOrDefault(c => c.CardInfo.Cid == card.Cid
                        && c.CardInfo.CardStatus != MfCardStatus.STATUS_LOST);
                // 条件を満たすカードがある
                if (cardGroup != null && cardStatus != null)
                {
                    // The first card that passes both lookups shows the menu and ends the scan.
                    MenuMemberStore_Visibility = true;
                    return;
                }
            }
        }

        async Task NewSuicaIssueButton_ClickImpl()
        {
            // Uses the current IsFaver value, which stays false until the SE info has been read.
            if (IsFaver)
            {
                // フェイバーならフェイバー転送モーダル
                await NewSuicaClickedWhenFaverInteraction.Handle(Unit.Default);
            }
            else
            { // 白ならそのまま転送
                Transition<SelectNewIssueSuicaCardViewModel>();
            }
        }

        /// <summary>
        /// Public so other flows can reuse it; ChangePasswordButton_ClickImpl calls it after the
        /// view confirms.
        /// </summary>
        public async Task TransitionChangeMemberInfo()
        {
            // 変更可能性のある情報取得
            var changeMembershipService = _topMenuSessionProvider.GetChangeMembershipService();
            var isSuccess = await ExecuteBackGroundTask(async cancellationToken =>
            {
                return await changeMembershipService.GetMembershipInfoAsync();
            });
            if (isSuccess)
            {
                Transition<ChangeMemberInfoViewModel>();
            }
        }

        /// <summary>
        /// Acts only after an external logout set the flag. The flag is cleared before the splash
        /// navigation is awaited, so a repeated call during that await does nothing.
        /// </summary>
        public async void Con_IsMembershipLogin()
        {
            // SC-FT服アプリログイン遷移フラグ=trueの場合、スプラッシュ遷移フラグを更新して再度起動する
            if (InAppBrowserLaunchFlag)
            {
                InAppBrowserLaunchFlag = false;
                await GoSplash();
            }
        }
    }
}
