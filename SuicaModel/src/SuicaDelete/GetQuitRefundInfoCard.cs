using MobileSuicaNGAPI.API.NAKAQT;

namespace Suica.Model.SuicaDelete
{
    /// <summary>
    /// The card whose quit-refund information is asked for, with its chip data.
    /// </summary>
    public class GetQuitRefundInfoCard
    {
        public string IDm { get; set; }

        public string Cid { get; set; }

        public GetQuitRefundInfoRequest.IcChipInfo IcChipInfo { get; set; }
    }
}
