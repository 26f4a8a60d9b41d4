using System.Runtime.Serialization;

namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 払戻方法
    /// </summary>
    /// <remarks>
    /// The wire names are those RefundTypeExtensions.ToTypeString (SuicaModel) sends.
    /// </remarks>
    public enum eRefundType
    {
        [EnumMember(Value = "bankAccount")]
        BankAccount,
        [EnumMember(Value = "creditCard")]
        CreditCard,
    }
}
