/*
 * Holds a card's IDm and Cid strings plus a Pin string, all settable.
 */
namespace Suica.Model.ViewExpress
{
    public class ViewExpressPinCard
    {
        public string IDm { get; set; }

        public string Cid { get; set; }

        public string Pin { get; set; }
    }
}
