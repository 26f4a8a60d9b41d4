/*
 * Holds one trip leg: departure station, line kind and arrival station, all settable.
 */
namespace Suica.Model.Entities
{
    public class StationAndLineModel : IStationAndLineModel
    {
        public string DepartureStation { get; set; }

        public LineKind Line { get; set; }

        public string ArrivalStation { get; set; }
    }
}
