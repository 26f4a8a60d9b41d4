/*
 * Lists, per input form, the fields that input error messages are keyed to, using one nested enum
 * per form. The SignUp enum holds every Upgrade field and every AddCard field.
 */
namespace Suica.Model.Constants
{
    public static class InputErrorMessageID
    {
        public enum SignUp
        {
            lastNameKanji,
            firstNameKanji,
            lastNameKatakana,
            firstNameKatakana,
            birthday,
            gender,
            postalCode,
            phoneNumber,
            mailAddress,
            suicaPassword,
            secretQuestion,
            secretAnswer,
            suicaName,
            creditCardNumber,
            creditCardPeriod,
        }

        /// <summary>
        /// These members are separate types from SignUp's, so a SignUp value cannot be passed where
        /// an Upgrade value is expected even when the names match.
        /// </summary>
        public enum Upgrade
        {
            lastNameKanji,
            firstNameKanji,
            lastNameKatakana,
            firstNameKatakana,
            birthday,
            gender,
            postalCode,
            phoneNumber,
            mailAddress,
            suicaPassword,
            secretQuestion,
            secretAnswer,
        }

        public enum AddCard
        {
            suicaName,
            creditCardNumber,
            creditCardPeriod
        }
    }
}
