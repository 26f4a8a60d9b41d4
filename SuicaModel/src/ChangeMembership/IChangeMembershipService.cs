/*
 * Membership change contract built on paired streams. Server-side values such as LastName, ZipCode
 * or MailAddress are read-only observables, while matching Input* BehaviorSubjects hold what is
 * being edited, so a new subscriber immediately gets the current edit. Every async operation
 * returns Task<bool> except UpdateUserInfoNotRegisterSubMailAddressAsync, which returns the raw
 * response and takes idm and cid. The password, authentication-code and mail-setting calls receive
 * their values as arguments; the other update and delete calls take none.
 */
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Constants;

namespace Suica.Model.ChangeMembership;

public interface IChangeMembershipService
{
	Task<bool> GetMembershipInfoAsync();
	Task<bool> GetMailSendSettingAsync();
	Task<bool> UpdateSendMailSettingObservable(bool isCreditCardExpiredMail, bool isPassExpiredMail);
	Task<bool> UpdateGeneralInfoObservable();
	Task<bool> UpdateZipCodeObservable();
	Task<bool> UpdatePhoneNumberObservable();
	Task<bool> UpdateMailAddressObservable();
	Task<UpdateUserInfoResponse> UpdateUserInfoNotRegisterSubMailAddressAsync(string idm, string cid);
	Task<bool> DeleteSubMailAddressObservable();
	Task<bool> UpdatePasswordObservable(string passwordBefore, string passwordAfter);
	Task<bool> CancelChangeMailaddressObservable();
	Task<bool> GetAuthenticationCodeObservable(string mailaddress);
	Task<bool> CheckAuthenticationCodeObservable(string confirmCode);

	IObservable<bool> CanChangeGeneralInfo { get; }
	IObservable<string> LastName { get; }
	BehaviorSubject<string> InputLastName { get; }
	IObservable<string> FirstName { get; }
	BehaviorSubject<string> InputFirstName { get; }
	BehaviorSubject<string> InputBirthDate { get; }
	IObservable<int?> BirthYear { get; }
	IObservable<int?> BirthMonth { get; }
	IObservable<int?> BirthDay { get; }
	/// <summary>
	/// Birth date can be edited both as the single InputBirthDate string and as these separate
	/// nullable year, month and day subjects.
	/// </summary>
	BehaviorSubject<int?> InputBirthYear { get; }
	BehaviorSubject<int?> InputBirthMonth { get; }
	BehaviorSubject<int?> InputBirthDay { get; }
	BehaviorSubject<eGender?> InputGender { get; }
	IObservable<string> ZipCode { get; }
	BehaviorSubject<string> InputZipCode { get; }
	IObservable<string> PhoneNumber { get; }
	BehaviorSubject<string> InputPhoneNumber { get; }
	IObservable<string> MailAddress { get; }
	IObservable<string> SubMailAddress { get; }
	BehaviorSubject<string> InputMailAddress { get; }
	BehaviorSubject<string> InputSubMailAddress { get; }
	BehaviorSubject<bool> RegisterSubMailFromBanner { get; }
	IObservable<string> MaskedMailAddress { get; }
	IObservable<string> MaskedSubMailAddress { get; }
	/// <summary>
	/// These are ReplaySubjects rather than BehaviorSubjects, so they have no initial value and
	/// emit nothing to a subscriber until something is pushed.
	/// </summary>
	ReplaySubject<GetUserInfoDataResponse.eHope> IsCreditCardExpiredMail { get; }
	ReplaySubject<GetUserInfoDataResponse.eHope> IsPassExpiredMail { get; }
	IObservable<bool> IsGenderInput { get; }
	IObservable<string> IdmValueObsevable { get; }
	IObservable<string> CidValueObsevable { get; }
}
