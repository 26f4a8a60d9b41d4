/*
 * Gives station entities the matching and comparison helpers used by the search services.
 * Substring and prefix matching switch between the kana name and the real name plus aliases. Other
 * helpers check whether two stations can swap roles, and provide static ordering and
 * field-by-field equality functions.
 */
using System;
using System.Linq;
using MFCCommonLibrary;

namespace Suica.Model.SearchStation
{
    public static class SearchStationEntityExtension
    {
        /// <summary>
        /// A non-null kanaLine means the input was kana, so only KanaName is searched and a null
        /// KanaName counts as no match. Otherwise a match needs RealName, or any Alias, to contain
        /// line; a null Alias list just fails that half.
        /// </summary>
        public static bool Contains(this ISearchStationEntity entity, string line, string kanaLine)
        {
            if (kanaLine != null)
            {
                return entity.KanaName?.Contains(kanaLine) ?? false;
            }

            return entity.RealName.Contains(line) || entity.Alias?.Any(a => a.Contains(line)) == true;
        }

        public static bool StartsWith(this ISearchStationEntity entity, string prefix, string kanaPrefex)
        {
            if (kanaPrefex != null)
            {
                // An ordinal IndexOf result of 0 means the name begins with the prefix.
                return (entity.KanaName?.IndexOf(kanaPrefex, StringComparison.Ordinal) == 0);
            }

            return entity.RealName.IndexOf(prefix, StringComparison.Ordinal) == 0 ||
                   entity.Alias?.Any(a => a.IndexOf(prefix, StringComparison.Ordinal) == 0) == true;
        }

        /// <summary>
        /// True when the arrival's green entries list the departure's Key with TicketFlg set, that
        /// is, when the reversed pair passes the same test SearchGreenArrival applies.
        /// </summary>
        public static bool CanSwitchStationWith(this ISearchStationEntity departure, ISearchStationEntity arrival)
            => arrival.GetGreen().Any(g => g.Key == departure.Key && g.TicketFlg);
        
        /// <summary>
        /// Static, not an extension. Entities with KaisyaCD "2" sort before all others, and
        /// entities in the same group sort by KanaName. Example: "2" against "1" gives -1 whatever
        /// the kana names are.
        /// </summary>
        public static int CompareTo(ISearchStationEntity entity, ISearchStationEntity other)
        {
            if (entity.KaisyaCD != "2" && other.KaisyaCD != "2"
                || entity.KaisyaCD == "2" && other.KaisyaCD == "2")
            {
                return string.Compare(entity.KanaName, other.KanaName);
            }
            else
            {
                if (entity.KaisyaCD == "2")
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Compares twelve scalar properties; Alias and the green entries are not compared.
        /// </summary>
        public static bool Equals(ISearchStationEntity entity, ISearchStationEntity other)
        {
            return entity.DisplayName == other.DisplayName
                   && entity.ResultName == other.ResultName
                   && entity.RealName == other.RealName
                   && entity.SenkuName == other.SenkuName
                   && entity.KanaName == other.KanaName
                   && entity.SuicaAreaCD == other.SuicaAreaCD
                   && entity.Key == other.Key
                   && entity.ValidFlg == other.ValidFlg
                   && entity.KaisyaCD == other.KaisyaCD
                   && entity.ShinkansenEkiFLG == other.ShinkansenEkiFLG
                   && entity.GreenTeisyaEkiFLG == other.GreenTeisyaEkiFLG
                   && entity.CanPurchaseGreenTicket == other.CanPurchaseGreenTicket;
        }
    }
}
