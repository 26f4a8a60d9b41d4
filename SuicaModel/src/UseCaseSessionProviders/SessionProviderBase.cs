/*
 * Gives derived session providers a lazy, cached way to get services from a SimpleInjector
 * container that they hold only weakly. Each provider passes its own field by ref into Resolve,
 * which fills the field on first use or on request. A provider clears the field to force a fresh
 * resolve.
 */
using SimpleInjector;
using System;
using Suica.Debug.Utility;

namespace Suica.Model.UseCaseSessionProviders
{
    public abstract class SessionProviderBase
    {
        private readonly WeakReference<Container> _containerReference;

        protected SessionProviderBase(WeakReference<Container> containerReference)
        {
            _containerReference = containerReference;
        }

        /// <summary>
        /// With withInit false, a null field is filled once and later calls return the same cached
        /// reference. With withInit true, the field is overwritten even if it is already set.
        /// </summary>
        protected TService Resolve<TService>(ref TService field, bool withInit)
            where TService : class
        {
            if (withInit)
            {
                Logger.Debug($"{typeof(TService).FullName} : Initialize Requested Manually.");
                field = ResolveFromDIContainer<TService>();
                return field;
            }

            return field ?? (field = ResolveFromDIContainer<TService>());
        }

        private TService ResolveFromDIContainer<TService>()
            where TService : class
        {
            // Because the container is held weakly, once it has been collected every resolve
            // throws here instead of storing null.
            _containerReference.TryGetTarget(out var container);
            if (container == null)
            {
                throw new InvalidOperationException("Can't get Container instance");
            }
            var service = container.GetInstance<TService>();
            Logger.Debug($"{typeof(TService).FullName} : New Instance Generated.");
            return service;
        }
    }
}
