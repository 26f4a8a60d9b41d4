/*
 * Event-argument type for a completed credit-card registration; it carries no data.
 */
namespace Suica.ViewModel
{
    public class CreditCardRegisterCompletedEventArgs
    {
        public CreditCardRegisterCompletedEventArgs()
        {

        }
    }
}
