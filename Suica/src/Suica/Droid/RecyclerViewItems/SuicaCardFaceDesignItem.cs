/*
 * Holds the data for one card-face design entry: campaign code and name, display period and raw
 * image bytes.
 */
namespace Suica.Droid.RecyclerViewItems
{
    public class SuicaCardFaceDesignItem
    {
        public string? CampaignCode { get; set; }
        public string? CampaignName { get; set; }
        public string? DisplayPeriod { get; set; }
        public byte[]? ImgBody { get; set; }
    }
}
