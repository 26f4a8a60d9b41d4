/*
 * Two view models for changing the membership mail address with a confirmation code. In the
 * publish view model, the user enters a main or sub mail address, which is kept in the
 * change-membership service's subjects. Its send commands check the address format, ask the
 * service for a code in a background task and, when that returns true, move to the check view
 * model. The check view model shows the masked address supplied by the service and validates the
 * typed code. It then verifies the code, updates the address, reports success, reloads membership
 * info and pops back to the membership screen.
 */
using Suica.Model;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Suica.Model.Services;
using ReactiveUI;
using MFCCommonLibrary;
using Suica.Model.TextResourceProvider;
using Suica.Model.ApplicationStates;
using Suica.Model.ChangeMembership;

namespace Suica.ViewModel
{
	/// <summary>
	/// Second step of the flow; relies on the service already holding the address chosen on the
	/// publish screen.
	/// </summary>
	public class ChangeMembershipConfirmCodeCheckViewModel : SuicaBaseViewModel
	{
		/// <summary>
		/// 変更通知なし認証コード
		/// </summary>
		private string _confirmCode;

		/// <summary>
		/// 認証コード画面の表示用文言(マスク済み指定メールアドレス)
		/// </summary>
		public string MaskedMailAddress => _textResourceProvider.GetTextResourceById(
            "ADSC-0904-02",
            "descriptionText",
            _maskedMailAddress.Value);

		/// <summary>
		/// 認証コードエラーメッセージ
		/// </summary>
		public string ConfirmCodeErrMsg { get; set; }
		
		/// <summary>
		/// 認証コード
		/// </summary>
		public string ConfirmCode
		{
			get => _confirmCode;
			set
			{
				_confirmCode = value;
				// Raising the change lets the WhenAnyValue in IsInputsValid re-run, which enables
				// or disables UpdateMembershipMailAddress as the user types.
				this.RaisePropertyChanged();
			}
		}

		#region interactions
		/// <summary>
		/// Each interaction is awaited by the view model, so the flow waits until the view's
		/// handler completes before going on.
		/// </summary>
		public Interaction<Unit, Unit> ShowUpdateMailAddressSucceeded { get; } = new Interaction<Unit, Unit>();
		public Interaction<Unit, Unit> ShowUpdateMailAddressError { get; } = new Interaction<Unit, Unit>();
		public Interaction<Unit, Unit> ValidationConfirmCodeInteraction { get; } = new Interaction<Unit, Unit>();
		#endregion

		#region command

		/// <summary>
		///  会員情報の変更の通知先メールアドレスの更新処理メソッド
		/// </summary>
		public ReactiveCommand<Unit, Unit> UpdateMembershipMailAddress { get; private set; }

		#endregion

		private readonly IChangeMembershipService _changeMembershipService;
		private readonly ITextResourceProvider _textResourceProvider;

		/// <summary>
		/// Holds the latest masked address pushed by the service; MaskedMailAddress inserts this
		/// value into the text resource each time it is read.
		/// </summary>
		private readonly ObservableAsPropertyHelper<string> _maskedMailAddress;
		public ChangeMembershipConfirmCodeCheckViewModel(
			IBackgroundTaskService backgroundTaskService,
			IAppStateService appState,
			IChangeMembershipService changeMembershipService,
			ITextResourceProvider textResourceProvider)
			: base(backgroundTaskService, appState, null)
		{
			_changeMembershipService = changeMembershipService;
			_textResourceProvider = textResourceProvider;

			// The subscription stays alive until _disposeBag is disposed.
			_maskedMailAddress = _changeMembershipService.MaskedMailAddress
				.ToProperty(this, x => x.MaskedMailAddress)
				.DisposeWith(_disposeBag);

			// The command can run only while ConfirmCode has at least one character: null gives
			// null?.Length > 0, which is false, "" gives false and "123" gives true.
			UpdateMembershipMailAddress = CreateMSAsyncCommand(UpdateMembershipMailAddressImpl, IsInputsValid);
		}

		/// <summary>
		/// 入力値がすべてかかれているかどうか
		/// </summary>
		private IObservable<bool> IsInputsValid => this.WhenAnyValue(x => x.ConfirmCode, (string confirmCode) => 
		    confirmCode?.Length > 0);

		/// <summary>
		///  会員情報の変更の通知先メールアドレスの更新処理実装
		/// </summary>
		private async Task UpdateMembershipMailAddressImpl()
		{
			//バリデーションチェック
			MSValidationCheckResult confirmCodeValidationRule6;
			// The message is set before the switch so the view's handler for
			// ValidationConfirmCodeInteraction can show the text for this specific failure.
			confirmCodeValidationRule6 = MSValidationCheck.JudgeRule6(ConfirmCode);
			ConfirmCodeErrMsg = MSValidationUtil.JudgeRule6(confirmCodeValidationRule6);

			//入力エラー処理
			switch (confirmCodeValidationRule6)
			{
				// 文字数上限チェックNG
				case MSValidationCheckResult.LengthError:
					// All three listed failures raise the same interaction; only ConfirmCodeErrMsg
					// tells them apart.
					await ValidationConfirmCodeInteraction.Handle(Unit.Default);
					break;
				// 文字種チェックNG
				case MSValidationCheckResult.CharTypeError:
					await ValidationConfirmCodeInteraction.Handle(Unit.Default);
					break;
				// 必須エラー
				case MSValidationCheckResult.NoRequiredError:
					await ValidationConfirmCodeInteraction.Handle(Unit.Default);
					break;
				// Any result not listed above goes on to the server-side checks.
				default:
					await ExecuteBackGroundTask(async (cancellationToken) =>
					{
						// 認証コードチェック
						if (!await _changeMembershipService.CheckAuthenticationCodeObservable(ConfirmCode))
						{
							// Throwing ends the background task before
							// UpdateMailAddressObservable, so the address is not updated when the
							// code check returns false.
							throw new Exception("CheckAuthenticationError");
						}

						// 会員情報の変更(FWM0002)
						if (await _changeMembershipService.UpdateMailAddressObservable())
						{
							// 処理成功
							// 会員情報の変更の通知先メールアドレスの更新処理成功通知
							await ShowUpdateMailAddressSucceeded.Handle(Unit.Default);

							// 最新の会員情報の更新を行う
							await _changeMembershipService.GetMembershipInfoAsync();
							// 会員情報画面の変更の通知先メールアドレスの画面遷移
							this.Transition(PopStackKeys.StartChangeMembershipInfo);
						}
						else
						{
							// A false result from the update is turned into an exception, just
							// like a failed code check.
							throw new Exception("UpdateMailAddressError");
						}
					});
					break;
			}
		}
	}



	/// <summary>
	/// First step of the flow: collects an address and asks the service to send a confirmation code
	/// to it.
	/// </summary>
	public class ChangeMembershipConfirmCodePublishViewModel : SuicaBaseViewModel
	{
		private IChangeMembershipService _changeMembershipService;

		/// <summary>
		/// 変更通知なし認証用メールアドレス
		/// </summary>
		public string MailAddress
		{
			get
			{
				// If the subject has no value, value stays at its default, so the getter returns
				// null.
				_changeMembershipService.InputMailAddress.TryGetValue(out var value);
				return value;
			}
			set
			{
				// Pushing into the service lets later screens and the service's own calls use the
				// address typed here.
				_changeMembershipService.InputMailAddress.OnNext(value);
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// 変更通知なし認証用サブメールアドレス
		/// </summary>
		public string SubMailAddress
		{
			get
			{
				_changeMembershipService.InputSubMailAddress.TryGetValue(out var value);
				return value;
			}
			set
			{
				_changeMembershipService.InputSubMailAddress.OnNext(value);
				this.RaisePropertyChanged();
			}
		}

		private readonly ObservableAsPropertyHelper<bool> _isMailInputValid;
		public bool IsMailInputValid
		{
			get
			{
				return _isMailInputValid.Value;
			}
		}

		private readonly ObservableAsPropertyHelper<bool> _isSubMailInputValid;
		public bool IsSubMailInputValid
		{
			get
			{
				return _isSubMailInputValid.Value;
			}
		}


		#region command

		/// <summary>
		///  バリデーションチェック
		/// </summary>
		public Interaction<MSValidationCheckResult, Unit> ValidationInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();

		/// <summary>
		///  認証コード送信チェック
		/// </summary>
		public ReactiveCommand<Unit, Unit> SendMailCommand { get; private set; }

		/// <summary>
		///  認証コード送信チェック
		/// </summary>
		public ReactiveCommand<Unit, Unit> SendSubMailCommand { get; private set; }

		public ReactiveCommand<Unit, Unit> QuestionButton_Click { get; private set; }

		/// <summary>
		///  認証コード送信チェック
		/// </summary>
		private async Task SendMailCommandImpl(string mailAddress)
		{

			// バリデーションチェック実行
			var mailCheckResult = MSValidationCheck.IsRfc5322MailAddress(mailAddress);
			// A format failure is handed to the view and no code is requested.
			if (mailCheckResult != MSValidationCheckResult.Success)
			{
				await ValidationInteraction.Handle(mailCheckResult);
				return;
			}

			// The bool returned by the service call becomes the result of ExecuteBackGroundTask.
			bool result = await ExecuteBackGroundTask(async (cancellationToken) =>
			{
				return await _changeMembershipService.GetAuthenticationCodeObservable(mailAddress);
			});

			// On false the user stays on this screen with no further action here.
			if (result)
			{
				// 認証コードチェック画面への遷移
				Transition<ChangeMembershipConfirmCodeCheckViewModel>();
				return;
			}
		}


		/// <summary>
		///  メールアドレス戻るイベント
		/// </summary>
		public ReactiveCommand<Unit, Unit> MailGoBackCommond { get; }

		/// <summary>
		///  サブメールアドレス戻るイベント
		/// </summary>
		public ReactiveCommand<Unit, Unit> SubMailGoBackCommond { get; }

		/// <summary>
		///  クイックメニュー「戻る」の処理実装
		/// </summary>
		private void MailGoBackImpl()
		{
			// Clearing through the setter also clears the service's subject, so IsMailInput
			// becomes false and SendMailCommand is disabled.
			MailAddress = "";
			GoBackImpl();
		}

		/// <summary>
		///  クイックメニュー「戻る」の処理実装
		/// </summary>
		private void SubMailGoBackImpl()
		{
			SubMailAddress = "";
			GoBackImpl();
		}

		#endregion

		// 非同期入力値のValidation用オブジェクト
		private IObservable<bool> IsMailInput => this
			.WhenAnyValue(_ => _.MailAddress, (string mailAddress) => !string.IsNullOrEmpty(mailAddress))
			.Publish()
			.RefCount();

		// 非同期入力値のValidation用オブジェクト
		private IObservable<bool> IsSubMailInput => this
			.WhenAnyValue(_ => _.SubMailAddress, (string subMailAddress) => !string.IsNullOrEmpty(subMailAddress))
			.Publish()
			.RefCount();

		/// <summary>
		/// The constructor wires the service streams into properties, builds the validity flags and
		/// creates commands whose can-execute follows those flags.
		/// </summary>
		public ChangeMembershipConfirmCodePublishViewModel(
			IBackgroundTaskService backgroundTaskService, IAppStateService appState, IChangeMembershipService changeMembershipService) :
			base(backgroundTaskService, appState, null)
		{
			_changeMembershipService = changeMembershipService;

			// This subscription is tied to _disposeBag and ends when the view model is disposed.
			_changeMembershipService.MailAddress
				.ToProperty(
					this,
					vm => vm.MailAddress, 
					"MailAddress"
				)
				.DisposeWith(_disposeBag);

			_changeMembershipService.SubMailAddress
				.ToProperty(
					this,
					vm => vm.SubMailAddress, 
					"SubMailAddress"
				)
				.DisposeWith(_disposeBag);

			// IsMailInput builds a new Publish().RefCount() chain each time it is read, so this
			// instance and the one passed to SendMailCommand subscribe separately.
			_isMailInputValid = IsMailInput
				.ToProperty(this, vm => vm.IsMailInputValid)
				.DisposeWith(_disposeBag);

			_isSubMailInputValid = IsSubMailInput
				.ToProperty(this, vm => vm.IsSubMailInputValid)
				.DisposeWith(_disposeBag);

			// Both send commands share SendMailCommandImpl. They differ only in which address is
			// passed and which observable enables them.
			SendMailCommand = CreateMSAsyncCommand(
				() => SendMailCommandImpl(MailAddress),
				IsMailInput);

			SendSubMailCommand = CreateMSAsyncCommand(
				() => SendMailCommandImpl(SubMailAddress),
				IsSubMailInput);

			// The two back commands differ only in which address they clear before calling
			// GoBackImpl.
			MailGoBackCommond = CreateMSCommand(MailGoBackImpl);

			SubMailGoBackCommond = CreateMSCommand(SubMailGoBackImpl);
		}
	}
}
