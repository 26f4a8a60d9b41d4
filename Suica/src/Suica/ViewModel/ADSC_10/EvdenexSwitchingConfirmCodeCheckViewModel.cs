/*
 * Takes the confirmation code the user types, checks it locally, exchanges it with the Evdenex
 * service for a one-time code, and opens a browser tab on a URL built from that code. Which URL is
 * built depends on the service's IsRegisterEvdenex flag, which
 * EvdenexSwitchingInformationViewModel sets before navigating here: true for registration, false
 * for login. After the tab is opened, _isRunEvdenexLogin is set to true. The next
 * EvdenexLoginCancelCheck run reads that flag, clears it, shows an error and returns to the splash
 * screen. Description shows the mail address, or both addresses, that the code was sent to.
 */
using Xamarin.Essentials;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKAMD;
using Suica.Model.Services;
using Suica.Model.Evdenex;
using Suica.Model.TextResourceProvider;
using Suica.ViewModel.Entities;
using ReactiveUI;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web;
using Suica.Model.ApplicationStates;

namespace Suica.ViewModel.ADSC_10
{
    public class EvdenexSwitchingConfirmCodeCheckViewModel : SuicaBaseViewModel
    {
        readonly IEvdenexService _evdenexService;

        string confirmCode;
        /// <summary>
        /// Every set recomputes ButtonEnable, so null or "" disables the button and "1" enables it;
        /// change notification is raised even when the value is unchanged.
        /// </summary>
        public string ConfirmCode
        {
            get => confirmCode;
            set
            {
                confirmCode = value;
                ButtonEnable = !string.IsNullOrEmpty(confirmCode);
                this.RaisePropertyChanged();
            }
        }
    
        bool buttonEnable;
        public bool ButtonEnable
        {
            get => buttonEnable;
            set => this.RaiseAndSetIfChanged(ref buttonEnable, value);
        }
        
        /// <summary>
        /// This is a plain property with no change notification; it is assigned before the
        /// validation interaction fires, so the interaction's handler sees the current message.
        /// </summary>
        public string ConfirmCodeErrMsg { get; set; }
        
        public ReactiveCommand<Unit, Unit> EvdenexLoginCancelCheck { get; }

        /// <summary>
        /// This gates FooterButton_Click; a null code compares null &gt; 0, which is false, so the
        /// command is disabled until at least one character is entered.
        /// </summary>
        IObservable<bool> IsInputsValid => this.WhenAnyValue(
            x => x.ConfirmCode,
            confirmCode => confirmCode?.Length > 0);
        
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
      
        readonly ReactiveUI.ObservableAsPropertyHelper<string?> _description;
        public string? Description => _description.Value;
    
        public Interaction<Unit, Unit> ValidationConfirmCodeInteraction { get; } = new Interaction<Unit, Unit>(); 
        public Interaction<Unit, Unit> ShowEvdenexLoginCancelError { get; } = new Interaction<Unit, Unit>();
        
        bool _isRunEvdenexLogin;

        public EvdenexSwitchingConfirmCodeCheckViewModel(IBackgroundTaskService backgroundTaskService, IEvdenexService evdenexService, ITextResourceProvider textResourceProvider, IAppStateService? appState) : base(backgroundTaskService, appState)
        {
            _evdenexService = evdenexService;

            // CombineLatest emits only after both address streams have emitted. A non-empty sub
            // address selects sendMailText2 with both addresses; otherwise sendMailText1 with the
            // main address only.
            _description = _evdenexService.MailAddress.CombineLatest(
                    _evdenexService.SubMailAddress,
                    (mailAddress, subMailAddress) =>
                        !string.IsNullOrEmpty(subMailAddress) ?
                            textResourceProvider.GetTextResourceById("ADSC-1011-02", "sendMailText2", mailAddress, subMailAddress ?? "")
                            : textResourceProvider.GetTextResourceById("ADSC-1011-02", "sendMailText1", mailAddress))
                .ToProperty(this, vm => vm.Description)
                .DisposeWith(_disposeBag);
         
            EvdenexLoginCancelCheck = CreateMSAsyncCommand(EvdenexLoginCancelCheckImpl);
            
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl, IsInputsValid);
        }
        
        async Task FooterButton_ClickImpl()
        {
            // Each of the three error results shows the same validation interaction and returns
            // before any service call; any other result continues to the one-time code request.
            MSValidationCheckResult JudgeResult = MSValidationCheck.JudgeRule6(ConfirmCode);
            ConfirmCodeErrMsg = MSValidationUtil.JudgeRule6(JudgeResult);
            if (JudgeResult == MSValidationCheckResult.LengthError)
            {
                await ValidationConfirmCodeInteraction.Handle(Unit.Default);
                return;
            }

            if (JudgeResult == MSValidationCheckResult.CharTypeError)
            {
                await ValidationConfirmCodeInteraction.Handle(Unit.Default);
                return;
            }

            if (JudgeResult == MSValidationCheckResult.NoRequiredError)
            {
                await ValidationConfirmCodeInteraction.Handle(Unit.Default);
                return;
            }
            // This is filled inside the background task and is read after it completes to build
            // the URL.
            string resultOtc = "";
            
            await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                // ワンタイムパスワード認証
                CheckConfirmCodeResponse? checkConfirmCodeResponse =
                    await _evdenexService.CheckConfirmCode(ConfirmCode);
                resultOtc = checkConfirmCodeResponse.Result.OneTimeCode;
            }, "");

            string destURI = "";
            // When true (the registration button), the common-ID association URL is built;
            // otherwise (the login button) an IdP authentication URL for "associateCard" is built.
            if (_evdenexService.IsRegisterEvdenex.Value)
            {
                destURI = _evdenexService.StartCommonIdAssociateURL(resultOtc);
            }
            else
            {
                // The first card in the application state's card list supplies the IDm sent with
                // the one-time code.
                GetSuicaCardInfoResponse.Card card = _appStateService.CardList.FirstOrDefault();
                destURI = _evdenexService.RequestIdpAuthenticationURL("associateCard", card.IDm, resultOtc);
            }
            await LaunchGoogleCustomTabs.Handle(destURI);
            // The flag is set only after the tab launch interaction returns, so a cancel check
            // that runs earlier does nothing.
            _isRunEvdenexLogin = true;
        }

        async Task<bool> EvdenexLoginCancelCheckImpl()
        {
            // Clearing the flag first means a repeated cancel check shows the error at most once
            // per launch; the method returns true on both paths.
            if (_isRunEvdenexLogin)
            {
                // Jreidログイン呼び出し後に画面終了したときは、エラーダイアログを表示してスプラッシュ画面に戻る
                _isRunEvdenexLogin = false;
                await ShowEvdenexLoginCancelError.Handle(Unit.Default);
                await GoSplash();
            }
            return true;
        }
    }
}
