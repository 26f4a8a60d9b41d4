/*
 * Hands out the charge service. withInit defaults to false, and Initialize is a separate call that
 * takes no flag.
 */
using Suica.Model.Charge;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.Recovery;
using Suica.Model.Redelivery;
using Suica.Model.SearchBank;

namespace Suica.Model.UseCaseSessionProviders
{
    public interface IChargeSessionProvider
    {
        IChargeService GetChargeService(bool withInit = false);

        void Initialize();

    }
}
