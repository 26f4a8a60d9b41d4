/*
 * Collects the card security code during membership registration and pushes every edit into the
 * credit-card service's InputSecurityCode stream, which also decides whether the next command is
 * enabled. The applicant's birthday, kana names, mail address, phone number, gender and zip code
 * are copied from the membership service into read-only properties, and their subscriptions are
 * disposed with _disposeBag. Clicking next runs CheckSecurityCodeImpl, which registers
 * CheckSecurityCodeCallback. That callback checks the code locally and reports a failure through
 * ValidationSecurityCodeInteraction. Otherwise it sends the personal data for a background check
 * and then registers TransactionCallback, which moves to the next screen.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.API.NACMSB;
using Suica.Model;
using Constants = MobileSuicaNGAPI.Constants;

namespace Suica.ViewModel
{
    /// <summary>
    /// セキュリティーコード入力ViewModel
    /// </summary>
    public class InputSecurityCodeWhenRegisterMembershipViewModel : SuicaBaseViewModel
    {
        public bool IsCreditCardFront { get; set; }

        /// <summary>
        /// 入力検法違反報告 interaction
        /// </summary>
        public Interaction<string, Unit> ValidationSecurityCodeInteraction { get; } = new Interaction<string, Unit>();

        private readonly IRegisterCreditCardWhenRegisterMembershipService _registerCreditCardService;
        private readonly IRegisterMembershipService _registerMembershipService;

        private readonly ObservableAsPropertyHelper<string> _birthDay;
        public string BirthDay { get { return _birthDay.Value; } }

        private readonly ObservableAsPropertyHelper<string> _firstNameKana;
        public string FirstNameKana { get { return _firstNameKana.Value; } }

        private readonly ObservableAsPropertyHelper<string> _lastNameKana;
        public string LastNameKana { get { return _lastNameKana.Value; } }

        private readonly ObservableAsPropertyHelper<string> _mailAddress;
        public string MailAddress { get { return _mailAddress.Value; } }

        private readonly ObservableAsPropertyHelper<string> _phoneNumber;
        public string PhoneNumber { get { return _phoneNumber.Value; } }

        private readonly ObservableAsPropertyHelper<Constants.eGender?> _gender;
        public Constants.eGender? Gender { get { return _gender.Value; } }

        private readonly ObservableAsPropertyHelper<string> _zipCode;
        public string ZipCode { get { return _zipCode.Value; } }

        /// <summary>
        /// 次へボタンがクリックされた
        /// </summary>
        public ReactiveCommand<Unit, Unit> btGoNext_Click { get; private set; }

        private string _securityCode;
        public string SecurityCode
        {
            get => _securityCode;
            set
            {
                // The value is forwarded after the change notification even when it is unchanged,
                // so the service stream sees every assignment.
                this.RaiseAndSetIfChanged(ref _securityCode, value);
                _registerCreditCardService.InputSecurityCode.OnNext(value);
            }
        }

        private ObservableAsPropertyHelper<Constants.eCreditCardType?> _inputCreditCardNetwork;

        /// <summary>
        /// 入力されたクレジットカードのブランド
        /// </summary>
        public Constants.eCreditCardType? InputCreditCardNetwork => _inputCreditCardNetwork.Value;

        public InputSecurityCodeWhenRegisterMembershipViewModel(
            IBackgroundTaskService backgroundTaskService, 
            IAppStateService appState,
            IRegisterCreditCardWhenRegisterMembershipService registerCreditCardService,
            IRegisterMembershipService registerMembershipService
        ) : base(backgroundTaskService, appState)
        {
            _registerCreditCardService = registerCreditCardService;
            _registerMembershipService = registerMembershipService;

            // セキュリティーコードが入力されるまで次へボタンを有効にしない
            btGoNext_Click = CreateMSAsyncCommand(CheckSecurityCodeImpl, _registerCreditCardService.InputSecurityCode.Select(sc => !string.IsNullOrEmpty(sc)));

            // Mirrors the brand chosen earlier in the flow, so the view can show the matching
            // card.
            _inputCreditCardNetwork = _registerCreditCardService.InputCreditCardNetworkObservable
                .ToProperty(this, vm => vm.InputCreditCardNetwork).DisposeWith(_disposeBag);
            // Seeding an empty string makes the command's enable condition emit false at once, so
            // next starts disabled and any earlier value pushed into the stream is replaced.
            _registerCreditCardService.InputSecurityCode.OnNext(string.Empty);


            // 生年月日    
            _birthDay = Observable.CombineLatest(_registerMembershipService.BirthYear, _registerMembershipService.BirthMonth, _registerMembershipService.BirthDay, (y, m, d) => {
                // CombineLatest waits until all three sources have emitted, and the Where below
                // drops any tuple with a null part, so BirthDay stays at its default until year,
                // month and day are all set.
                return (Year: y, Month: m, Day: d);
                })
            .Where(x => x.Year != null && x.Month != null && x.Day != null)
            .Select(x => {
                // Zero-padded to yyyyMMdd, for example year 1990, month 4, day 7 gives "19900407".
                return x.Year.Value.ToString("D4") + x.Month.Value.ToString("D2") + x.Day.Value.ToString("D2");
            })
            .ToProperty(this, x => x.BirthDay).DisposeWith(_disposeBag);

            // The remaining fields copy the service streams one to one, and their latest values
            // are read when the check request is built.
            _firstNameKana = _registerMembershipService.FirstName.ToProperty(this, x => x.FirstNameKana).DisposeWith(_disposeBag);
            _lastNameKana = _registerMembershipService.LastName.ToProperty(this, x => x.LastNameKana).DisposeWith(_disposeBag);
            _mailAddress = _registerMembershipService.MailAddress.ToProperty(this, x => x.MailAddress).DisposeWith(_disposeBag);
            _phoneNumber = _registerMembershipService.CellphoneNumber.ToProperty(this, x => x.PhoneNumber).DisposeWith(_disposeBag);
            _gender = _registerMembershipService.Gender.ToProperty(this, x => x.Gender).DisposeWith(_disposeBag);
            _zipCode = _registerMembershipService.ZipCode.ToProperty(this, x => x.ZipCode).DisposeWith(_disposeBag);

            _flagResultCode3xxxToAppFinish = true;
        }

        /// <summary>
        /// 入力されたセキュリティーコードをチェックする
        /// </summary>
        public async Task CheckSecurityCodeImpl()
        {
            // The actual work runs in CheckSecurityCodeCallback, which is registered under this
            // method's name.
            await RegisterCallBack(CheckSecurityCodeCallback, nameof(CheckSecurityCodeImpl));
        }

        private async Task CheckSecurityCodeCallback()
        {
            // ここでセキュリティーコードのチェック
            MSValidationCheckResult checkResult1 = MSValidationCheck.JudgeRule11(SecurityCode);
            // The message is computed before the result is tested so that it is ready for the
            // interaction, and it is only used when the check fails.
            string message = MSValidationUtil.JudgeRule11(checkResult1);
            // Any result other than Success stops here, before the network check and the screen
            // change.
            if (checkResult1 != MSValidationCheckResult.Success)
            {
                // 入力検法違反通知
                await ValidationSecurityCodeInteraction.Handle(message);
                return;
            }

            // The request is built from the copied properties at this moment, so any that have not
            // emitted yet are sent as their defaults.
            await ExecuteBackGroundTask(async _ => await _registerCreditCardService.CheckSecurityCodeWhenRegisterMembershipAsync(
                    new CheckCreditCardInfoDataRequest.Personal
                    {
                        Birthday = BirthDay,
                        FirstNameKana = FirstNameKana,
                        LastNameKana = LastNameKana,
                        MailAddress = MailAddress,
                        PhoneNumber = PhoneNumber,
                        Sex = Gender,
                        ZipCode = ZipCode
                    })
                .ConfigureAwait(false));

            // UI操作を行うコードを次のメソッドに繋げる
            RegisterCallBack(TransactionCallback, nameof(CheckSecurityCodeCallback));
        }

        /// <summary>
        /// Reached only after the background check has been awaited in CheckSecurityCodeCallback,
        /// and it opens the card-info confirmation screen.
        /// </summary>
        private void TransactionCallback()
        {
            // 画面遷移
            Transition<CheckCreditCardInfoWhenRegisterMembershipViewModel>();
        }
    }
}
