/*
 * Collects a credit card number, holder name and expiry month and year for the Next button, then
 * runs them through tokenization and either 3-D Secure or a card-info check before handing off to
 * a subclass's transition. Every setter for number, name and expiry indexes recomputes
 * IsBtGoNextEnabled, and the number and name setters also push each value into the shared
 * IRegisterCreditCardService. CheckCreditCardImpl validates, writes the cleaned values to the
 * service, then relies on view interactions and background tasks in a fixed order. Subclasses
 * supply the personal data, security-code texts and both final transitions.
 */
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.MemberShips;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using Suica.ViewModel.Extensions;
using Suica.ViewModel.Utility;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Linq;
using Suica.Debug.Utility;
using Suica.Model.Constants;

namespace Suica.ViewModel {
	/// <summary>
	/// Subclasses must assign _idm and _cid, since this class never does and CheckCreditCardImpl
	/// reads IDm and Cid.
	/// </summary>
	public abstract class InputCreditCardNumberBaseViewModel : SuicaBaseViewModel, IBusinessTypeSelectable {

		#region Constructor
		public InputCreditCardNumberBaseViewModel(
			IBackgroundTaskService backgroundTaskService,
			IAppStateService appStateService,
			IRegisterCreditCardService registerCreditCardService) : base(backgroundTaskService, appStateService) {

			_registerCreditCardService = registerCreditCardService;

			//入力状態の確認
			BtGoNext_Click = CreateMSAsyncCommand(CheckCreditCardImpl, null, RxApp.MainThreadScheduler); //[REMACT_ID:0103-21-04]

			//レンズ窓読取画面遷移ボタン
			TransitionCardIOActivity = CreateMSAsyncCommand(TransitionCardIOActivityImpl);

			//クレジットカード有効期限選択時
			CreditCardExpiry_PullDownLeftItemSelected = CreateMSAsyncCommand(CreditCardExpiry_PullDownLeftItemSelectedImpl);

			//右の項目が変更された時
			CreditCardExpiry_PullDownRightItemSelected = CreateMSCommand(CreditCardExpiry_PullDownRightItemSelectedImpl);

			// Mirrors the service's validity and detected card network as bindable properties,
			// disposed together with _disposeBag.
			_isValidCreditCardNumber = registerCreditCardService.IsValidCreditCardNumber.ToProperty(this, x => x.IsValidCreditCardNumber)
					.DisposeWith(_disposeBag);

			_inputCreditCardType = registerCreditCardService.InputCreditCardNetworkObservable.ToProperty(this, x => x.InputCreditCardType)
					.DisposeWith(_disposeBag);

			// The expiry year list covers the current year through fifteen years ahead, so the
			// offered years move with the device clock.
			_yearArray = DateExtension.GetYearArray(DateTime.Now.Year, DateTime.Now.Year + 15, true, "年");
			_monthArray = DateExtension.GetMonthArray(1, 12);

			// Mail and phone come from the card whose Cid matches the default Suica card, and stay
			// null when no card matches. GetMethodUrlAsync later sends them.
			_mailAddress = _appStateService.CardList.FirstOrDefault(card => card.Cid == _appStateService.DefaultSuicaCardCid)?.UserInfo.Personal.MailAddress;
			_phoneNumber = _appStateService.CardList.FirstOrDefault(card => card.Cid == _appStateService.DefaultSuicaCardCid)?.UserInfo.Personal.PhoneNumber;
		}
		#endregion
		#region Member
		private readonly IRegisterCreditCardService _registerCreditCardService;
		#endregion

		#region Property
		/// <summary>
		/// Exposed through IDm. This class never assigns it, so reading IDm before a subclass does
		/// would dereference null.
		/// </summary>
		protected ObservableAsPropertyHelper<string> _idm;
		public string IDm {
			get {
				return _idm.Value;
			}
		}

		protected ObservableAsPropertyHelper<string> _cid;
		public string Cid {
			get {
				return _cid.Value;
			}
		}

		protected string _mailAddress;
		public string MailAddress {
			get => _mailAddress;
			set => this.RaiseAndSetIfChanged(ref _mailAddress, value);
		}

		protected string _phoneNumber;
		public string PhoneNumber {
			get => _phoneNumber;
			set => this.RaiseAndSetIfChanged(ref _phoneNumber, value);
		}

		private ObservableAsPropertyHelper<bool> _isValidCreditCardNumber;
		public bool IsValidCreditCardNumber {
			get {
				return _isValidCreditCardNumber.Value;
			}
		}

		public IObservable<bool> IsCheckCreditCardExecuting {
			get;
			private set;
		}

		private string _inputCreditCardNumber;
		///<summary>クレジットカード番号</summary>
		public string InputCreditCardNumber {
			get {
				return _inputCreditCardNumber;
			}
			set {
				// The value reaches the service before the change check, so the service sees every
				// assignment, even one equal to the current value.
				_registerCreditCardService.InputCreditCardNumber.OnNext(value);
				this.RaiseAndSetIfChanged(ref _inputCreditCardNumber, value);
				IsBtGoNextEnabledCheck();
			}
		}

		private string _inputCreditHolderName;
		///<summary>名義</summary>
		public string InputCreditHolderName {
			get {
				return _inputCreditHolderName;
			}
			set {
				_registerCreditCardService.InputCreditHolderName.OnNext(value);
				this.RaiseAndSetIfChanged(ref _inputCreditHolderName, value);
				IsBtGoNextEnabledCheck();
			}
		}

		/// <summary>クレジットカード登録完了ボタン押下時の通知プロパティ[IV_I033_Button_Click]</summary>
		public ReactiveCommand<Unit, Unit> GoNext { get; private set; }

		/// <summary>クレジットカード有効期限 月のピッカービューで変更が行われた時に通知されるプロパティ。[IV_I039_SelectedRowChanged ]</summary>
		public ReactiveCommand<Unit, Unit> CreditCardExpiry_PullDownLeftItemSelected { get; private set; }

		private int _creditCardExpiryMonthSelectedIndex;
		///<summary>クレジットカード有効期限-月</summary>
		public int CreditCardExpiryMonthSelectedIndex {
			get {
				return _creditCardExpiryMonthSelectedIndex;
			}
			set {
				this.RaiseAndSetIfChanged(ref _creditCardExpiryMonthSelectedIndex, value);
			}
		}

		/// <summary>クレジットカード有効期限 年のピッカービューで変更が行われた時に通知されるプロパティ。[IV_I039_SelectedRowChanged ]</summary>
		public ReactiveCommand<Unit, Unit> CreditCardExpiry_PullDownRightItemSelected { get; private set; }

		private int _creditCardExpiryYearSelectedIndex;
		///<summary>クレジットカード有効期限-年</summary>
		public int CreditCardExpiryYearSelectedIndex {
			get {
				return _creditCardExpiryYearSelectedIndex;
			}
			set {
				this.RaiseAndSetIfChanged(ref _creditCardExpiryYearSelectedIndex, value);
			}
		}


		private IList<IntValueArrayData> _yearArray { get; set; }
		public IList<IntValueArrayData> YearArray {
			get {
				return _yearArray;
			}
		}

		private IList<IntValueArrayData> _monthArray;
		public IList<IntValueArrayData> MonthArray {
			get {
				return _monthArray;
			}
			set {
				this.RaiseAndSetIfChanged(ref _monthArray, value);
			}
		}

		private bool _isBtGoNextEnabled;
		public bool IsBtGoNextEnabled {
			get {
				return _isBtGoNextEnabled;
			}
			set {
				this.RaiseAndSetIfChanged(ref _isBtGoNextEnabled, value);
			}
		}

		/// <summary>クレジットカード有効期限（Input）変更時のコマンド</summary>
		public ReactiveCommand<Tuple<int, int>, Unit> InputCardExpired { get; private set; }

		private readonly ObservableAsPropertyHelper<eCreditCardType?> _inputCreditCardType;
		public eCreditCardType? InputCreditCardType {
			get {
				return _inputCreditCardType.Value;
			}
		}

		public ReactiveCommand<Unit, Unit> BtGoNext_Click { get; private set; }
		public ReactiveCommand<Unit, Unit> TransitionCardIOActivity { get; private set; }

		public abstract string SecurityCodeConfirmationForNecessity { get; }
		public abstract string SecurityCodeConfirmationAfterInput { get; }


		public abstract MobileSuicaNGAPI.API.NACMSB.CheckCreditCardInfoDataRequest.Personal CreatePersonal(IPersonalEntity personalEntity);


		public Interaction<String, Unit> ValidationErrorInteraction { get; } = new Interaction<string, Unit>();
		public Interaction<Unit, Unit> ToTokenedNumberInteraction { get; } = new Interaction<Unit, Unit>();
		public Interaction<Unit, bool?> ThreeDSecureAuthenticationInteraction { get; } = new Interaction<Unit, bool?>();
		public Interaction<Unit, Unit> TransitionCardIOActivityInteraction { get; } = new Interaction<Unit, Unit>();
		#endregion

		#region Method

		/// <summary>レンズ窓読取画面遷移</summary>
		private async Task TransitionCardIOActivityImpl() {
			await TransitionCardIOActivityInteraction.Handle(Unit.Default);
		}

		/// <summary>入力状態の確認。[IV_I033_Button_Click]</summary>
		protected virtual async Task CheckCreditCardImpl() {

			#region '項目単体受入エラーチェック'
			string cleanCreditCardNumber = InputCreditCardNumber.ConvertToDontSpaceSeparated();
			MSValidationCheckResult rule10result = MSValidationCheck.JudgeRule10(cleanCreditCardNumber);
			var rule10ErrorMessage = MSValidationUtil.JudgeRule10(rule10result);
			if (rule10result != MSValidationCheckResult.Success) {
				await ValidationErrorInteraction.Handle(rule10ErrorMessage);
				return;
			}

			// Indexes read here assume the pickers stay within the arrays; a null IntValue falls
			// back to 0.
			int creditCardExpiryYear = YearArray[_creditCardExpiryYearSelectedIndex].IntValue ?? 0;
			int creditCardExpiryMonth = MonthArray[_creditCardExpiryMonthSelectedIndex].IntValue ?? 0;

			// D4 and D2 pad with zeros, so year 2027 and month 3 give "202703", and a null year
			// gives "0000".
			MSValidationCheckResult rule14result = MSValidationCheck.JudgeRule14(creditCardExpiryYear.ToString("D4") + creditCardExpiryMonth.ToString("D2"));
			var rule14ErrorMessage = MSValidationUtil.JudgeRule14(rule14result);
			if (rule14result != MSValidationCheckResult.Success) {
				await ValidationErrorInteraction.Handle(rule14ErrorMessage);
				return;
			}

			// Trims before validating, so leading or trailing spaces alone do not fail the name
			// check.
			MSValidationCheckResult rule34result = MSValidationCheck.JudgeRule34(InputCreditHolderName.Trim());
			var rule34ErrorMessage = MSValidationUtil.JudgeRule34(rule34result);
			if (rule34result != MSValidationCheckResult.Success) {
				await ValidationErrorInteraction.Handle(rule34ErrorMessage);
				return;
			}

			// 受入値クリーニング処理
			InputCreditHolderName = InputCreditHolderName.Trim();

			#endregion

			_registerCreditCardService.InputCreditCardNumber.OnNext(cleanCreditCardNumber);
			_registerCreditCardService.InputCreditHolderName.OnNext(InputCreditHolderName);
			// Repeats the expiry string built for the rule 14 check, so the service receives
			// exactly the value that passed validation.
			_registerCreditCardService.CardPeriod.OnNext((YearArray[_creditCardExpiryYearSelectedIndex].IntValue ?? 0).ToString("D4") + (MonthArray[_creditCardExpiryMonthSelectedIndex].IntValue ?? 0).ToString("D2"));

			//3Dセキュアワンタイムパスワード取得 
			string? tokenizationOneTimePassword = await ExecuteBackGroundTask(async cancellationToken => {
				//authinfoを再取得し
				var response = await _registerCreditCardService.GetAuthInfoForTokenConvAsync().ConfigureAwait(false);
				if (MobileSuicaNGAPI.Util.WebApiUtil.Succeeded(response?.Header)) {
					return response?.CardList.FirstOrDefault()?.OneTimePassword;
				}
				return null;
			}, "");

			if (tokenizationOneTimePassword == null) {
				return;
			}

			_registerCreditCardService.TokenizationOneTimePassword.OnNext(tokenizationOneTimePassword);
			// Clearing the tokenized number first means a value left over from an earlier attempt
			// cannot pass the check below.
			_registerCreditCardService.TokenedCreditCardNumber.OnNext(null);
			await ToTokenedNumberInteraction.Handle(Unit.Default);
			// The view must have started tokenization during the interaction above. Awaiting an
			// observable resumes with its last value once it completes.
			string tokenedCreditCardNumber = await _registerCreditCardService.TokenedCardNumbereObservable;

			// トークン化処理に成功し、トークン化されたカード番号に値が入っているならば3Dセキュア認証を行う
			//リクエスト電文「TokenizationOneTimePassword」、「TokenedCreditCardNumber」に値を持つ。
			if (string.IsNullOrEmpty(tokenedCreditCardNumber) == false && await PreCheckThreeDSecureAuthenticationPossibleAsync()) {
				//TdsrTransID：3Dセキュア認証結果確認時に使用する文字列設定
				string tdsrTransID = "";

				TransitionType transitionType = await ExecuteBackGroundTask(async cancellationToken => {
					//3Dセキュア認証に必要な情報を検索、
					var response =
					await _registerCreditCardService
						.CheckThreeDSecureAuthenticationPossibleAsync(IDm, Cid, this)
						.ConfigureAwait(false);

					//状態を保持する
					_registerCreditCardService.InputCreditCardNetwork.OnNext(response?.CardList?.FirstOrDefault()?.CardType);

					// Only when the first returned card reports 3-D Secure available does the flow
					// fetch a method URL. Otherwise it asks the card-info check whether a security
					// code is needed.
					if (response?.CardList?.FirstOrDefault()?.ThreeDSecureAuthStatus == true) {
						//->3Dセキュア検証ベンダーの認証ページに遷移する。
						var estGetMethodUrlResponse =
						await _registerCreditCardService
							.GetMethodUrlAsync(IDm, Cid, MailAddress, PhoneNumber)
							.ConfigureAwait(false);
						// Takes the transaction ID from the first card and stores it in the
						// service for the later result check.
						tdsrTransID = estGetMethodUrlResponse?.CardList?[0].TdsrTransID;
						_registerCreditCardService.TdsrTransID.OnNext(tdsrTransID);

						//遷移先ページを呼ぶ
						return TransitionType.ThreeDSecure;
					} else {
						var creditCardInfoData = await _registerCreditCardService.CheckCreditCardWhenChargeAsync(this.IDm, this.Cid, this)
						.ConfigureAwait(false);
						//入力された内容をクレジットカードの情報確認APIにかけ、必要であれば遷移先ページを呼ぶ。
						return creditCardInfoData?.CardList?.FirstOrDefault()?.RequireSecurityCode == true ? TransitionType.RequireSecurityCode : TransitionType.NonRequireSecurityCode;
					}
				}, "");

				if (transitionType == TransitionType.ThreeDSecure) {
					// The view's answer has three outcomes: null abandons and clears the entered
					// number, false stops, and true goes on to verify the result.
					bool? confirmResult = await ThreeDSecureAuthenticationInteraction.Handle(Unit.Default);
					if (confirmResult == null) {
						// Assigning null through the property also pushes null to the service and
						// turns the Next button off.
						InputCreditCardNumber = null;
						return;
					} else if (confirmResult == false) {
						return;
					}

					// ThrowIfError raises on a failed header, so reaching the return means the 3-D
					// Secure result passed and the security code step is skipped.
					transitionType = await ExecuteBackGroundTask(async cancellationToken => {
						//3Dセキュア認証結果確認
						MobileSuicaNGAPI.Util.WebApiUtil.ThrowIfError((await _registerCreditCardService.CheckThreeDSecureResult(IDm, Cid).ConfigureAwait(false))?.Header);
						return TransitionType.NonRequireSecurityCode;
					}, "");
				}

				// Only RequireSecurityCode and NonRequireSecurityCode reach a transition;
				// ThreeDSecure has been replaced above or the method has already returned.
				if (transitionType == TransitionType.RequireSecurityCode) {
					Transition();
				} else if (transitionType == TransitionType.NonRequireSecurityCode) {
					NonRequireSecurityCodeTransition();
				}
			}
		}

		/// <summary>
		/// Subclasses can override this to return false, which ends CheckCreditCardImpl right after
		/// tokenization with no transition.
		/// </summary>
		protected virtual Task<bool> PreCheckThreeDSecureAuthenticationPossibleAsync() {
			return Task.FromResult(true);
		}


		private enum TransitionType {
			ThreeDSecure = 0b000,
			RequireSecurityCode = 0b001,
			NonRequireSecurityCode = 0b010,
		}

		/// <summary>親子順の確認にかかわらず固定遷移先</summary>
		public abstract void Transition();

		public abstract void NonRequireSecurityCodeTransition();

		/// <summary>クレジットカード有効期限 月のピッカービューで変更が行われた時に通知されるメソッド。</summary>
		private Task CreditCardExpiry_PullDownLeftItemSelectedImpl() {
			IsBtGoNextEnabledCheck();
			return Task.CompletedTask;
		}

		/// <summary>次へボタンの活性状態を判定する</summary>
		private bool IsBtGoNextEnabledCheck() {
			// Index 0 of either picker counts as no selection, so both must be moved off their
			// first entry and both text fields be non-empty.
			IsBtGoNextEnabled =
				CreditCardExpiryYearSelectedIndex != 0 &&
				CreditCardExpiryMonthSelectedIndex != 0 &&
				!string.IsNullOrEmpty(InputCreditCardNumber) &&
				!string.IsNullOrEmpty(InputCreditHolderName);
			return IsBtGoNextEnabled;
		}

		/// <summary>
		/// クレジットカード有効期限 年のピッカービューで変更が行われた時に
		/// 選択中の月が選択肢に無ければ0にする。[IV_I039_SelectedRowChanged]
		/// </summary>
		private void CreditCardExpiry_PullDownRightItemSelectedImpl() {

			// Only writes a debug log when the year index is at or past the end of YearArray;
			// processing continues.
			if (YearArray.Count <= CreditCardExpiryYearSelectedIndex) {
				Logger.Debug("YearArray.Count <= CreditCardExpiryYearSelectedIndex");
			}

			//選択中の月を保持し、年が更新されても同じ月を選択状態にする
			IntValueArrayData selectedMonth = MonthArray[CreditCardExpiryMonthSelectedIndex];

			// If the current month entry has no value, or no valued entry matches it, the month
			// picker returns to index 0 and the Next button turns off. Otherwise the index moves
			// to the first entry holding the same value, so an entry valued 5 keeps the earliest
			// index carrying 5.
			if (selectedMonth.IntValue == null || MonthArray.Where(m => m.IntValue != null).Any(m => m.IntValue == selectedMonth.IntValue) == false)
				CreditCardExpiryMonthSelectedIndex = 0;
			else
				CreditCardExpiryMonthSelectedIndex = MonthArray
					.Select((m, i) => new { Value = m, Index = i })
					.FirstOrDefault(m => m.Value.IntValue == selectedMonth.IntValue)?.Index ?? 0;

			IsBtGoNextEnabledCheck();
		}
		#endregion

	}


}
