/*
 * An empty green ticket entity with only a parameterless constructor.
 */
namespace Suica.Model.BusinessEntity.Tickets
{
    public class GreenTicketEntity
    {
        public GreenTicketEntity()
        {
        }
    }
}
