/*
 * Deserialization target for JSON whose "stationList" array holds the station entities.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suica.Model.SearchStation
{
    public class StationList
    {
        [JsonProperty(PropertyName = "stationList")]
        public List<SearchStationEntity> SearchStationList { get; set; }
    }
}
