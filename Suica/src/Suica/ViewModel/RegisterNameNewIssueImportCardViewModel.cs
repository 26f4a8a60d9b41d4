/*
 * Handles the name-entry step of an imported-card new issue. The footer command trims the entered
 * name and checks it with JudgeRule27. A character-type or length error sets SuicaNameErrMsg and
 * raises ValidationSuicaNameInteraction. Otherwise a background call asks the credit-card service
 * about registered cards. Only when it returns true is the name, or a fixed default for an empty
 * one, pushed to InputSuicaName and the screen moved to imported-card credit-card selection.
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
	/// 取込カード新規発行の新規発行名称登録画面VM
	/// </summary>
	public class RegisterNameNewIssueImportCardViewModel : SuicaBaseViewModel
	{
		/// <summary>
		/// Suica新規発行のデータ処理に関するサービス DI
		/// </summary>
		private INewIssueSuicaService _newIssueSuicaService;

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
				// The stored value is the output of ReplaceUnmappingChar, so bindings read back
				// the converted text.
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
		/// <param name="newIssueSuicaService">Suica新規発行のデータ処理に関するサービス</param>
		/// <param name="registerCreditCardService">クレジットカードに関する処理のサービス</param>
		public RegisterNameNewIssueImportCardViewModel(
			IBackgroundTaskService backgroundTaskService,
			IAppStateService appState,
			INewIssueSuicaService newIssueSuicaService,
			IRegisterCreditCardWhenNewIssueSuicaService registerCreditCardService)
			: base(backgroundTaskService, appState)
		{
			_newIssueSuicaService = newIssueSuicaService;
			_registerCreditCardService = registerCreditCardService;

			FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
		}

		/// <summary>
		/// フッター 登録するボタン押下時
		/// </summary>
		public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }


		private async Task FooterButton_ClickImpl()
		{
			// A name of only spaces becomes empty here, and if validation passes it later gets the
			// default name.
			string suicaName = SuicaName.Trim();
			MSValidationCheckResult result = MSValidationCheck.JudgeRule27(suicaName);
			// The message is assigned before the interaction is raised so the handler can read it.
			// It has no change notification.
			this.SuicaNameErrMsg = MSValidationUtil.JudgeRule27(result);
			switch (result)
			{
				case MSValidationCheckResult.CharTypeError:
				// Both error kinds share one path. Any other result falls through to the card
				// check.
				case MSValidationCheckResult.LengthError:
					await ValidationSuicaNameInteraction.Handle(Unit.Default);
					return;
			}

			// クレジットカードへ登録処理
			bool registeredResult = await ExecuteBackGroundTask(async (cancellationToken) =>
			{
				return await _registerCreditCardService.GetRegisteredOtherCreditCards();
			});

			// When the result is false, nothing is published and no transition happens, so the
			// entered name is not pushed to the service.
			if (registeredResult)
			{
				// An empty trimmed name is replaced by the fixed default before publishing.
				_newIssueSuicaService.InputSuicaName.OnNext(string.IsNullOrEmpty(suicaName) ? "名称未登録" : suicaName);
				Transition<SelectRegisterCreditCardNewIssueImportCardViewModel>();
			}
		}
	}
}
