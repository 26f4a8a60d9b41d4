/*
 * Translates between ScreenID values and their screen ID strings in both directions using one
 * static dictionary. Most entries follow the ADSC- prefix pattern, while a few, such as
 * IssueNewCard and BeforeScreen, use their own names as the string. RawValue goes from enum to
 * string and throws for an unmapped case. FromRawValue goes back by scanning the values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Suica.Model.Constants
{
    public static class ScreenIDExtensions
    {
        private static Dictionary<ScreenID, string> TABLE = new Dictionary<ScreenID, string>()
        {
            { ScreenID.login, "ADSC-000" },
            { ScreenID.saveAuthTicket, "ADSC-009" },
            { ScreenID.initConfirm, "ADSC-010"},
            { ScreenID.userLogin, "ADSC-011"},
            { ScreenID.suicaSelect, "ADSC-014"},
            { ScreenID.newInitPre, "ADSC-015"},
            { ScreenID.preUserLogin, "ADSC-017"},
            { ScreenID.generalInput, "ADSC-021"},
            { ScreenID.generalConfirm, "ADSC-023"},
            { ScreenID.addSuicaAnonymous, "ADSC-024"},
            { ScreenID.sfChargeCommuterPass, "ADSC-110"},
            { ScreenID.sfCharge,"ADSC-111"},
            { ScreenID.upgradeInput,"ADSC-031"},
            { ScreenID.upgradeConfirm,"ADSC-032"},
            { ScreenID.upgradeComplete,"ADSC-033"},
            { ScreenID.addSuicaInput,"ADSC-041"},
            { ScreenID.addSuicaConfirm,"ADSC-042"},
            { ScreenID.sf,"ADSC-100"},
            { ScreenID.seAccessStart,"ADSC-101"},
            { ScreenID.sfChargeComplete,"ADSC-102"},
            { ScreenID.sfHistory,"ADSC-103"},
            { ScreenID.teiki,"ADSC-200"},
            { ScreenID.teikiPurchaseCompleted,"ADSC-201"},
            { ScreenID.teikiPurchaseCompletedToMesia,"ADSC-202"},
            { ScreenID.green,"ADSC-300"},
            { ScreenID.greenPurchaseCompleted,"ADSC-301"},
            { ScreenID.mobatoku,"ADSC-400"},
            { ScreenID.mobatokuComplete,"ADSC-401"},
            { ScreenID.commonMessage,"ADSC-510"},
            { ScreenID.IssueNewCard,"IssueNewCard"},
            { ScreenID.BeforeScreen,"BeforeScreen"},
            { ScreenID.NextDaySF,"NextDaySF"},
            { ScreenID.NextDaySFMediaChange,"NextDaySFMediaChange"},
            { ScreenID.ADSC999,"ADSC-999"}
        };
        /// <summary>
        /// The cast to ScreenID? makes FirstOrDefault return null when no value matches, rather
        /// than default(ScreenID), which could be mistaken for a real screen. Matching is exact and
        /// case-sensitive, so "adsc-000" returns null.
        /// </summary>
        public static ScreenID? FromRawValue(string value) =>
            TABLE.Where(kvp => kvp.Value.Equals(value)).Select(kvp => (ScreenID?)kvp.Key).FirstOrDefault();

        public static String RawValue(this ScreenID screenID) =>
            TABLE[screenID];
    }
}
