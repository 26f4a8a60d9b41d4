/*
 * Pairs a charge amount with its selected charge type; both stay settable after construction.
 */
using Realms;

namespace Suica.Model.Charge;

public class ChargeAmountAndType
{
    public SelectableChargeType ChargeType { get; set; }
    public int Amount { get; set; }

    public ChargeAmountAndType(int amount, SelectableChargeType chargeType)
    {
        Amount = amount;
        ChargeType = chargeType;
    }
}
