/*
 * Drives the notice screen that starts moving to a new device: the footer command fetches the
 * cards that can be carried over, and the result decides the next step. The fetch runs as a
 * background task through the model-change service. On success the service's importable and
 * imported card lists choose the route: to the card-selection screen, to the main flow, or back to
 * first login. On failure the error popup is raised.
 */
using MobileSuicaNGAPI.API.NAVAMC;
using ReactiveUI;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using System;
using System.Reactive;
using Suica.Model.ModelChange;
using System.Threading.Tasks;
using System.Threading;
using Suica.Debug.Utility;
using Realms;

namespace Suica.ViewModel
{
    /// <summary>
    /// お客さまは電子Suicaに移行する時期となりました
    /// </summary>
    public class ModelChangeNoticeViewModel : SuicaBaseViewModel
    {
        private IModelChangeService _modelChangeService;

        public ModelChangeNoticeViewModel(
            IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            _modelChangeService = modelChangeService;

            // Built as a busy task, so the command runs through the base class's busy handling
            // while the fetch and popups are awaited.
            FooterButton_Click = CreateMSAsyncCommand(
                () => FooterButton_ClickImpl(),
                isBusyTask: true);

            _flagResultCode3xxxToAppFinish = true;
        }

        public Interaction<Unit, Unit> ModelChangeErrorPopup { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> DontHaveImportableSuicaPopup = new Interaction<Unit, Unit>();
        
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        /// <summary>
        /// 次へ
        /// </summary>
        /// <returns></returns>
        private async Task FooterButton_ClickImpl()
        {
            // The bool is whether the fetch itself succeeded, not whether any card exists, so an
            // empty list still takes the true branch.
            var isImportableSuica = await ExecuteBackGroundTask(_ => GetImportableSuicaAsync(_), "");
            if (isImportableSuica)
            {
                // The list is read after the fetch has completed, so it reflects the new fetch.
                if (_modelChangeService.ImportableCardList.Count == 0)
                {
                    await DontHaveImportableSuicaPopup.Handle(Unit.Default);
                    // Once the user has dismissed the popup, this decides the route: no card
                    // carried over so far returns to first login, otherwise the main flow
                    // continues.
                    if (_modelChangeService.ImportedCardList.Count == 0)
                    {
                        //スプラッシュへ戻る
                        Transition(PopStackKeys.ReturnFirstLogin);
                    }
                    else
                    {
                        await GoMainImpl();
                    }
                }
                else
                {
                    Transition<ModelChangeSelectImportSuicaCardViewModel>();
                }
            }
            else
            {
                // Only a failed fetch lands here, and the user stays on this screen.
                await ModelChangeErrorPopup.Handle(Unit.Default);
            }
        }

        /// <summary>
        /// 引き継ぎ可能なSuicaを取得
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task<bool> GetImportableSuicaAsync(CancellationToken cancellationToken)
        {
            // The token is not passed on, so cancelling the background task does not stop the
            // service call.
            return await _modelChangeService.GetImportableSuicaObservable();
        }
    }
}
