using Realms;

namespace Suica.Model.Entities.RealmObjects
{
    /// <summary>
    /// 検索条件用駅情報 of the CSV station list, sorted by its search reading.
    /// </summary>
    public class SearchStationInfo : RealmObject
    {
        public string KensakuKana { get; set; }
    }
}
