/*
 * Session provider for the Suica management menu. Each getter returns one use-case service and
 * takes a withInit flag, false by default, on every call. Initialize takes no flag.
 */
using Suica.Model.AutoChargeSetting;
using Suica.Model.ModelChange;
using Suica.Model.NetPayment;
using Suica.Model.RegisterBank;
using Suica.Model.RegisterMembership;
using Suica.Model.SuicaDelete;
using Suica.Model.SuicaNameChange;
using Suica.Model.SuicaOtherSettings;
using Suica.Model.ViewExpress;

namespace Suica.Model.UseCaseSessionProviders
{
    public interface ISuicaManageTopSessionProvider
    {
        IAutoChargeSettingService GetAutoChargeSettingService(bool withInit = false);
        IRegisterBankService GetRegisterBankService(bool withInit = false);
        IViewExpressService GetViewExpressService(bool withInit = false);
        INetPaymentService GetNetPaymentService(bool withInit = false);
        ISuicaDeleteService GetSuicaDeleteService(bool withInit = false);
        ISuicaNameChangeService GetSuicaNameChangeService(bool withInit = false);
        SuicaOtherSettings.ISuicaOtherSettingsService GetSuicaOtherSettingsService(bool withInit = false);
        /// <summary>
        /// A parameterless entry point, separate from the per-getter withInit flags.
        /// </summary>
        void Initialize();
    }
}
