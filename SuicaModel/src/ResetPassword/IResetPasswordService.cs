/*
 * Declares the password-reset flow. ReplaySubjects hold the entered identity, the confirmation
 * code and the new password, and each of the three server steps returns a BusinessResultCode.
 */
using Suica.Model.Enum;
using System.Reactive.Subjects;

namespace Suica.Model.ResetPassword
{
    public interface IResetPasswordService
    {
        ReplaySubject<string> MailAddress { get; }
        ReplaySubject<string> SubMailAddress { get; }
        ReplaySubject<string> FirstName { get; }
        ReplaySubject<string> LastName { get; }
        ReplaySubject<string> InputBirthDay { get; }
        ReplaySubject<int?> BirthYear { get; }
        ReplaySubject<int?> BirthMonth { get; }
        ReplaySubject<int?> BirthDay { get; }
        ReplaySubject<string> ConfirmCode { get; }
        ReplaySubject<string> Password { get; }
        /// <summary>
        /// The only member with a setter, so the whole subject instance can be replaced and not
        /// just its value.
        /// </summary>
        BehaviorSubject<string> BusinessType { get; set; }
        Task<BusinessResultCode> GetAuthenticationCodeObservable();
        Task<BusinessResultCode> CheckAuthenticationCodeObservable();
        Task<BusinessResultCode> UpdatePasswordObservable();
        /// <summary>
        /// Synchronous and returns nothing.
        /// </summary>
        void TempStoreAccessToken();
    }
}
