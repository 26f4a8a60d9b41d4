/*
 * Models a credit card as a settable number plus a brand taken from the fixed CreditCardBrand set.
 */
namespace Suica.Model.Entities
{
    public enum CreditCardBrand
    {
        ViewCard,
        JCB,
        VISA,
        Mastercard,
        AmericanExpress,
        DinersClub,
        JRCentral,
    }

    public interface ICreditCardEntity
    {
        //カード番号
        string CreditCardNumber { get; set; }

        //カードブランド
        CreditCardBrand Brand { get; set; }
    }
}
