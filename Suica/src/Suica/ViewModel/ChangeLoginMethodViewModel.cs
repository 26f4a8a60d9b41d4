/*
 * Lets the user choose between biometric login and normal login, starting from the stored
 * preference flags, and on the footer command writes the choice back to both the preferences
 * manager and the auto-login settings. The selection and the IsFingerprint flag together drive a
 * derived ParamSelected value. Confirming runs in a fixed order: set the flags in memory, wait for
 * the completion dialog to be handled, save both stores, then return to the main view on its
 * membership display.
 */
using ReactiveUI;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_Main;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel
{
    public class ChangeLoginMethodViewModel : SuicaBaseViewModel
    {
        private Model.ApplicationPreferences.IPreferencesManager _preferencesManager;
        private Model.AutoLoginSettings.IAutoLoginSettingsManager _autoLoginSettingsManager;
        private IMainViewModelParam _mainViewModelParam;


        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterButton_Click { get; }

        private LoginMethodSettingParam? _param = null;
        public LoginMethodSettingParam? SettingParam { get => _param; set => this.RaiseAndSetIfChanged(ref _param, value); }

        /// <summary>
        /// Never set in this class; it only feeds the ParamSelected calculation, so it must come
        /// from outside, for example a view binding.
        /// </summary>
        private bool _isFingerprint;
        public bool IsFingerprint { get => _isFingerprint; set => this.RaiseAndSetIfChanged(ref _isFingerprint, value); }

        private readonly ObservableAsPropertyHelper<bool> _paramSelected;
        public bool ParamSelected => _paramSelected.Value;

        public ReactiveUI.Interaction<System.Reactive.Unit, System.Reactive.Unit> CompleteLoginMethodDialog = new ReactiveUI.Interaction<System.Reactive.Unit, System.Reactive.Unit>();

        public ChangeLoginMethodViewModel(IPreferencesManager preferencesManager, Model.AutoLoginSettings.IAutoLoginSettingsManager autoLoginSettingsManager, IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IMainViewModelParam mainViewModelParam) :
            base(backgroundTaskService, appStateService)
        {
            _preferencesManager = preferencesManager;
            _autoLoginSettingsManager = autoLoginSettingsManager;
            _mainViewModelParam = mainViewModelParam;

            // An enabled fingerprint flag wins regardless of auto-login. The other two branches
            // both start at NormalLogin, so auto-login alone gives no separate initial choice.
            if (_preferencesManager.IsUseFingerprintLoginEnabled)
            {
                SettingParam = LoginMethodSettingParam.BiometricsLogin;
            }
            else if (_autoLoginSettingsManager.IsAutoLoginEnabled && !_preferencesManager.IsUseFingerprintLoginEnabled)
            {
                SettingParam = LoginMethodSettingParam.NormalLogin;
            }
            else
            {
                SettingParam = LoginMethodSettingParam.NormalLogin;
            }

            // NormalLogin gives true. BiometricsLogin gives true only when IsFingerprint is also
            // true, so BiometricsLogin with IsFingerprint false gives false. A null selection
            // gives false.
            _paramSelected = this.WhenAnyValue(vm => vm.SettingParam, vm => vm.IsFingerprint, (param, isFingerprint) =>
            {
                if (param.HasValue)
                {
                    if (param == LoginMethodSettingParam.BiometricsLogin)
                    {
                        if(isFingerprint is false)
                        {
                            return false;
                        }
                    }

                    return true;
                }

                return false;
            }).ToProperty(this, vm => vm.ParamSelected)
            .DisposeWith(_disposeBag);


            // The base-class helper wraps FooterButton_ClickImpl as the footer command.
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
        }

        private async System.Threading.Tasks.Task FooterButton_ClickImpl()
        {
            var param = SettingParam;

            // A null selection skips the flag changes but still shows the dialog, saves and
            // navigates.
            if (param is not null)
            {
                switch (param)
                {
                    case LoginMethodSettingParam.BiometricsLogin:
                        // Both choices turn auto-login off; the two cases differ only in the
                        // fingerprint flag.
                        _preferencesManager.IsUseFingerprintLoginEnabled = true;
                        _autoLoginSettingsManager.IsAutoLoginEnabled = false;
                        break;
                    case LoginMethodSettingParam.NormalLogin:
                        _autoLoginSettingsManager.IsAutoLoginEnabled = false;
                        _preferencesManager.IsUseFingerprintLoginEnabled = false;
                        break;
                }
            }

            // Saving waits until whatever handles this interaction completes.
            await CompleteLoginMethodDialog.Handle(System.Reactive.Unit.Default);

            // Both the auto-login settings and the preferences flag are saved.
            await _autoLoginSettingsManager.SaveAsync();
            await _preferencesManager.SavePreferences();

            // The display type is stored in the shared main-view parameter before GoMainImpl runs.
            _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Membership;
            


            await GoMainImpl();
        }
    }
}
