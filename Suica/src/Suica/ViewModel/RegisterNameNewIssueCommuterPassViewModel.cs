/*
 * Drives the name-entry step of a commuter-pass new issue. The footer command trims and validates
 * the entered name, then asks the credit-card service in the background whether other cards are
 * registered. The name is published to the commuter-pass service's SuicaName stream, with a fixed
 * default when it is empty, and the screen moves to credit-card selection only when that call
 * returns true.
 */
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Suica.ViewModel
{
	/// <summary>
	/// 定期券（通学）新規発行の新規発行名称登録画面VM
	/// </summary>
	public class RegisterNameNewIssueCommuterPassViewModel : SuicaBaseViewModel
	{
		/// <summary>
		/// Suica新規発行のデータ処理に関するサービス DI
		/// </summary>
		private INewIssueCommuterPassService _newIssueCommuterPassService;

		/// <summary>
		/// クレジットカードに関する処理のサービス DI
		/// </summary>
		private IRegisterCreditCardWhenNewIssueSuicaService _registerCreditCardService;

		/// <summary>
		/// Suica名称（入力）
		/// </summary>
		public string SuicaName
		{
			get => _suicaName;
			set
			{
				// Each assigned value goes through ReplaceUnmappingChar first, so the getter and
				// the change check both use the converted text rather than the raw input.
				value = value.ReplaceUnmappingChar();
				this.RaiseAndSetIfChanged(ref _suicaName, value);
			}
		}

		private string _suicaName = "";

		/// <summary>
		/// Suica名称エラーメッセージ
		/// </summary>
		public string SuicaNameErrMsg { get; set; }

		/// <summary>
		/// SUICA名称バリデートチェック失敗時のイベントハンドラ
		/// </summary>
		public Interaction<Unit, Unit> ValidationSuicaNameInteraction { get; } = new Interaction<Unit, Unit>();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="backgroundTaskService">バックグラウンドタスクサービス</param>
		/// <param name="appState">アプリケーションの状態遷移サービス</param>
		/// <param name="newIssueCommuterPassService">Suica新規発行のデータ処理に関するサービス</param>
		/// <param name="registerCreditCardService">クレジットカードに関する処理のサービス</param>
		public RegisterNameNewIssueCommuterPassViewModel(
			IBackgroundTaskService backgroundTaskService,
			IAppStateService appState,
			INewIssueCommuterPassService newIssueCommuterPassService,
			IRegisterCreditCardWhenNewIssueSuicaService registerCreditCardService)
			: base(backgroundTaskService, appState)
		{
			_newIssueCommuterPassService = newIssueCommuterPassService;
			_registerCreditCardService = registerCreditCardService;

			FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
		}

		/// <summary>
		/// フッター 登録するボタン押下時
		/// </summary>
		public ReactiveCommand<Unit, Unit> FooterButton_Click { get; }


		private async Task<Unit> FooterButton_ClickImpl()
		{
			// Trimming first means a name of only spaces is checked and stored as empty, which
			// later receives the default name.
			string suicaName = SuicaName.Trim();

			MSValidationCheckResult result = MSValidationCheck.JudgeRule27(suicaName);
			// The message is set before the interaction is raised, so a handler reading
			// SuicaNameErrMsg sees this check's text. The property raises no change notification.
			this.SuicaNameErrMsg = MSValidationUtil.JudgeRule27(result);
			// Only CharTypeError and LengthError stop the command here. Every other result goes on
			// to the card check.
			switch (result)
			{
				case MSValidationCheckResult.CharTypeError:
					await ValidationSuicaNameInteraction.Handle(Unit.Default);
					return Unit.Default;

				case MSValidationCheckResult.LengthError:
					await ValidationSuicaNameInteraction.Handle(Unit.Default);
					return Unit.Default;
			}

			// クレジットカードへ登録処理
			bool registeredResult = await ExecuteBackGroundTask(async (cancellationToken) =>
			{
				return await _registerCreditCardService.GetRegisteredOtherCreditCards();
			});
			// This runs whether or not the card check returned true, so the name is published even
			// when the screen does not move.
			_newIssueCommuterPassService.SuicaName.OnNext(string.IsNullOrEmpty(suicaName) ? "名称未登録" : suicaName);

			// On false the command ends here and the user stays on this screen.
			if (registeredResult)
			{
				Transition<SelectRegisterCreditCardNewIssueCommuterPassViewModel>();
			}
			return Unit.Default;
		}
	}
}
