/*
 * Tells which station field a search fills, or None.
 */
namespace Suica.Model.Interfaces
{
    public enum SearchStationSide
    {
        None,
        DepartureStation,
        ViaStation,
        ArrivalStation,
    }
}
