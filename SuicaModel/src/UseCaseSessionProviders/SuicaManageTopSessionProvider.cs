/*
 * Caches one instance of each of the seven services named by its fields. Each is resolved lazily
 * through SessionProviderBase.Resolve the first time its getter is called, or whenever the getter
 * is passed withInit true. The getters share no state beyond their own field, so refreshing one
 * leaves the others cached. Initialize nulls all seven fields together, and each getter then
 * resolves again from the container on its next call.
 */
using Suica.Debug.Utility;
using Suica.Model.AutoChargeSetting;
using Suica.Model.RegisterBank;
using Suica.Model.ViewExpress;
using Suica.Model.NetPayment;
using Suica.Model.SuicaDelete;
using Suica.Model.SuicaNameChange;
using Suica.Model.SuicaOtherSettings;
using SimpleInjector;
using System;

namespace Suica.Model.UseCaseSessionProviders
{
    public class SuicaManageTopSessionProvider : SessionProviderBase,ISuicaManageTopSessionProvider
    {

        /// <summary>
        /// Each field holds a cached instance. Null means it was never resolved or was cleared by
        /// Initialize; it never means a failed lookup, because lookup failures throw instead of
        /// storing null.
        /// </summary>
        IAutoChargeSettingService _AutoChargeSettingService;
        IRegisterBankService _RegisterBankService;
        IViewExpressService _ViewExpressService;
        INetPaymentService _NetPaymentService;
        ISuicaDeleteService _SuicaDeleteService;
        ISuicaNameChangeService _SuicaNameChangeService;
        ISuicaOtherSettingsService _SuicaOtherSettingsService;


        public SuicaManageTopSessionProvider(WeakReference<Container> containerReference) : base(containerReference)
        {
        }

        /// <summary>
        /// Example: the first call resolves and stores the service. A second call returns that same
        /// reference, and a call with withInit true replaces it with a fresh resolve.
        /// </summary>
        public IAutoChargeSettingService GetAutoChargeSettingService(bool withInit = false)
        {
            return Resolve(ref _AutoChargeSettingService, withInit);
        }
        public IRegisterBankService GetRegisterBankService(bool withInit = false)
        {
            return Resolve(ref _RegisterBankService, withInit);
        }
        public IViewExpressService GetViewExpressService(bool withInit = false)
        {
            return Resolve(ref _ViewExpressService, withInit);
        }
        public INetPaymentService GetNetPaymentService(bool withInit = false)
        {
            return Resolve(ref _NetPaymentService, withInit);
        }
        public ISuicaDeleteService GetSuicaDeleteService(bool withInit = false)
        {
            return Resolve(ref _SuicaDeleteService, withInit);
        }
        public ISuicaNameChangeService GetSuicaNameChangeService(bool withInit = false)
        {
            return Resolve(ref _SuicaNameChangeService, withInit);
        }
        public ISuicaOtherSettingsService GetSuicaOtherSettingsService(bool withInit = false)
        {
            return Resolve(ref _SuicaOtherSettingsService, withInit);
        }

        /// <summary>
        /// Only the references are dropped and the old instances are not disposed here, so any
        /// caller still holding one keeps using it.
        /// </summary>
        public void Initialize()
        {
            Logger.Debug("SuicaManagementTopSession Initialized.");
            _AutoChargeSettingService = null;
            _RegisterBankService = null;
            _ViewExpressService = null;
            _NetPaymentService = null;
            _SuicaDeleteService = null;
            _SuicaNameChangeService = null;
            _SuicaOtherSettingsService = null;
        }
    }
}
