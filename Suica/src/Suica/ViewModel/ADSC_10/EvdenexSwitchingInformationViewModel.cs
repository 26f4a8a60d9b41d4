/*
 * Drives the screen that offers registration or login for Evdenex. Both buttons ask the service to
 * issue a confirmation code. Each then publishes to IsRegisterEvdenex whether this is a
 * registration (true) or a login (false), and registers a callback that moves to
 * EvdenexSwitchingConfirmCodeCheckViewModel. That screen reads the flag to decide which URL to
 * open.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Xamarin.Essentials;
using MobileSuicaNGAPI.API.NAKAMD;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.Evdenex;
using Suica.Model.TextResourceProvider;
using Suica.ViewModel.Entities;
using ReactiveUI;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAIQCI;

namespace Suica.ViewModel.ADSC_10
{
    public class EvdenexSwitchingInformationViewModel : SuicaBaseViewModel
    {
        readonly IEvdenexService _evdenexService;

        public ReactiveCommand<Unit, Unit> EvdenexRegistButton_Click { get; }
        
        public ReactiveCommand<Unit, Unit> EvdenexLoginButton_Click { get; }

        public EvdenexSwitchingInformationViewModel(IBackgroundTaskService backgroundTaskService, IEvdenexService evdenexService, IAppStateService? appState) : base(backgroundTaskService, appState)
        {
            _evdenexService = evdenexService;
            
            EvdenexRegistButton_Click = CreateMSAsyncCommand(EvdenexRegistButton_ClickImpl);
            EvdenexLoginButton_Click = CreateMSAsyncCommand(EvdenexLoginButton_ClickImpl);
        }

        /// <summary>
        /// The confirmation code is requested before the flag is published, so the flag is only set
        /// to true once GetConfirmCode has returned inside the background task.
        /// </summary>
        async Task EvdenexRegistButton_ClickImpl()
        {
            await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                await _evdenexService.GetConfirmCode();
                _evdenexService.IsRegisterEvdenex.OnNext(true);
                return true;
            }, "");
            
            // The callback is registered under this method's name after the background task has
            // been awaited.
            RegisterCallBack(TransitionConfirmCodeCheck, nameof(EvdenexRegistButton_ClickImpl));
        }

        /// <summary>
        /// Both buttons reuse this single transition; only the flag value differs between the two
        /// paths.
        /// </summary>
        void TransitionConfirmCodeCheck()
        {
            Transition<EvdenexSwitchingConfirmCodeCheckViewModel>();
        }

        /// <summary>
        /// This follows the registration path, except that it publishes false, so the next screen
        /// builds the IdP authentication URL.
        /// </summary>
        async Task EvdenexLoginButton_ClickImpl()
        {
            await ExecuteBackGroundTask(async cancellationToken =>
            { 
                await _evdenexService.GetConfirmCode();
                _evdenexService.IsRegisterEvdenex.OnNext(false);
            }, "");
            
            RegisterCallBack(TransitionConfirmCodeCheck, nameof(EvdenexLoginButton_ClickImpl));
        }
    }
}
