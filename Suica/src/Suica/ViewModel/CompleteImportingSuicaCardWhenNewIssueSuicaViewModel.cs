/*
 * View model for the completion screen shown after a newly issued card is imported. The
 * constructor binds the current and issued card CIDs to properties, then looks up the current card
 * in the app state's card list. If that card has a commuter pass ticket face, it derives the
 * validity term, pass type and a half-width kana name from it. The footer command awaits the
 * success and wallet-app interactions in turn and sets the main view to Top. It then goes to
 * splash, or loads startup info in the background and registers a callback that opens main, or
 * splash if loading fails.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Suica.Debug.Utility;
using Xamarin.Essentials;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_Main;
using Suica.Model.LaunchApplication;
using Suica.Model.Utils;
using Suica.Model.NewIssueSuica;
using MobileSuicaNGAPI.API.NAIQCI;
using ReactiveUI;


namespace Suica.ViewModel
{
    public class CompleteImportingSuicaCardWhenNewIssueSuicaViewModel : SuicaBaseViewModel
    {
        readonly INewIssueSuicaService _newIssueSuicaService;
        readonly IMainViewModelParam _mainViewModelParam;
        readonly IJapaneseCharacterConverter _japaneseCharacterConverter;
        readonly ILaunchAppService _launchAppService;

        public ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Card>? CardList
            => _appStateService.CardList;



        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        public Interaction<Unit, Unit> IssueSuccessInteraction = new();
        public Interaction<Unit, bool> NotifyKaistsuSettingInteraction = new(); //改札通知APIへの通知OK/キャンセルのポップアップ表示通知
        public Interaction<Unit, bool> NotifyWalletAppSettingInteraction = new();


        /// <summary>
        /// Result of the wallet-app prompt; true sends the user straight to splash instead of
        /// loading startup info.
        /// </summary>
        bool launchedWalletAppFlag;
        /// <summary>
        /// These three are set only when the current card has a pass ticket face, so they stay null
        /// otherwise.
        /// </summary>
        GetSuicaCardInfoResponse.CommuterPassInfoTicketFace? ticket;
        PassType? passType;
        string? name;


        public CompleteImportingSuicaCardWhenNewIssueSuicaViewModel(
             IBackgroundTaskService backgroundTaskService,
             IAppStateService appState,
             INewIssueSuicaService newIssueSuicaService,
             IMainViewModelParam mainViewModelParam,
             IJapaneseCharacterConverter japaneseCharacterConverter,
             ILaunchAppService launchAppService
        ) : base(backgroundTaskService, appState, null)
        {
            _newIssueSuicaService = newIssueSuicaService;
            _mainViewModelParam = mainViewModelParam;
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _launchAppService = launchAppService;

            // This must be wired before the checks below, because they read NewCid.
            _newCid = _appStateService.CurrentSuicaCardCidSubject.ToProperty(this, vm => vm.NewCid).DisposeWith(_disposeBag);
            _issuedCid = _newIssueSuicaService.IssuedSuicaCardCid.ToProperty(this, vm => vm.IssuedCid).DisposeWith(_disposeBag);
            // CreateMSAsyncCommand wraps the async click handler; the button works for a card
            // with or without a pass.
            this.FooterButton_Click = CreateMSAsyncCommand(() => FooterButton_ClickImpl());

            // Returning early leaves the term, pass type and name helpers unassigned; only the CID
            // properties and the footer command are set up.
            if (NewCid == null)
            {
                Logger.Debug("Current Cid is null.");
                return;
            }

            // Matches the card whose Cid equals NewCid; a missing card, pass info or ticket face
            // anywhere in the chain yields null.
            ticket = CardList?.FirstOrDefault(card => card.Cid == NewCid)?.CommuterPassInfo?.TicketFace;

            if (ticket == default)
            {
                Logger.Debug($"TicketData not found. Cid:{NewCid}");
                return;
            }

            _termOfValidity = this.WhenAnyValue(vm => vm.ticket.TermOfValidity.Value).ToProperty(this, vm => vm.TermOfValidity).DisposeWith(_disposeBag);

            // If the conversion gives no value, passType falls back to the default PassType.
            passType = ticket.PassType.ConvertCommuterPassType().GetValueOrDefault();


            _commuterPassType = this.WhenAnyValue(vm => vm.passType!.Value).ToProperty(this, vm => vm.CommuterPassType).DisposeWith(_disposeBag);

            // Last name first, joined by one space, with each part converted from full-width to
            // half-width kana.
            name = $"{_japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(ticket.LastNameKana)} {_japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(ticket.FirstNameKana)}";
            _name = this.WhenAnyValue(vm => vm.name).ToProperty(this, vm => vm.Name).DisposeWith(_disposeBag);
        }

        readonly ObservableAsPropertyHelper<string> _newCid;
        public string NewCid => _newCid.Value;

        readonly ObservableAsPropertyHelper<string> _issuedCid;
        public string IssuedCid => _issuedCid.Value;

        readonly ObservableAsPropertyHelper<PassType> _commuterPassType;
        public PassType CommuterPassType => _commuterPassType.Value;

        readonly ObservableAsPropertyHelper<int> _termOfValidity;
        public int TermOfValidity => _termOfValidity.Value;

        readonly ObservableAsPropertyHelper<string> _name;
        public string Name => _name.Value;

        public GetSuicaCardInfoResponse.CommuterPassInfoTicketFace TicketFace => ticket;


        private async Task FooterButton_ClickImpl()
        {
            // The success interaction is awaited before the wallet prompt, and the prompt's bool
            // chooses the branch below.
            await IssueSuccessInteraction.Handle(Unit.Default);
            this.launchedWalletAppFlag = await this.NotifyWalletAppSettingInteraction.Handle(Unit.Default);
            // This is set before either navigation, so the main view opens at Top whichever path
            // runs.
            _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;

            if (this.launchedWalletAppFlag)
            {
                await GoSplash();
            }
            else
            {

                try
                {
                    // The cancellation token is not passed on to the startup info call.
                    await ExecuteBackGroundTask(async cancellationToken =>
                    {
                        await _launchAppService.GetAppStartUpInfoAsyncAfterIssueCard();
                    });
                }
                catch (Exception ex)
                {
                    // On failure the error is logged, splash is registered as the callback, and
                    // the method returns so the main-screen callback is not registered as well.
                    Logger.Debug($"Error GetAppStartInfo:{ex.ToString()}");


                    await RegisterCallBack(async () =>
                    {
                        await GoSplash();
                    });
                    return;
                }
                // This runs only when startup info loaded without an exception.
                await RegisterCallBack(async () =>
                {
                    await GoMainImpl();
                });
            }


        }
    }
}
