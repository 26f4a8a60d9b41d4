/*
 * Shows the current Suica card ID by mirroring the app state service's card ID subject into a
 * read-only property. It also turns the card keeping button into an async command that asks the
 * view, through an interaction, to show a wallet popup. Two public methods let the view start the
 * splash flow or move to the first membership login screen.
 */
using Suica.Model;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ReactiveUI;
using Splat;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;

namespace Suica.ViewModel
{
    /// <summary>
    /// カード保護画面のViewModelです。
    /// </summary>
    public class CardKeepingViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// カード保護画面のViewModelのコンストラクタです。
        /// </summary>
        public CardKeepingViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService)
            : base(backgroundTaskService, appStateService)
        {
            // The helper goes into _disposeBag so the subscription ends with the view model. Until
            // the subject first emits, CurrentCid returns null.
            _currentCid = _appStateService.CurrentSuicaCardCidSubject
                .ToProperty(this, vm => vm.CurrentCid)
                .DisposeWith(_disposeBag);

            CardKeepingButton_Click = CreateMSAsyncCommand(CardKeepingButton_ClickImpl);
        }

        /// <summary>
        /// 現在のSuicaカードカードID
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _currentCid;
        public string CurrentCid => _currentCid.Value;

        /// <summary>
        /// カード保護ボタンのコマンドです。
        /// </summary>
        public ReactiveCommand<Unit, Unit> CardKeepingButton_Click { get; }

        /// <summary>
        /// A view must register a handler, because ReactiveUI's Handle throws when no handler
        /// answers.
        /// </summary>
        public Interaction<Unit, bool> WakeUpWalletUpPopup { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// カード保護ボタン押下時の処理です。
        /// </summary>
        private async Task CardKeepingButton_ClickImpl()
        {
            // The popup's bool answer is discarded, so the command finishes the same way whatever
            // the user picks.
            await WakeUpWalletUpPopup.Handle(Unit.Default);
        }

        public async void Cmd_GoSplash()
        {
            await GoSplash();
        }

        public void TransitionLogin()
        {
            this.Transition<FirstMembershipLoginViewModel>();
        }
    }
}
