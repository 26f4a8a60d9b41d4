/*
 * Takes the mail address the user enters and keeps it in the model-change service's MailAddress
 * subject. The footer button validates the address, requests a confirmation code in a background
 * task and then moves to the code check screen. A failed format check raises ValidationInteraction
 * and stops before any request is made.
 */
using System;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;

using System.Reactive;

namespace Suica.ViewModel
{
    public class ModelChangeConfirmCodePublishViewModel : SuicaBaseViewModel
    {
        IModelChangeService _registerMembershipService;

        public string MailAddress
        {
            get
            {
                string userMembershipNumber;
                // Reads the MailAddress subject; the bool from TryGetValue is ignored, so null is
                // returned when no value is available.
                _registerMembershipService.MailAddress.TryGetValue(out userMembershipNumber);
                return (userMembershipNumber);
            }
            set
            {
                _registerMembershipService.MailAddress.OnNext(value);
                this.RaisePropertyChanged();
            }
        }

        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        public ModelChangeConfirmCodePublishViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            _registerMembershipService = modelChangeService;

            // ナビゲーションボタンのイベントアサイン
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);

            _flagResultCode3xxxToAppFinish = true;
        }


        public Interaction<MSValidationCheckResult, Unit> ValidationInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();

        private async Task FooterButton_ClickImpl()
        {
            MSValidationCheckResult ret;
            ret = MSValidationCheck.IsRfc5322ExpandedMailAddress(MailAddress);
            if (ret != MSValidationCheckResult.Success)
            {
                await ValidationInteraction.Handle(ret);
                return;
            }

            // Result is assigned inside the background lambda, and the transition runs once
            // ExecuteBackGroundTask has returned without branching on it.
            bool result = false;

            await this.ExecuteBackGroundTask(async (cancellationToken) => {
                result = await _registerMembershipService.GetAuthenticationCodeObservable();

            });

            this.Transition<ModelChangeConfirmCodeCheckViewModel>();

        }
    }
}
