/*
 * Holds one row of the pocket balance list as four display strings fixed at construction; nothing
 * is parsed or checked, so callers pass already formatted text.
 */
namespace Suica.ViewModel.Entities
{
    /// <summary>
    /// Suicaポケットの残高一覧に表示するアイテム
    /// </summary>
    public class SuicaPocketItem
    {
        public string ServiceName { get; }

        public string Price { get; }

        public string VendorName { get; }

        public string Due { get; }

        public SuicaPocketItem(string serviceName, string price, string vendorName, string due)
        {
            ServiceName = serviceName;
            Price = price;
            VendorName = vendorName;
            Due = due;
        }
    }
}
