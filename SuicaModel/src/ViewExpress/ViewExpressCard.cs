/*
 * Holds a card's IDm and Cid strings as settable properties.
 */
namespace Suica.Model.ViewExpress
{
    public class ViewExpressCard
    {
        public string IDm { get; set; }

        public string Cid { get; set; }
    }
}
