/*
 * Keeps one IChargeService for a charge session. The service is resolved lazily through the base
 * class from a container that is held only weakly, and Initialize drops it so the next call
 * resolves it again.
 */
using Suica.Debug.Utility;
using Suica.Model.Charge;
using SimpleInjector;
using System;

namespace Suica.Model.UseCaseSessionProviders
{
    public class ChargeSessionProvider : SessionProviderBase, IChargeSessionProvider
    {
        private IChargeService _ChargeService;

        public ChargeSessionProvider(WeakReference<Container> containerReference) : base(containerReference)
        {
        }

        public IChargeService GetChargeService(bool withInit = false)
        {
            return Resolve(ref _ChargeService, withInit);
        }

        public void Initialize()
        {
            Logger.Debug("Initialize ChargeSessionProvider");
            // Clearing the cached reference makes the next GetChargeService call go back to the
            // container.
            _ChargeService = null;
        }
    }
}
