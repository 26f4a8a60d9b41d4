/*
 * Holds the green ticket screen's state, built from a green-condition check response: the first
 * card in the response decides whether purchase is allowed and which message is shown.
 */
using System.Linq;

namespace Suica.ViewModel
{
    public class GreenTicketViewParam : IGreenTicketViewParam
    {
        private bool _purchasable = false;
        private string? _message = null;

        public GreenTicketDisplayType GreenTicketViewType { get; set; }
        public bool Purchasable => _purchasable;
        public bool FromTopFlag { get; set; } = false;
        public string? ErrorMessage => _message;

        public bool SetCheckGreenConditionResponse(MobileSuicaNGAPI.API.NAKHGR.CheckGreenConditionResponse? response)
        {
            // Both fields are cleared first, so a response that WebApiUtil does not treat as
            // succeeded leaves Purchasable false and ErrorMessage null instead of the previous
            // call's values.
            _purchasable = false;
            _message = null;

            if (MobileSuicaNGAPI.Util.WebApiUtil.Succeeded(response?.Header) == true)
            {
                var condition = response?.CardList?.FirstOrDefault()?.GreenTicketInfo?.Condition;

                _purchasable = condition?.PurchaseState == MobileSuicaNGAPI.API.NAKHGR.CheckGreenConditionResponse.ePurchaseState.purchasable;
                _message = condition?.Message;
                FromTopFlag = true;
                return true;
            }
            return false;
        }
    }
}
