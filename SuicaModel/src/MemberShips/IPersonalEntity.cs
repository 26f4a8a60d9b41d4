/*
 * Holds a person's entered details and exports them as a CheckCreditCardInfoDataRequest.Personal,
 * with Initialize declared alongside.
 */
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Constants;

namespace Suica.Model.MemberShips
{
    /// <summary>
    /// hope is 0 and noHope is 1, set explicitly, so these numbers survive any reordering.
    /// </summary>
    public enum NotifyExpiredMail
    {
        hope = 0,
        noHope = 1,
    }

    public interface IPersonalEntity
    {
        string LastName { get; set; }
        string FirstName { get; set; }
        eGender? Gender { get; set; }
        string BirthDate { get; set; }
        string ZipCode { get; set; }
        string PhoneNumber { get; set; }
        string MailAddress { get; set; }
        string SubMailAddress { get; set; }
        string SuicaPasswordAfter { get; set; }
        NotifyExpiredMail? CreditCardExpiredMail { get; set; }

        void Initialize();
        CheckCreditCardInfoDataRequest.Personal ExportPersonal();
    }
}
