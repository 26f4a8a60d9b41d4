/*
 * Maps a search side to its Japanese display label for the departure, via or arrival station; None
 * or any other value yields an empty string.
 */
using Suica.Model.Interfaces;

namespace Suica.Model.SearchStation
{
    public static class SearchStationSideExtensions
    {
        public static string StationSideToString(this SearchStationSide side) =>
            side is SearchStationSide.DepartureStation
                ? "乗車駅"
                : side is SearchStationSide.ViaStation
                    ? "経由駅"
                    : side is SearchStationSide.ArrivalStation
                        ? "降車駅"
                        : ""; // NOTE: None is default
    }
}
