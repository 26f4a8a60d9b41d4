/*
 * Exposes three tab button commands for the net payment tab, each forwarding the click to its own
 * Interaction, so the view decides what each tab does. The view model holds no tab state or
 * navigation of its own.
 */
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.NetPayment;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Threading.Tasks;

namespace Suica.ViewModel.ADSC_10
{
    public class NetPaymentTabViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> Cmd_TabButtonLeft_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> Cmd_TabButtonCenter_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> Cmd_TabButtonRight_Click { get; private set; }

        /// <summary>
        /// Cmd_TabButtonLeft_Clickのイベントを飛ばすためのInteraction
        /// </summary>
        public Interaction<Unit, Unit> Cmd_TabButtonLeft_Interaction { get; } = new();
        /// <summary>
        /// Cmd_TabButtonCenter_Clickのイベントを飛ばすためのInteraction
        /// </summary>
        public Interaction<Unit, Unit> Cmd_TabButtonCenter_Interaction { get; } = new();
        /// <summary>
        /// Cmd_TabButtonRight_Clickのイベントを飛ばすためのInteraction
        /// </summary>
        public Interaction<Unit, Unit> Cmd_TabButtonRight_Interaction { get; } = new();

        public NetPaymentTabViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService)
            : base(backgroundTaskService, appStateService, null)
        {
            // Async commands built with the base helper; each awaits its interaction, so it stays
            // running until the view's handler completes.
            Cmd_TabButtonLeft_Click = CreateMSAsyncCommand(Cmd_TabButtonLeft_ClickImpl);
            Cmd_TabButtonCenter_Click = CreateMSAsyncCommand(Cmd_TabButtonCenter_ClickImpl);
            Cmd_TabButtonRight_Click = CreateMSAsyncCommand(Cmd_TabButtonRight_ClickImpl);
        }



        /// <summary>
        ///  iO契約情報
        /// </summary>
        #region  iO決済説明の時
        private async Task Cmd_TabButtonLeft_ClickImpl()
        {
            // The Unit.Default payload carries no data; only the tab's identity matters, and it
            // follows from which interaction is raised.
            await Cmd_TabButtonLeft_Interaction.Handle(Unit.Default); 
        }
        #endregion

        #region  iO決済申し込みの時
        private async Task Cmd_TabButtonCenter_ClickImpl()
        {
            await Cmd_TabButtonCenter_Interaction.Handle(Unit.Default);
        }
        #endregion

        #region  確認する情報の時
        private async Task Cmd_TabButtonRight_ClickImpl()
        {
            await Cmd_TabButtonRight_Interaction.Handle(Unit.Default);
        }
        #endregion
    }
}
