/*
 * Runs a membership sign-up flow against the web API: it sends a confirmation code to a mail
 * address, verifies it, submits personal and credit card data as a provisional registration,
 * writes the issued card onto the FeliCa chip, and logs in. Each API reply returns a new one-time
 * code or key, which is pushed into a subject and sent with the next request, so the calls depend
 * on this order: GetAuthenticationCodeObservable, CheckAuthenticationCodeObservable,
 * RegisterUserInfoObservable, then LoginObservable. Form values live in subjects that the UI can
 * bind to, and they are copied into the shared personal entity only after a successful
 * registration.
 */
using System.Linq;
using System.Reactive.Linq;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Exceptions;
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKALG;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.API.NATEST;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.LaunchApplication;
using Suica.Model.MemberShips;
using Suica.Model.Utils;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAVAME;

namespace Suica.Model.RegisterMembership
{
	public class RegisterMembershipService : IRegisterMembershipService
	{
		private readonly IWebAPI _webAPI;
		private readonly IAppStateService _appStateService;
		private readonly IPersonalEntity _personalEntity;
		private readonly IFelicaProvider _felicaProvider;
		private readonly ILaunchAppService _launchAppService;
		private readonly IRefleshTokenProvider _refleshTokenProvider;
		/// <summary>
		/// Set to true when RegisterUserInfoObservable performs its own re-login on the new-issue
		/// path. LoginObservable then returns true without calling the API. This class never resets
		/// it.
		/// </summary>
		private bool _loginDone;

		public RegisterMembershipService(
			IWebAPI webAPI,
			IAppStateService appStateService,
			IPersonalEntity personalEntity,
			IFelicaProvider felicaProvider,
			ILaunchAppService launchAppService,
			IRefleshTokenProvider refleshTokenProvider)
		{
			_webAPI = webAPI;
			_appStateService = appStateService;
			_personalEntity = personalEntity;
			_felicaProvider = felicaProvider;
			_launchAppService = launchAppService;
			_refleshTokenProvider = refleshTokenProvider;
			// ReplaySubject(1) starts with no value, so pushing null gives late subscribers
			// something to receive immediately. Field initializers have already run, so both
			// subjects exist here.
			MaskedMailAddress.OnNext(null);
			_importedCard.OnNext(null);
		}

		/// <summary>
		/// Holds the latest one-time code. Each step replaces it with the code the server returns,
		/// and the next request sends it back.
		/// </summary>
		private BehaviorSubject<string> _oneTimeCode = new BehaviorSubject<string>("");
		/// <summary>
		/// Set after the code check and after registration. Login reads it.
		/// </summary>
		private BehaviorSubject<string> _oneTimeKey = new BehaviorSubject<string>("");
		private BehaviorSubject<string> _mailAddress = new BehaviorSubject<string>("");
		/// <summary>
		/// The address as the server echoes it back, converted for display.
		/// </summary>
		public ReplaySubject<string> MaskedMailAddress { get; } = new ReplaySubject<string>(1);
		public BehaviorSubject<string> MailAddress => _mailAddress;

		/// <summary>
		/// These form fields start as null. CommitPersonalEntity keeps the entity's existing value
		/// for any field that is still null.
		/// </summary>
		private BehaviorSubject<string> _lastName = new BehaviorSubject<string>(null);
		private BehaviorSubject<string> _firstName = new BehaviorSubject<string>(null);
		private BehaviorSubject<string> _suicaPasswordAfter = new BehaviorSubject<string>(null);
		private BehaviorSubject<string> _inputBirthDay = new BehaviorSubject<string>(null);
		private BehaviorSubject<int?> _birthYear = new BehaviorSubject<int?>(null);
		private BehaviorSubject<int?> _birthMonth = new BehaviorSubject<int?>(null);
		private BehaviorSubject<int?> _birthDay = new BehaviorSubject<int?>(null);
		private BehaviorSubject<eGender?> _gender = new BehaviorSubject<eGender?>(null);
		private BehaviorSubject<string> _zipcode = new BehaviorSubject<string>(null);
		private BehaviorSubject<string> _cellphoneNumber = new BehaviorSubject<string>(null);
		private ReplaySubject<GetSuicaCardInfoResponse.Card> _importedCard = new ReplaySubject<GetSuicaCardInfoResponse.Card>(1);
		/// <summary>
		/// Provisional user number from the registration reply. The ME change and GetCard requests
		/// depend on it.
		/// </summary>
		public int? UserNumberTemp { get; private set; }
		public bool IsSuicaCardImported { get; set; }

		/// <summary>
		/// Set by GetEvdenexMemberInfo when the mail check fails with one of its listed message
		/// IDs, and cleared when the check passes.
		/// </summary>
		public WebApiWarningException EvdenexMailAddressError { get; set; }
		public string EvdenexSession { get; set; }

		/// <summary>
		/// Sends the entered address and returns false unless the result code is "0000" and a
		/// one-time code is present. It throws only if the mail subject cannot be read.
		/// </summary>
		public async Task<bool> GetAuthenticationCodeObservable()
		{
			if (!_mailAddress.TryGetValue(out string mailAddress))
			{
				throw new ArgumentException("Error occured in GetAuthenticationCode");
			}

			var response = await GetAuthenticationCodeImpl(mailAddress);

			if (response?.Header?.ResultCode != "0000")
			{
				return false;
			}

			if (response?.Result?.OneTimeCode == null)
			{
				Logger.Debug("Required response value:OnetimeCode is null");
				return false;
			}
			// ReplaceBackSlashToYen reverses the yen-to-backslash conversion applied before
			// sending in GetAuthenticationCodeImpl.
			MaskedMailAddress.OnNext(response.Result.MailAddress.ReplaceBackSlashToYen());
			_oneTimeCode.OnNext(response.Result.OneTimeCode);
			return true;
		}

		/// <summary>
		/// Makes two calls. The first verifies the user's code against the stored one-time code and
		/// must return both a new code and a new key. The second registers the address as a
		/// provisional card. The address reaches the personal entity only after both calls succeed.
		/// </summary>
		public async Task<bool> CheckAuthenticationCodeObservable(string confirmCode)
		{
			var currentOneTimeCode = _oneTimeCode.Value;
			var checkConfirmCodeResponse = await CheckAuthenticationCodeImpl(confirmCode);
			if (checkConfirmCodeResponse?.Header?.ResultCode != "0000")
			{
				return false;
			}

			if (checkConfirmCodeResponse.Result?.OneTimeCode == null)
			{
				Logger.Debug("Required response value:OneTimeCode is null");
				return false;
			}

			if (checkConfirmCodeResponse.Result.OneTimeKey == null)
			{
				Logger.Debug("Required response value:OneTimeKey is null");
				return false;
			}

			// Stored before the mail check, so the later registration request sends the code from
			// this reply.
			_oneTimeCode.OnNext(checkConfirmCodeResponse.Result.OneTimeCode);
			_oneTimeKey.OnNext(checkConfirmCodeResponse.Result.OneTimeKey);

			var checkMailResponse = await CheckMailAddressImpl();

			if (checkMailResponse?.Header?.ResultCode != "0000")
			{
				return false;
			}

			// 認証用メールアドレスを保存
			if (!_mailAddress.TryGetValue(out string mailAddress))
			{
				Logger.Debug("Value MailAddress is null");
				return false;
			}

			_personalEntity.MailAddress = mailAddress;

			return true;
		}

		/// <summary>
		/// Pairs the stored one-time code with the code the user typed.
		/// </summary>
		private async Task<CheckConfirmCodeResponse> CheckAuthenticationCodeImpl(string confirmCode)
		{
			var request = new CheckConfirmCodeRequest();
			request.Header.BusinessType = "01";
			request.SetConfirmCode(_oneTimeCode.Value, confirmCode);

			return await _webAPI.CheckConfirmCodeAsync(request);
		}

		/// <summary>
		/// Builds a provisional-registration request that carries only the mail address.
		/// GetEvdenexMemberInfo also calls it and catches selected warnings it raises.
		/// </summary>
		private async Task<RegistUserInfoTempProcessResponse> CheckMailAddressImpl()
		{
			var request = new RegistUserInfoTempProcessRequest();

			if (!_mailAddress.TryGetValue(out string mailAddress))
			{
				throw new ArgumentException("MailAddress Error");
			}
			request.AddCard_21(mailAddress);

			return await _webAPI.RegistUserInfoTempProcessAsync(request);
		}

		/// <summary>
		/// The request shape depends on the chip's SeType. For "00", the chip IDm is read, the
		/// business type is "02", the card is added with only personal and credit data, and the
		/// code and session are attached separately. Any other SeType passes them all to
		/// AddCard_02.
		/// </summary>
		private async Task<RegistUserInfoTempProcessResponse> RequestRegisterUserInfoTempProcessAsync(
			RegistUserInfoTempProcessRequest.CreditCard creditCard)
		{
			var request = new RegistUserInfoTempProcessRequest();

			if (!_mailAddress.TryGetValue(out string mailAddress))
			{
				throw new ArgumentException("MailAddress Error");
			}
			RegistUserInfoTempProcessRequest.Personal
				personal = PerseInputUserInfoToPersonal();
			personal.MailAddress = mailAddress;

			if (string.Equals((await _felicaProvider.GetSeInfo()).SeType, "00"))
			{
				string idm = await _felicaProvider.GetIDmIgnoreTimeoutException();
				request.Header.BusinessType = "02";
				request.AddCard(
					idm: idm,
					cid: null,
					group: null,
					personal: personal,
					creditCard: creditCard,
					ticketFace: null,
					passRouteInfoList: null,
					settlementInfo: null,
					chargedAmount: null);
				request.SetOneTimeCode(_oneTimeCode.Value, EvdenexSession);
			}
			else
			{
				request.AddCard_02(personal, creditCard, _oneTimeCode.Value, EvdenexSession);
			}

			return await _webAPI.RegistUserInfoTempProcessAsync(request);
		}

		/// <summary>
		/// Runs these steps in order: expiry check, provisional registration, ME change, chip info,
		/// GetCard, writing to the chip, and chip refresh. On the new-issue path it then re-logs in
		/// and looks up the card. It returns false at the first failed step. The personal entity is
		/// committed only when every step passes.
		/// </summary>
		public async Task<bool> RegisterUserInfoObservable(
			RegistUserInfoTempProcessRequest.CreditCard creditCard,
			string suicaNumber,
			DateTime? suicaExpiredDate)
		{
			// Raised for the expiry check, registration, ME change and SeInfo read. Every exit
			// before GetCard lowers it, as does the line just before GetCard.
			_appStateService.ResultCode2xxxErrorFromLinkageDataApi = true;
			//Suicaカードを新規発行する場合のみ、入力された有効期限と一致するか確認する
			if (!string.IsNullOrEmpty(suicaNumber) && suicaExpiredDate != null)
			{
				var meCheckResponse = await RequestMECheckAsync(suicaNumber, suicaExpiredDate.Value);
				if (meCheckResponse?.Header?.ResultCode != "0000")
				{
					_appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
					return false;
				}
			}

			//本会員の申込
			var registUserInfoTempProcessResponse = await RequestRegisterUserInfoTempProcessAsync(creditCard);
			if (registUserInfoTempProcessResponse?.Header?.ResultCode != "0000")
			{
				_appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
				return false;
			}
			// UserNumberTemp is required here because the ME change and GetCard calls both read
			// its Value.
			if (registUserInfoTempProcessResponse.UserNumberTemp == null)
			{
				_appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
				Logger.Debug("Required response value:UserNumberTemp is null");
				return false;
			}
			if (registUserInfoTempProcessResponse.OneTimeCode == null)
			{
				_appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
				Logger.Debug("Required response value:OneTimeCode is null");
				return false;
			}

			UserNumberTemp = registUserInfoTempProcessResponse.UserNumberTemp;
			_oneTimeCode.OnNext(registUserInfoTempProcessResponse.OneTimeCode);
			// Kept so the re-login below, and LoginObservable, send the key from this
			// registration.
			_oneTimeKey.OnNext(registUserInfoTempProcessResponse.OneTimeKey);

			//Suicaカードを新規発行する場合のみ、変更登録を実施する
			if (!string.IsNullOrEmpty(suicaNumber) && suicaExpiredDate != null)
			{
				// Links the card to the new provisional user, using the one-time code just
				// returned by registration.
				var meChangeResponse = await RequestMEChangeAsync(
					suicaNumber,
					suicaExpiredDate.Value,
					UserNumberTemp.Value,
					_oneTimeCode.Value);
				if (meChangeResponse?.Header?.ResultCode != "0000")
				{
					_appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
					return false;
				}
			}

			//チップ情報取得
			var seInfo = await _felicaProvider.GetSeInfo();
			if (seInfo == null)
			{
				_appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
				Logger.Debug("SeInfo not set on Property.json");
				return false;
			}

			_appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
			//Suicaカード情報の取得
			var getCardResponse = await RequestGetCardAsync(UserNumberTemp.Value, seInfo);
			if (getCardResponse?.Header?.ResultCode != "0000")
			{
				return false;
			}

			if (getCardResponse.IssueData == null)
			{
				Logger.Debug("Required response value:IssueData is null");
				return false;
			}

			// Writes the linkage data and OTP onto the chip. A null result means the write failed.
			ICard issueCard = await _felicaProvider.IssueNewCard(
				getCardResponse.IssueData.LinkageData,
				getCardResponse.IssueData.Otp);

			//Suicaカードがチップに書込みされたかを確認
			await _appStateService.RefleshChip(true);
			if (issueCard == null)
			{
				Logger.Debug("failed to issue SuicaCard to chip.");
				return false;
			}

			if (!string.IsNullOrEmpty(suicaNumber) && suicaExpiredDate != null)
			{
				//再ログイン
				if (!_oneTimeKey.TryGetValue(out string oneTimeKeyValue))
				{
					return false;
				}
				// Login needs the IDms of the cards now on the chip. An empty list throws instead
				// of returning false.
				List<ICard> passList = await _felicaProvider.GetCardList(false);
				if (passList == null || !passList.Any())
				{
					throw new InvalidRequestException(
						InvalidRequestException.eTypeIsFeliCaCardNotRegistrated);
				}
				var loginResponse = await LoginImpl(oneTimeKeyValue, passList);
				if (loginResponse?.Header?.ResultCode != "0000")
				{
					return false;
				}

				if (loginResponse?.Result?.GroupUserNumber != null)
				{
					_appStateService.SetGroupUserNumber((int)loginResponse.Result.GroupUserNumber);
				}

				//パス情報の取得
				List<GetSuicaCardInfoRequest.eTarget> targetList =
					new List<GetSuicaCardInfoRequest.eTarget>()
					{
						GetSuicaCardInfoRequest.eTarget.all,
					};
				await _appStateService.GetSuicaCardInfoAsync(targetList);
				await _launchAppService.UpdateFirebaseToken();
				// Set before the card lookup, so a later LoginObservable skips logging in even if
				// the lookup below fails.
				_loginDone = true;

				// Finds the issued card in the refreshed list by matching both IDm and Cid. The
				// card must carry commuter pass ticket face data to count as found.
				GetSuicaCardInfoResponse.Card importedCard = _appStateService.CardList.FirstOrDefault(card =>
					 card.IDm == issueCard.GetIDm() &&
					 card.Cid == issueCard.GetCid());

				if (importedCard?.CommuterPassInfo?.TicketFace == null)
				{
					Logger.Debug("Can't find issuedCard in CardList.");
					return false;
				}

				_importedCard.OnNext(importedCard);
			}

			CommitPersonalEntity();
			return true;
		}

		/// <summary>
		/// Skips the API once registration has already logged in. Otherwise it logs in with the
		/// stored one-time key and the IDms of the chip's cards, stores the group user number when
		/// one is returned, then refreshes card info and the Firebase token.
		/// </summary>
		public async Task<bool> LoginObservable()
		{
			if (_loginDone)
			{
				return true;
			}
			if (!_oneTimeKey.TryGetValue(out string oneTimeKeyValue))
			{
				return false;
			}

			List<ICard> passList = await _felicaProvider.GetCardList(false);
			if (passList == null || !passList.Any())
			{
				throw new InvalidRequestException(
					InvalidRequestException.eTypeIsFeliCaCardNotRegistrated);
			}

			var loginResponse = await LoginImpl(oneTimeKeyValue, passList);
			if (loginResponse?.Header?.ResultCode != "0000")
			{
				return false;
			}

			if (loginResponse?.Result?.GroupUserNumber != null)
			{
				_appStateService.SetGroupUserNumber((int)loginResponse.Result.GroupUserNumber);
			}

			//パス情報の取得
			await _appStateService.GetSuicaCardInfoAsync(true);
			await _launchAppService.UpdateFirebaseToken();
			return true;
		}

		/// <summary>
		/// Fetches user info for the given state and fills the form subjects from the first card's
		/// personal data. The birthday goes to InputBirthDay as yyyyMMdd, not to the year, month
		/// and day subjects. It then runs the mail check: the four listed warning IDs are stored,
		/// and other exceptions propagate.
		/// </summary>
		public async Task GetEvdenexMemberInfo(string state)
		{
			var request = new GetEvdenexUserInfoRequest();
			request.Header.BusinessType = "00";
			request.SetState(state);

			var response = await _webAPI.GetEvdenexUserInfoAsync(request);
			var card = response.CardList.FirstOrDefault();
			var personal = card?.UserInfo?.Personal;

			// 氏名、電話番号、生年月日、メールアドレスを保持

			if (personal != null)
			{
				LastName.OnNext(personal.LastNameKana);
				FirstName.OnNext(personal.FirstNameKana);
				CellphoneNumber.OnNext(personal.PhoneNumber);
				InputBirthDay.OnNext(personal.Birthday?.ToString("yyyyMMdd"));
				MailAddress.OnNext(personal.MailAddress);
			}
			else
			{
				// Without personal data the address is reset to empty, so an earlier address is
				// not reused by the mail check below.
				MailAddress.OnNext("");
			}

			List<string> mailaddresErrorList = new List<string>() { "MNAKAENI00020", "MNAKAENI00021", "MNAKAENI00022", "MNAKAENI00023" };
			try
			{
				await CheckMailAddressImpl();
				EvdenexMailAddressError = null;
			}
			catch (WebApiWarningException exception) when (mailaddresErrorList.Contains(exception.MessageID))
			{
				EvdenexMailAddressError = exception;
			}
		}

		private async Task<IssueNewCardResponse> IssueNewCardAsync(GetCardResponse._IssueData issueData, ISeInfo seInfo)
		{
			var request = new IssueNewCardRequest();
			request.Header.ApiID = "NATEST01";
			request.Header.BusinessType = "00";
			if (_appStateService.HasGroupUserNumber)
			{
				request.SetPayload(issueData.CardNumber, issueData.Otp, seInfo.SeType, _appStateService.GroupUserNumber.ToString());
			}
			else
			{
				request.SetPayload(issueData.CardNumber, issueData.Otp, seInfo.SeType);
			}
			return await _webAPI.IssueNewCardAsync(request);
		}

		/// <summary>
		/// Business type "01" checks the expiry date and converts the provisional user.
		/// </summary>
		private async Task<RequestMEChangeResponse> RequestMEChangeAsync(string suicaNumber, DateTime expiredDate, int userNumberTemp, string oneTimeCode)
		{
			var requestMECheckRequest = new RequestMEChangeRequest();
			requestMECheckRequest.SetPayload(suicaNumber, expiredDate, userNumberTemp, oneTimeCode);
			requestMECheckRequest.Header.BusinessType = "01"; // 指定期日確認＋仮会員からの変更指定
			return await _webAPI.RequestMEChangeAsync(requestMECheckRequest);
		}

		/// <summary>
		/// Check-only call. It sends zero and null because no provisional user or code exists yet.
		/// </summary>
		private async Task<RequestMEChangeResponse> RequestMECheckAsync(string suicaNumber, DateTime expiredDate)
		{
			var request = new RequestMEChangeRequest();
			request.SetPayload(suicaNumber, expiredDate, 0, null);
			request.Header.BusinessType = "03"; // 指定期日確認
			return await _webAPI.RequestMEChangeAsync(request);
		}

		/// <summary>
		/// Combines the provisional user number with the chip's SE identifiers so the server can
		/// prepare issue data for that chip.
		/// </summary>
		private async Task<GetCardResponse> RequestGetCardAsync(int userNumberTemp, ISeInfo seInfo)
		{
			var request = new GetCardRequest();
			request.SetUserInfoTemp(userNumberTemp);
			request.SetIssueData(seInfo.SeId, seInfo.SepId, seInfo.SeType);
			return await _webAPI.GetCardAsync(request);
		}

		private async Task<GetConfirmCodeResponse> GetAuthenticationCodeImpl(string email)
		{
			var request = new GetConfirmCodeRequest();
			request.Header.BusinessType = "01";
			// Converted before sending. The reply is converted back in
			// GetAuthenticationCodeObservable.
			request.SetMailAddress(email.ReplaceYenToBackSlash());
			return await _webAPI.GetConfirmCodeAsync(request);
		}

		/// <summary>
		/// Adds each card's IDm, skipping empty ones. A refresh token is saved whenever the reply
		/// carries one, before callers check the result code.
		/// </summary>
		private async Task<LoginResponse> LoginImpl(string oneTimeKey, List<ICard> passList)
		{
			var request = new LoginRequest();
			request.SetOneTimeKeyWhenEvdenex(oneTimeKey);

			if (passList != null && passList.Any())
			{
				foreach (ICard card in passList)
				{
					string idm = card.GetIDm();
					if (!string.IsNullOrEmpty(idm))
					{
						request.AddCard(idm);
					}
				}
			}

			var response = await _webAPI.LoginAsync(request);
			string refleshToken = response?.Result?.RefreshToken;
			if (refleshToken != null)
			{
				_refleshTokenProvider.SaveToken(refleshToken);
			}

			return response;
		}
		public BehaviorSubject<string> LastName => _lastName;
		public BehaviorSubject<string> FirstName => _firstName;
		public BehaviorSubject<string> SuicaPasswordAfter => _suicaPasswordAfter;
		public BehaviorSubject<string> InputBirthDay => _inputBirthDay;

		public BehaviorSubject<int?> BirthYear => _birthYear;
		public BehaviorSubject<int?> BirthMonth => _birthMonth;
		public BehaviorSubject<int?> BirthDay => _birthDay;
		public BehaviorSubject<eGender?> Gender => _gender;
		/// <summary>
		/// Emits true once a gender is set. Publish().RefCount() shares a single subscription to
		/// the subject among this pipeline's subscribers, and each property read builds a new
		/// pipeline.
		/// </summary>
		public IObservable<bool> IsGenderInput => _gender.Select(g => g != null).Publish().RefCount();
		public BehaviorSubject<string> ZipCode => _zipcode;
		public BehaviorSubject<string> CellphoneNumber => _cellphoneNumber;
		/// <summary>
		/// Replays the most recent card to new subscribers, starting with the null pushed in the
		/// constructor.
		/// </summary>
		public IObservable<GetSuicaCardInfoResponse.Card> ImportedCard => _importedCard.AsObservable().Publish().RefCount();

		public void InitializePersonalEntity()
		{
			_personalEntity.Initialize();
		}
		/// <summary>
		/// Builds the request's personal data from the subjects. The birthday comes from the year,
		/// month and day subjects, not from InputBirthDay.
		/// </summary>
		private RegistUserInfoTempProcessRequest.Personal PerseInputUserInfoToPersonal()
		{
			var birthDateYYYYMMDD = ParseBirthDateToYYYYMMDD();

			return new RegistUserInfoTempProcessRequest.Personal
			{
				LastNameKana = _lastName.Value,
				FirstNameKana = _firstName.Value,
				Birthday = birthDateYYYYMMDD,
				Sex = _gender.Value,
				ZipCode = _zipcode.Value,
				PhoneNumber = _cellphoneNumber.Value,
				MailAddress = _mailAddress.Value,
				SuicaPasswordAfter = _suicaPasswordAfter.Value,
			};
		}

		/// <summary>
		/// The ?? keeps the entity's existing value wherever a form field is null.
		/// ParseBirthDateToYYYYMMDD never returns null, so BirthDate is always overwritten.
		/// </summary>
		private void CommitPersonalEntity()
		{
			var birthDateYYYYMMDD = ParseBirthDateToYYYYMMDD();

			_personalEntity.LastName = _lastName.Value ?? _personalEntity.LastName;
			_personalEntity.FirstName = _firstName.Value ?? _personalEntity.FirstName;
			_personalEntity.BirthDate = birthDateYYYYMMDD ?? _personalEntity.BirthDate;
			_personalEntity.Gender = _gender.Value ?? _personalEntity.Gender;
			_personalEntity.ZipCode = _zipcode.Value ?? _personalEntity.ZipCode;
			_personalEntity.PhoneNumber = _cellphoneNumber.Value ?? _personalEntity.PhoneNumber;
			_personalEntity.MailAddress = _mailAddress.Value ?? _personalEntity.MailAddress;
			_personalEntity.SuicaPasswordAfter = _suicaPasswordAfter.Value ?? _personalEntity.SuicaPasswordAfter;
		}

		/// <summary>
		/// Pads and concatenates the three parts, so year 1990, month 4 and day 7 give "19900407".
		/// All three subjects must hold a value, because Nullable Value throws
		/// InvalidOperationException on null.
		/// </summary>
		private string ParseBirthDateToYYYYMMDD()
		{
			string year = _birthYear.Value!.Value.ToString("D4");
			string month = _birthMonth.Value!.Value.ToString("D2");
			string day = _birthDay.Value!.Value.ToString("D2");

			return year + month + day;
		}
	}
}
