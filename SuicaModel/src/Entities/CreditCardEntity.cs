/*
 * Holds a credit card number and its brand as settable properties.
 */
namespace Suica.Model.Entities
{
    public class CreditCardEntity : ICreditCardEntity
    {
        public string CreditCardNumber { get; set; }

        public CreditCardBrand Brand { get; set; }
    }
}
