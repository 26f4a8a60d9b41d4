/*
 * Describes a leg as a departure station, a LineKind line and an arrival station.
 */
namespace Suica.Model.Entities
{
    public interface IStationAndLineModel
    {
        string DepartureStation { get; set; }

        LineKind Line { get; set; }

        string ArrivalStation { get; set; }
    }
}
