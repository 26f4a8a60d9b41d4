using MobileSuicaNGAPI.API.NAKAQT;

namespace Suica.Model.SuicaDelete
{
    /// <summary>
    /// The card to quit and refund, with the amounts, the bank account (null when none is needed)
    /// and its chip data.
    /// </summary>
    public class RequestQuitRefundInfoCard
    {
        public string IDm { get; set; }

        public string Cid { get; set; }

        public RequestQuitRefundInfoRequest.IcChipInfo IcChipInfo { get; set; }

        public RequestQuitRefundInfoRequest.RefundInfo RefundInfo { get; set; }

        public RequestQuitRefundInfoRequest.BankAccount? BankAccount { get; set; }
    }
}
