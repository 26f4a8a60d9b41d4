/*
 * Turns API route lists into display routes. Each route element supplies parallel GuideStationName
 * and GuideCompanyLineName lists, which Station.GetStations zips into Station objects. Each route
 * then gets a numbered or section label. The two GetRoutes overloads run identical logic for two
 * response types. GetRoutesDoubleSection builds up to two sections, skips null ones and stores
 * each section's pass type in SubName.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using System.Collections.Generic;

namespace Suica.ViewModel.Entities
{
    public class Route
    {
        private readonly List<Station> _transferStationList;

        /// <summary>
        /// A null station list counts as zero stations rather than throwing.
        /// </summary>
        public int StationCount => _transferStationList?.Count ?? 0;

        public string Name { get; }

        public string SubName { get; }

        public Route(string name, List<Station> transferStationList, string subName = null)
        {
            Name = name;
            _transferStationList = transferStationList;
            SubName = subName;
        }

        /// <summary>
        /// 乗換駅名を取得
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Station GetStation(int index) => _transferStationList?[index];

        /// <summary>
        /// 取得済みインスタンスから経路エンティティ生成
        /// </summary>
        /// <param name="routes"></param>
        /// <returns></returns>
        public static List<Route> GetRoutes(IList<GetPassRouteInfoResponse.RouteList> routes)
        {
            var r = new List<Route>();
            for (var i = 0; i < routes.Count; i++)
            {
                // Labels are 1-based: routes[0] becomes 経路1, routes[1] becomes 経路2.
                var no = i + 1;
                r.Add(new Route($"経路{no}", Station.GetStations(routes[i].GuideStationName, routes[i].GuideCompanyLineName), null));
            }

            return r;
        }

        /// <summary>
        /// 取得済みインスタンスから経路エンティティ生成
        /// </summary>
        /// <param name="routes"></param>
        /// <returns></returns>
        public static List<Route> GetRoutes(IList<GetPassFareInfoResponse.RouteList> routes)
        {
            var r = new List<Route>();
            for (var i = 0; i < routes.Count; i++)
            {
                var no = i + 1;
                r.Add(new Route($"経路{no}", Station.GetStations(routes[i].GuideStationName, routes[i].GuideCompanyLineName), null));
            }

            return r;
        }

        /// <summary>
        /// GetRoutesの乗換版
        /// </summary>
        /// <param name="routes"></param>
        /// <param name="routes2"></param>
        /// <param name="PassTypeForSection1">
        /// 1つ目の経路の定期種別
        /// </param>
        /// <param name="PassTypeForSection2">
        /// 2つめの経路の定期種別
        /// </param>
        /// <returns></returns>
        public static List<Route> GetRoutesDoubleSection(GetPassFareInfoResponse.RouteList routes, GetPassFareInfoResponse.RouteList routes2, string PassTypeForSection1, string PassTypeForSection2)
        {
            var r = new List<Route>();
            // When the first section is null, the 2区間目 route lands at index 0 of the result.
            // Callers should identify a section by Name, not by its position.
            if (routes is not null)
            {
                r.Add(new Route($"1区間目", Station.GetStations(routes.GuideStationName, routes.GuideCompanyLineName), PassTypeForSection1));
            }

            if (routes2 is not null)
            {
                r.Add(new Route($"2区間目", Station.GetStations(routes2.GuideStationName, routes2.GuideCompanyLineName), PassTypeForSection2));
            }

            return r;
        }
    }
}
