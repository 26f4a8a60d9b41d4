using System;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Utils;

namespace Suica.Model.ChangeMembership;

/// <summary>
/// Reads the logged-in member's record (NAKAMD01) for the current card and changes it (NAKAMD02):
/// name and birthday, zip code, phone, mail addresses (a new address after its mailed code,
/// NAKAMD04/05), mail wishes and password.
/// </summary>
public class ChangeMembershipService : IChangeMembershipService
{
	private readonly IWebAPI _webAPI;
	private readonly IAppStateService _appStateService;

	private readonly ReplaySubject<bool> _canChangeGeneralInfo = new(1);
	private readonly ReplaySubject<string> _lastName = new(1);
	private readonly ReplaySubject<string> _firstName = new(1);
	private readonly ReplaySubject<int?> _birthYear = new(1);
	private readonly ReplaySubject<int?> _birthMonth = new(1);
	private readonly ReplaySubject<int?> _birthDay = new(1);
	private readonly ReplaySubject<string> _zipCode = new(1);
	private readonly ReplaySubject<string> _phoneNumber = new(1);
	private readonly ReplaySubject<string> _mailAddress = new(1);
	private readonly ReplaySubject<string> _subMailAddress = new(1);
	private readonly ReplaySubject<string> _maskedMailAddress = new(1);
	private readonly ReplaySubject<string> _maskedSubMailAddress = new(1);
	private readonly ReplaySubject<string> _idm = new(1);
	/// <summary>The one-time code of the last mailed confirm code; the check replaces it with the one the update sends.</summary>
	private string _oneTimeCode;
	/// <summary>The main address as the server last gave it.</summary>
	private string _registeredMailAddress;

	public ChangeMembershipService(IWebAPI webAPI, IAppStateService appStateService)
	{
		_webAPI = webAPI;
		_appStateService = appStateService;
	}

	public IObservable<bool> CanChangeGeneralInfo => _canChangeGeneralInfo.AsObservable();
	public IObservable<string> LastName => _lastName.AsObservable();
	public BehaviorSubject<string> InputLastName { get; } = new(null);
	public IObservable<string> FirstName => _firstName.AsObservable();
	public BehaviorSubject<string> InputFirstName { get; } = new(null);
	public BehaviorSubject<string> InputBirthDate { get; } = new(null);
	public IObservable<int?> BirthYear => _birthYear.AsObservable();
	public IObservable<int?> BirthMonth => _birthMonth.AsObservable();
	public IObservable<int?> BirthDay => _birthDay.AsObservable();
	public BehaviorSubject<int?> InputBirthYear { get; } = new(null);
	public BehaviorSubject<int?> InputBirthMonth { get; } = new(null);
	public BehaviorSubject<int?> InputBirthDay { get; } = new(null);
	public BehaviorSubject<eGender?> InputGender { get; } = new(null);
	public IObservable<string> ZipCode => _zipCode.AsObservable();
	public BehaviorSubject<string> InputZipCode { get; } = new(null);
	public IObservable<string> PhoneNumber => _phoneNumber.AsObservable();
	public BehaviorSubject<string> InputPhoneNumber { get; } = new(null);
	public IObservable<string> MailAddress => _mailAddress.AsObservable();
	public IObservable<string> SubMailAddress => _subMailAddress.AsObservable();
	public BehaviorSubject<string> InputMailAddress { get; } = new(null);
	public BehaviorSubject<string> InputSubMailAddress { get; } = new(null);
	public BehaviorSubject<bool> RegisterSubMailFromBanner { get; } = new(false);
	public IObservable<string> MaskedMailAddress => _maskedMailAddress.AsObservable();
	public IObservable<string> MaskedSubMailAddress => _maskedSubMailAddress.AsObservable();
	public ReplaySubject<GetUserInfoDataResponse.eHope> IsCreditCardExpiredMail { get; } = new(1);
	public ReplaySubject<GetUserInfoDataResponse.eHope> IsPassExpiredMail { get; } = new(1);
	public IObservable<bool> IsGenderInput => InputGender.Select(g => g != null).Publish().RefCount();
	/// <summary>The card the member's record was last read for; completes after one value, so it can be awaited.</summary>
	public IObservable<string> IdmValueObsevable => _idm.Take(1);
	/// <summary>The current card's CID, known from login on; completes after one value.</summary>
	public IObservable<string> CidValueObsevable => _appStateService.CurrentSuicaCardCidSubject.Take(1);

	public Task<bool> GetMembershipInfoAsync() => LoadUserInfoAsync();

	public Task<bool> GetMailSendSettingAsync() => LoadUserInfoAsync();

	public async Task<bool> UpdateSendMailSettingObservable(bool isCreditCardExpiredMail, bool isPassExpiredMail)
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new UpdateUserInfoRequest();
		request.AddCard_31(idm, cid,
			isCreditCardExpiredMail ? UpdateUserInfoRequest.eHope.hope : UpdateUserInfoRequest.eHope.noHope,
			isPassExpiredMail ? UpdateUserInfoRequest.eHope.hope : UpdateUserInfoRequest.eHope.noHope);
		if (!await UpdateAsync(request))
		{
			return false;
		}
		IsCreditCardExpiredMail.OnNext(isCreditCardExpiredMail ? GetUserInfoDataResponse.eHope.hope : GetUserInfoDataResponse.eHope.noHope);
		IsPassExpiredMail.OnNext(isPassExpiredMail ? GetUserInfoDataResponse.eHope.hope : GetUserInfoDataResponse.eHope.noHope);
		return true;
	}

	public async Task<bool> UpdateGeneralInfoObservable()
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new UpdateUserInfoRequest();
		// The date typed as one string wins; else it is packed as yyyyMMdd from its parts.
		var birthday = string.IsNullOrEmpty(InputBirthDate.Value)
			? $"{InputBirthYear.Value:D4}{InputBirthMonth.Value:D2}{InputBirthDay.Value:D2}"
			: InputBirthDate.Value;
		request.AddCard_01(idm, cid, new UpdateUserInfoRequest.Personal
		{
			LastNameKana = InputLastName.Value,
			FirstNameKana = InputFirstName.Value,
			Birthday = birthday,
			Sex = InputGender.Value,
		});
		return await UpdateAsync(request);
	}

	public async Task<bool> UpdateZipCodeObservable()
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new UpdateUserInfoRequest();
		request.Header.BusinessType = UpdateUserInfoRequest.BusinessType_02;
		request.AddCard(idm, cid, null, new UpdateUserInfoRequest.Personal { ZipCode = InputZipCode.Value });
		return await UpdateAsync(request);
	}

	public async Task<bool> UpdatePhoneNumberObservable()
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new UpdateUserInfoRequest();
		request.Header.BusinessType = UpdateUserInfoRequest.BusinessType_02;
		request.AddCard(idm, cid, null, new UpdateUserInfoRequest.Personal { PhoneNumber = InputPhoneNumber.Value });
		return await UpdateAsync(request);
	}

	/// <summary>
	/// Sends the typed main and sub addresses (an empty input leaves that address as it is) with
	/// the one-time code of the confirm code the member typed.
	/// </summary>
	public async Task<bool> UpdateMailAddressObservable()
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new UpdateUserInfoRequest();
		request.AddCard_02(idm, cid,
			string.IsNullOrEmpty(InputMailAddress.Value) ? null : InputMailAddress.Value.ReplaceYenToBackSlash(),
			string.IsNullOrEmpty(InputSubMailAddress.Value) ? null : InputSubMailAddress.Value.ReplaceYenToBackSlash(),
			_oneTimeCode);
		if (!await UpdateAsync(request))
		{
			return false;
		}
		InputMailAddress.OnNext("");
		InputSubMailAddress.OnNext("");
		return true;
	}

	/// <summary>The member chooses to have no sub address: the card's record is sent with an empty one.</summary>
	public async Task<UpdateUserInfoResponse> UpdateUserInfoNotRegisterSubMailAddressAsync(string idm, string cid)
	{
		var request = new UpdateUserInfoRequest();
		request.AddCard_02(idm, cid, null, "", null);
		return await _webAPI.UpdateUserInfoAsync(request);
	}

	public async Task<bool> DeleteSubMailAddressObservable()
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new UpdateUserInfoRequest();
		request.AddCard_02(idm, cid, null, "", null);
		return await UpdateAsync(request);
	}

	public async Task<bool> UpdatePasswordObservable(string passwordBefore, string passwordAfter)
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new UpdateUserInfoRequest();
		request.AddCard_21(idm, cid, passwordBefore, passwordAfter);
		return await UpdateAsync(request);
	}

	/// <summary>The member confirms the registered address is still right: it is sent back unchanged.</summary>
	public async Task<bool> CancelChangeMailaddressObservable()
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new UpdateUserInfoRequest();
		request.AddCard_02(idm, cid, _registeredMailAddress, null, null);
		return await UpdateAsync(request);
	}

	/// <summary>Has a confirm code mailed to the address; keeps the one-time code that names it.</summary>
	public async Task<bool> GetAuthenticationCodeObservable(string mailaddress)
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new GetConfirmCodeRequest();
		request.Header.BusinessType = GetConfirmCodeRequest.BusinessType_03;
		request.AddCard(idm, cid);
		request.SetMailAddress(mailaddress.ReplaceYenToBackSlash());
		var response = await _webAPI.GetConfirmCodeAsync(request);
		if (!WebApiUtil.Succeeded(response?.Header) || string.IsNullOrEmpty(response.Result?.OneTimeCode))
		{
			return false;
		}
		_oneTimeCode = response.Result.OneTimeCode;
		_maskedMailAddress.OnNext(response.Result.MailAddress.ReplaceBackSlashToYen());
		_maskedSubMailAddress.OnNext(response.Result.SubMailAddress.ReplaceBackSlashToYen());
		return true;
	}

	public async Task<bool> CheckAuthenticationCodeObservable(string confirmCode)
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new CheckConfirmCodeRequest();
		request.Header.BusinessType = CheckConfirmCodeRequest.BusinessType_03;
		request.AddCard(idm, cid);
		request.SetConfirmCode(_oneTimeCode, confirmCode);
		var response = await _webAPI.CheckConfirmCodeAsync(request);
		if (!WebApiUtil.Succeeded(response?.Header) || string.IsNullOrEmpty(response.Result?.OneTimeCode))
		{
			return false;
		}
		_oneTimeCode = response.Result.OneTimeCode;
		return true;
	}

	/// <summary>
	/// Reads the record of the current card (the first card the member holds when none is chosen)
	/// and hands each value to its observable and to its input, so the edit dialogs open with it.
	/// </summary>
	private async Task<bool> LoadUserInfoAsync()
	{
		var (idm, cid) = await CurrentCardAsync();
		var request = new GetUserInfoDataRequest();
		request.Header.BusinessType = GetUserInfoDataRequest.BusinessType_02;
		request.AddCard(idm, cid);
		var response = await _webAPI.GetUserInfoDataAsync(request);
		var card = response?.CardList?.FirstOrDefault();
		if (!WebApiUtil.Succeeded(response?.Header) || card?.UserInfo?.Personal == null)
		{
			Logger.Debug("Required response value:UserInfo.Personal is null");
			return false;
		}
		var personal = card.UserInfo.Personal;
		int? birthYear = null, birthMonth = null, birthDay = null;
		if (DateTime.TryParseExact(personal.Birthday, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var birthday))
		{
			(birthYear, birthMonth, birthDay) = (birthday.Year, birthday.Month, birthday.Day);
		}

		_idm.OnNext(card.IDm);
		_canChangeGeneralInfo.OnNext(card.UserInfo.Status?.GeneralInfoPermit ?? false);
		_lastName.OnNext(personal.LastNameKana);
		_firstName.OnNext(personal.FirstNameKana);
		_birthYear.OnNext(birthYear);
		_birthMonth.OnNext(birthMonth);
		_birthDay.OnNext(birthDay);
		_zipCode.OnNext(personal.ZipCode);
		_phoneNumber.OnNext(personal.PhoneNumber);
		_registeredMailAddress = personal.MailAddress;
		_mailAddress.OnNext(personal.MailAddress.ReplaceBackSlashToYen());
		_subMailAddress.OnNext(personal.MailAddress2.ReplaceBackSlashToYen());
		IsCreditCardExpiredMail.OnNext(personal.CreditCardExpiredMail ?? GetUserInfoDataResponse.eHope.noHope);
		IsPassExpiredMail.OnNext(personal.PassExpiredMail ?? GetUserInfoDataResponse.eHope.noHope);

		InputLastName.OnNext(personal.LastNameKana);
		InputFirstName.OnNext(personal.FirstNameKana);
		InputBirthDate.OnNext(personal.Birthday);
		InputBirthYear.OnNext(birthYear);
		InputBirthMonth.OnNext(birthMonth);
		InputBirthDay.OnNext(birthDay);
		InputGender.OnNext(personal.Sex);
		InputZipCode.OnNext(personal.ZipCode);
		InputPhoneNumber.OnNext(personal.PhoneNumber);
		return true;
	}

	/// <summary>The current card, else the member's first card, as the server lists them.</summary>
	private async Task<(string IDm, string Cid)> CurrentCardAsync()
	{
		var card = await _appStateService.GetAvailableCardFirstOrDefault(false, false, false, false);
		return (card?.IDm, card?.Cid);
	}

	private async Task<bool> UpdateAsync(UpdateUserInfoRequest request)
	{
		var response = await _webAPI.UpdateUserInfoAsync(request);
		return WebApiUtil.Succeeded(response?.Header);
	}
}
