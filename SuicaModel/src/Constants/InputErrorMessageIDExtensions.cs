/*
 * Maps each case of three input-error enums, for sign-up, upgrade and adding a card, to a message
 * ID string held in one static dictionary per enum. Each class reads only its own table: RawValue
 * looks up a case's ID, AllCases and AllCasesString copy the keys or values into new lists, and
 * Contains answers the reverse question of whether a given ID belongs to that table. The same
 * field can carry different IDs per screen. For example, creditCardPeriod is MFRI5K287 under
 * SignUp but MFRI5K290 under AddCard, so callers must use the matching enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Suica.Model.Constants
{
    public static class SignUpExtensions
    {
        /// <summary>
        /// Every SignUp case that RawValue may receive needs a row here, because the dictionary
        /// lookup throws KeyNotFoundException for a missing key.
        /// </summary>
        private static Dictionary<InputErrorMessageID.SignUp, string> TABLE = new Dictionary<InputErrorMessageID.SignUp, string>()
        {
            { InputErrorMessageID.SignUp.lastNameKanji, "MFRI5K275"},
            { InputErrorMessageID.SignUp.firstNameKanji, "MFRI5K276"},
            { InputErrorMessageID.SignUp.lastNameKatakana, "MFRI5K277"},
            { InputErrorMessageID.SignUp.firstNameKatakana, "MFRI5K278"},
            { InputErrorMessageID.SignUp.birthday, "MFRI5K279"},
            { InputErrorMessageID.SignUp.gender, "MFRI5K280"},
            { InputErrorMessageID.SignUp.postalCode, "MFRI5K281"},
            { InputErrorMessageID.SignUp.phoneNumber, "MFRI5K282"},
            { InputErrorMessageID.SignUp.mailAddress, "MFRI5K272"},
            { InputErrorMessageID.SignUp.suicaPassword, "MFRI5K273"},
            { InputErrorMessageID.SignUp.secretQuestion, "MFRI5K284"},
            { InputErrorMessageID.SignUp.secretAnswer, "MFRI5K285"},
            { InputErrorMessageID.SignUp.suicaName, "MFRI5K274"},
            { InputErrorMessageID.SignUp.creditCardNumber, "MFRI5K286"},
            { InputErrorMessageID.SignUp.creditCardPeriod, "MFRI5K287"}
        };
        public static String RawValue(this InputErrorMessageID.SignUp signUp) =>
            TABLE[signUp];

        public static List<InputErrorMessageID.SignUp> AllCases() =>
            TABLE.Keys.ToList();

        public static List<String> AllCasesString() =>
            TABLE.Values.ToList();

        /// <summary>
        /// Scans every value with an exact, case-sensitive comparison and is true when at least one
        /// ID matches. A null messageID matches nothing and yields false.
        /// </summary>
        public static Boolean Contains(String messageID) =>
            TABLE.Where(kvp => kvp.Value.Equals(messageID)).ToList().Count > 0;
    }

    public static class UpgradeExtensions
    {
        /// <summary>
        /// Holds the Upgrade IDs under the same rule as the SignUp table: a case with no row here
        /// makes RawValue throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<InputErrorMessageID.Upgrade, string> TABLE = new Dictionary<InputErrorMessageID.Upgrade, string>()
        {
            { InputErrorMessageID.Upgrade.lastNameKanji, "MFRI5K291"},
            { InputErrorMessageID.Upgrade.firstNameKanji, "MFRI5K292"},
            { InputErrorMessageID.Upgrade.lastNameKatakana, "MFRI5K293"},
            { InputErrorMessageID.Upgrade.firstNameKatakana, "MFRI5K294"},
            { InputErrorMessageID.Upgrade.birthday, "MFRI5K295"},
            { InputErrorMessageID.Upgrade.gender, "MFRI5K296"},
            { InputErrorMessageID.Upgrade.postalCode, "MFRI5K297"},
            { InputErrorMessageID.Upgrade.phoneNumber, "MFRI5K298"},
            { InputErrorMessageID.Upgrade.mailAddress, "MFRI5K288"},
            { InputErrorMessageID.Upgrade.suicaPassword, "MFRI5K289"},
            { InputErrorMessageID.Upgrade.secretQuestion, "MFRI5K300"},
            { InputErrorMessageID.Upgrade.secretAnswer, "MFRI5K301"}
        };

        public static String RawValue(this InputErrorMessageID.Upgrade upgrade) =>
            TABLE[upgrade];

        public static List<InputErrorMessageID.Upgrade> AllCases() =>
            TABLE.Keys.ToList();

        public static List<String> AllCasesString() =>
            TABLE.Values.ToList();

        public static Boolean Contains(String messageID) =>
            TABLE.Where(kvp => kvp.Value.Equals(messageID)).ToList().Count > 0;
    }

    public static class AddCardExtensions
    {
        /// <summary>
        /// Only three cases are mapped for adding a card, so the Contains check in this class
        /// recognizes just these three IDs.
        /// </summary>
        private static Dictionary<InputErrorMessageID.AddCard, string> TABLE = new Dictionary<InputErrorMessageID.AddCard, string>()
        {
            { InputErrorMessageID.AddCard.suicaName, "MFRI5K965"},
            { InputErrorMessageID.AddCard.creditCardNumber, "MFRI5K966"},
            { InputErrorMessageID.AddCard.creditCardPeriod, "MFRI5K290"}
        };

        public static String RawValue(this InputErrorMessageID.AddCard addCard) =>
            TABLE[addCard];

        public static List<InputErrorMessageID.AddCard> AllCases() =>
            TABLE.Keys.ToList();

        public static List<String> AllCasesString() =>
            TABLE.Values.ToList();

        public static Boolean Contains(String messageID) =>
            TABLE.Where(kvp => kvp.Value.Equals(messageID)).ToList().Count > 0;
    }
}
