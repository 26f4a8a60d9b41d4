/*
 * Commuter pass shape: a settable list of station-and-line entries plus read-only departure,
 * arrival and via-station names.
 */
using Suica.Model.Entities;

namespace Suica.Model.BusinessEntity.Tickets;

public interface ICommuterPassEntity
{
    IList<StationAndLineEntity> StationAndLines { get; set; }

    string DepartureStation { get; }
    string ArrivalStation { get; }
    IReadOnlyList<string> ViaStations { get; }
}
