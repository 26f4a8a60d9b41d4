/*
 * Drives the pocket tab screen. It has one back command and three tab commands. Each tab command
 * awaits its own Interaction, so the bound view shows that tab's button image. The command
 * finishes only when the view's handler for that Interaction completes. No data is loaded here,
 * and the three tab paths share no state.
 */
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Interfaces;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.LaunchApplication;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Threading.Tasks;

namespace Suica.ViewModel.ADSC_10
{
	public class SuicaPocketTabViewModel : SuicaBaseViewModel
	{
		/// <summary>
		/// Synchronous command that runs the base class's GoBackImpl.
		/// </summary>
		public ReactiveCommand<Unit, Unit> Cmd_BackButton_Click { get; }
		public ReactiveCommand<Unit, Unit> Cmd_TabButtonLeft_Click { get; private set; }
		public ReactiveCommand<Unit, Unit> Cmd_TabButtonCenter_Click { get; private set; }
		public ReactiveCommand<Unit, Unit> Cmd_TabButtonRight_Click { get; private set; }

		/// <summary>
		/// With ReactiveUI, calling Handle with no handler registered throws
		/// UnhandledInteractionException, so the view must register handlers for all three
		/// Interactions before the tabs can be pressed.
		/// </summary>
		public Interaction<Unit, Unit> Cmd_TabButtonLeft_Interaction { get; } = new Interaction<Unit, Unit>();
		public Interaction<Unit, Unit> Cmd_TabButtonCenter_Interaction { get; } = new Interaction<Unit, Unit>();
		public Interaction<Unit, Unit> Cmd_TabButtonRight_Interaction { get; } = new Interaction<Unit, Unit>();

		public SuicaPocketTabViewModel(
			IBackgroundTaskService backgroundTaskService,
			IAppStateService appStateService,
			ILogger logger) :
		base(backgroundTaskService, appStateService, logger)
		{
			// Back is built with the synchronous helper and the tabs with the async helper,
			// because only the tab implementations await something.
			Cmd_BackButton_Click = CreateMSCommand(GoBackImpl);
			Cmd_TabButtonLeft_Click = CreateMSAsyncCommand(Cmd_TabButtonLeft_ClickImpl);
			Cmd_TabButtonCenter_Click = CreateMSAsyncCommand(Cmd_TabButtonCenter_ClickImpl);
			Cmd_TabButtonRight_Click = CreateMSAsyncCommand(Cmd_TabButtonRight_ClickImpl);
		}


		/// <summary>
		/// Finishes only when the view's handler for the left Interaction completes. The center and
		/// right tabs follow the same pattern with their own Interactions.
		/// </summary>
		private async Task Cmd_TabButtonLeft_ClickImpl()
		{
			// ボタンイメージを表示する
			await Cmd_TabButtonLeft_Interaction.Handle(Unit.Default);
		}

		private async Task Cmd_TabButtonCenter_ClickImpl()
		{
			// ボタンイメージを表示する
			await Cmd_TabButtonCenter_Interaction.Handle(Unit.Default);
		}

		private async Task Cmd_TabButtonRight_ClickImpl()
		{
			// ボタンイメージを表示する
			await Cmd_TabButtonRight_Interaction.Handle(Unit.Default);
		}
	}
}
