/*
 * Pairs a station name with its raw company or line name and with the ILineData that LineUtil
 * resolves from that name. GetStations zips two parallel lists by index, and the number of
 * stations is set by stationsNames alone.
 */
using System.Collections.Generic;

namespace Suica.ViewModel.Entities
{
    public class Station
    {
        public string Name { get; }

        public ILineData Line { get; }

        public string CompanyLineName { get; }

        public Station(string name, string companyLineName, ILineData line)
        {
            Name = name;
            CompanyLineName = companyLineName;
            Line = line;
        }

        /// <summary>
        /// 駅名、会社名の一覧を渡すとEntity化する
        /// </summary>
        /// <param name="stationsNames"></param>
        /// <param name="companyNames"></param>
        /// <returns></returns>
        public static List<Station> GetStations(IList<string> stationsNames, IList<string> companyNames)
        {
            var st = new List<Station>();

            for (int i = 0; i < stationsNames.Count; i++)
            {
                // A shorter companyNames list yields "" for the remaining stations, which resolves
                // to the default line. For example, 3 stations with 2 names give the third station
                // "". Extra company names beyond the station count are ignored.
                string cn = i < companyNames.Count ? companyNames[i] : "";

                st.Add(new Station(stationsNames[i], cn, LineUtil.GetLineFromCompanyName(cn)));
            }

            return st;
        }
    }
}
