/*
 * Backs a credit-card entry step of membership registration: it collects the card number, holder
 * name and expiry year and month, checks them, and then chains callbacks that lead to a
 * security-code screen or a card-info check screen. The property setters push each typed value
 * into the card service's subjects and recompute whether the next button is enabled. Pressing next
 * runs CheckValidationCreditCardCallback through RegisterCallBack, which chains tokenization, a
 * server decision on 3-D Secure, and the optional 3-D Secure step. Any step stops the chain early
 * on a failed check, a null result or a cancel.
 */
#nullable enable

using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Suica.Debug.Utility;
using Suica.Model.Constants;
using Suica.ViewModel.Extensions;
using Suica.ViewModel.Utility;

namespace Suica.ViewModel;

public class InputCreditCardNumberWhenRegisterMembershipViewModel : SuicaBaseViewModel
{
    #region "View表示に依存しない変数"

    #region システムで使用する項目

    /// <summary>
    /// The card service is both written to (the subjects fed with OnNext) and read from (validity,
    /// card network and token observables) by this view model.
    /// </summary>
    private readonly IRegisterCreditCardWhenRegisterMembershipService _registerCreditCardService;
    private readonly IRegisterMembershipService _registerMembershipService;

    /// <summary>
    /// These helpers mirror values published by the membership service and feed CreatePersonalInfo,
    /// which builds the request body for every server check below.
    /// </summary>
    private readonly ObservableAsPropertyHelper<string> _birthDay;
    private readonly ObservableAsPropertyHelper<string> _firstNameKana;
    private readonly ObservableAsPropertyHelper<string> _lastNameKana;
    private readonly ObservableAsPropertyHelper<string> _mailAddress;
    private readonly ObservableAsPropertyHelper<string> _phoneNumber;
    private readonly ObservableAsPropertyHelper<eGender?> _gender;
    private readonly ObservableAsPropertyHelper<string> _zipCode;
    
    /// <summary>
    /// Not readonly because ToProperty assigns it through an out parameter.
    /// </summary>
    private ObservableAsPropertyHelper<bool> _isValidCreditCardNumber;
    
    #endregion

    #endregion

    /// <summary>
    /// The view must register handlers for these interactions, and each Handle call awaits the
    /// view's answer. ThreeDSecureAuthenticationInteraction answers with null, false or true, and
    /// ThreeDSecureAuthenticationCallback treats each of the three differently.
    /// </summary>
    public Interaction<string, Unit> ValidationErrorInteraction { get; } = new();
    public Interaction<Unit, Unit> ToTokenedNumberInteraction { get; } = new();
    public Interaction<Unit, bool?> ThreeDSecureAuthenticationInteraction { get; } = new();
    public Interaction<Unit, Unit> TransitionCardIOActivityInteraction { get; } = new();
    
    public InputCreditCardNumberWhenRegisterMembershipViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IRegisterMembershipService registerMembershipService,
        IRegisterCreditCardWhenRegisterMembershipService registerCreditCardService)
        : base(backgroundTaskService, appStateService)
    {
        _registerCreditCardService = registerCreditCardService;
        _registerMembershipService = registerMembershipService;

        // The next-button command delivers its output on the main thread scheduler, and it is
        // flagged as a busy task like the other async commands.
        BtGoNext_Click
            = CreateMSAsyncCommand(CheckCreditCardWhenRegisterMembershipImpl, outputScheduler: RxApp.MainThreadScheduler,
                isBusyTask: true);

        TransitionCardIOActivity = CreateMSAsyncCommand(TransitionCardIOActivityImpl, isBusyTask: true);
        CreditCardExpiry_PullDownLeftItemSelected
            = CreateMSAsyncCommand(CreditCardExpiry_PullDownLeftItemSelectedImpl, isBusyTask: true);
        CreditCardExpiry_PullDownRightItemSelected = CreateMSCommand(CreditCardExpiry_PullDownRightItemSelectedImpl);

        // アプリ側で使用するプロパティ
        _registerCreditCardService.IsValidCreditCardNumber
            .ToProperty(this, x => x.IsValidCreditCardNumber, out _isValidCreditCardNumber)
            .DisposeWith(_disposeBag);

        // BirthDay is produced only when the year, month and day are all non-null, and until then
        // it keeps the helper's default. For example, 1990, 4 and 7 become "19900407".
        _birthDay = _registerMembershipService.BirthYear
            .CombineLatest(_registerMembershipService.BirthMonth,
                _registerMembershipService.BirthDay, (y, m, d) => new { Year = y, Month = m, Day = d })
            .Where(x => x.Year is not null && x.Month is not null && x.Day is not null)
            .Select(x => x.Year!.Value.ToString("D4") + x.Month!.Value.ToString("D2") + x.Day!.Value.ToString("D2"))
            .ToProperty(this, x => x.BirthDay)
            .DisposeWith(_disposeBag);
        _firstNameKana = _registerMembershipService.FirstName.ToProperty(this, x => x.FirstNameKana)
            .DisposeWith(_disposeBag);
        _lastNameKana = _registerMembershipService.LastName.ToProperty(this, x => x.LastNameKana)
            .DisposeWith(_disposeBag);
        _mailAddress = _registerMembershipService.MailAddress.ToProperty(this, x => x.MailAddress)
            .DisposeWith(_disposeBag);
        _phoneNumber = _registerMembershipService.CellphoneNumber.ToProperty(this, x => x.PhoneNumber)
            .DisposeWith(_disposeBag);
        _gender = _registerMembershipService.Gender.ToProperty(this, x => x.Gender)
            .DisposeWith(_disposeBag);
        _zipCode = _registerMembershipService.ZipCode.ToProperty(this, x => x.ZipCode)
            .DisposeWith(_disposeBag);

        
        // Exposes the card network that the service publishes, which TransitionTypeCallback sets
        // from the server's card type.
        _inputCreditCardType = _registerCreditCardService.InputCreditCardNetworkObservable
            .ToProperty(this, x => x.InputCreditCardType)
            .DisposeWith(_disposeBag);
        
        // 有効期間の年の項目設定
        _yearArray = DateExtension.GetYearArray(DateTime.Now.Year, DateTime.Now.Year + 15);
        // IsBtGoNextEnabledCheck treats index 0 of both the year list and the month list as no
        // selection.
        _monthArray = DateExtension.GetMonthArray(1, 12);

        // 結果コード「3xxx」のダイアログ表示後、挙動を決定
        // trueの場合、アプリ終了
        _flagResultCode3xxxToAppFinish = true;
    }


    public string BirthDay => _birthDay.Value;
    public string FirstNameKana => _firstNameKana.Value;
    public string LastNameKana => _lastNameKana.Value;
    public string MailAddress => _mailAddress.Value;
    public string PhoneNumber => _phoneNumber.Value;
    public eGender? Gender => _gender.Value;
    public string ZipCode => _zipCode.Value;

    public bool IsValidCreditCardNumber => _isValidCreditCardNumber.Value;

    public IObservable<bool> IsCheckCreditCardExecuting { get; private set; } = null!;

    private string _inputCreditCardNumber = null!;

    /// <summary>
    /// The setter pushes every assignment to the service, including repeats that
    /// RaiseAndSetIfChanged ignores. It then refreshes the enabled state, so assigning default in
    /// ThreeDSecureAuthenticationCallback also disables the button.
    /// </summary>
    public string InputCreditCardNumber
    {
        get => _inputCreditCardNumber;
        set
        {
            _registerCreditCardService.InputCreditCardNumber.OnNext(value);
            this.RaiseAndSetIfChanged(ref _inputCreditCardNumber, value);
            IsBtGoNextEnabledCheck();
        }
    }

    private string _inputCreditHolderName = null!;

    /// <summary>
    /// This works the same way as InputCreditCardNumber. The trimmed reassignment in
    /// CheckValidationCreditCardCallback also runs through this setter.
    /// </summary>
    public string InputCreditHolderName
    {
        get => _inputCreditHolderName;
        set
        {
            _registerCreditCardService.InputCreditHolderName.OnNext(value);
            this.RaiseAndSetIfChanged(ref _inputCreditHolderName, value);
            IsBtGoNextEnabledCheck();
        }
    }

    private readonly ObservableAsPropertyHelper<eCreditCardType?> _inputCreditCardType = null!;

    public eCreditCardType? InputCreditCardType => _inputCreditCardType.Value;
    
    public ReactiveCommand<Unit, Unit> GoNext { get; private set; } = null!;

    public ReactiveCommand<Unit, Unit> BtGoNext_Click { get; private set; } = null!;

    public ReactiveCommand<Tuple<int, int>, Unit> InputCardExpired { get; private set; } = null!;
    public ReactiveCommand<Unit, Unit> TransitionCardIOActivity { get; private set; } = null!;
    
    public ReactiveCommand<Unit, Unit> CreditCardExpiry_PullDownLeftItemSelected { get; private set; } = null!;

    private int _creditCardExpiryMonthSelectedIndex;

    /// <summary>
    /// This setter only raises the change, so the enabled state is recomputed by the pull-down
    /// commands instead.
    /// </summary>
    public int CreditCardExpiryMonthSelectedIndex
    {
        get => _creditCardExpiryMonthSelectedIndex;
        set => this.RaiseAndSetIfChanged(ref _creditCardExpiryMonthSelectedIndex, value);
            
    }
    
    public ReactiveCommand<Unit, Unit> CreditCardExpiry_PullDownRightItemSelected { get; private set; } = null!;
    
    private int _creditCardExpiryYearSelectedIndex;

    public int CreditCardExpiryYearSelectedIndex
    {
        get => _creditCardExpiryYearSelectedIndex;
        set => this.RaiseAndSetIfChanged(ref _creditCardExpiryYearSelectedIndex, value);
    }
    
    
    // 有効期間表示用の年のリスト
    private IList<IntValueArrayData> _yearArray { get; set; }
    /// <summary>
    /// The year list is fixed at construction, while the month list can be replaced through its
    /// setter.
    /// </summary>
    public IList<IntValueArrayData> YearArray => _yearArray;
    
    // 有効期間表示用の月のリスト
    private IList<IntValueArrayData> _monthArray = null!;
    public IList<IntValueArrayData> MonthArray
    {
        get => _monthArray;
        set => this.RaiseAndSetIfChanged(ref _monthArray, value);
    }
    
    private bool _isBtGoNextEnabled;

    public bool IsBtGoNextEnabled
    {
        get => _isBtGoNextEnabled;
        set => this.RaiseAndSetIfChanged(ref _isBtGoNextEnabled, value);
    }

    
    #region "処理の実装"

    /// <summary>
    /// カード番号入力の画像認識画面へ遷移
    /// </summary>
    private async Task TransitionCardIOActivityImpl()
    {
        await TransitionCardIOActivityInteraction.Handle(Unit.Default);
    }

    /// <summary>
    /// 認証の実行確認と、画面間の情報連携のプロパティ保持を行う。
    /// </summary>
    private async Task CheckCreditCardWhenRegisterMembershipImpl()
    {
        await RegisterCallBack(CheckValidationCreditCardCallback, nameof(CheckCreditCardWhenRegisterMembershipImpl));
    }
    
    private async Task CheckValidationCreditCardCallback()
    {
        // カード番号仕様チェック
        var convertedInputCreditCardNumber = InputCreditCardNumber.ConvertToDontSpaceSeparated();
        var checkResult = MSValidationCheck.JudgeRule10(convertedInputCreditCardNumber);
        // The checks run in a fixed order: number, expiry, holder name. Only the first failure is
        // shown, using the message from the matching MSValidationUtil method, and nothing after it
        // runs.
        if (checkResult != MSValidationCheckResult.Success)
        {
            await ValidationErrorInteraction.Handle(MSValidationUtil.JudgeRule10(checkResult));
            return;
        }

        // 有効期限年仕様チェック
        checkResult = MSValidationCheck.JudgeRule14(YearArray[_creditCardExpiryYearSelectedIndex].IntValue.GetValueOrDefault().ToString("D4") +
                                                    MonthArray[_creditCardExpiryMonthSelectedIndex].IntValue.GetValueOrDefault().ToString("D2"));
        // The expiry value is the year as four digits followed by the month as two, so 2027 and 3
        // give "202703". A null IntValue becomes 0, so it yields "0000" or "00".
        if (checkResult != MSValidationCheckResult.Success)
        {
            await ValidationErrorInteraction.Handle(MSValidationUtil.JudgeRule14(checkResult));
            return;
        }

        // カード名義人仕様チェック
        checkResult = MSValidationCheck.JudgeRule34(InputCreditHolderName.Trim());
        // The holder name is checked after trimming, and the trimmed form is written back below
        // only if the check passes.
        if (checkResult != MSValidationCheckResult.Success)
        {
            await ValidationErrorInteraction.Handle(MSValidationUtil.JudgeRule34(checkResult));
            return;
        }
        
        InputCreditHolderName = InputCreditHolderName.Trim();

        // This overwrites the value the setter pushed with the converted form, while the property
        // itself keeps the text as it was typed.
        _registerCreditCardService.InputCreditCardNumber.OnNext(convertedInputCreditCardNumber);
        // CardPeriod receives the same yyyyMM string that the expiry check validated.
        _registerCreditCardService.CardPeriod.OnNext(
            $"{YearArray[_creditCardExpiryYearSelectedIndex].IntValue.GetValueOrDefault():D4}{MonthArray[_creditCardExpiryMonthSelectedIndex].IntValue.GetValueOrDefault():D2}");

        // The background task yields null when the response header does not succeed or when the
        // card list has no first entry. Otherwise it yields that entry's one-time password.
        var tokenizationOneTimePassword = await ExecuteBackGroundTask(async cancellationToken =>
        {
            var response = await _registerCreditCardService.GetAuthInfoForTokenConvAsync().ConfigureAwait(false);

            return !WebApiUtil.Succeeded(response?.Header)
                ? null
                : response.CardList.FirstOrDefault()?.OneTimePassword;
        });
        // A null password ends the chain here without showing any further dialog.
        if (tokenizationOneTimePassword is null)
        {
            return;
        }

        _registerCreditCardService.TokenizationOneTimePassword.OnNext(tokenizationOneTimePassword);
        // The token is reset to null before the view is asked to tokenize the number, and only
        // then is the next step registered.
        _registerCreditCardService.TokenedCreditCardNumber.OnNext(null);

        await RegisterCallBack(ToTokenedNumberCallback, nameof(CheckValidationCreditCardCallback));
    }
    
    /// <summary>
    /// トークン化とカード情報の判定結果の分岐を行う
    /// </summary>
    private async Task ToTokenedNumberCallback()
    {
        // カード番号トークン化
        await ToTokenedNumberInteraction.Handle(Unit.Default);
        
        // トークン化に失敗した場合（キャンセルが押されて場合）
        var tokenedCardNumber = await _registerCreditCardService.TokenedCardNumbereObservable;
        if (string.IsNullOrEmpty(tokenedCardNumber))
        {
            // 処理を終了する。
            return;
        }

        await RegisterCallBack(TransitionTypeCallback, nameof(ToTokenedNumberCallback));
    }

    /// <summary>
    /// These are the three outcomes that TransitionTypeCallback and
    /// ThreeDSecureAuthenticationCallback branch on.
    /// </summary>
    private enum TransitionType
    {
        ThreeDSecure,
        RequireSecurityCode,
        NonRequireSecurityCode
    }
    /// <summary>
    /// 次の遷移を決定する
    /// </summary>
    private async Task TransitionTypeCallback()
    {
        // This variable is captured by the lambda and assigned only on the 3-D Secure path.
        var tdsrTransID = "";
        var transitionType = await ExecuteBackGroundTask<TransitionType>(async cancellationToken =>
        {
            var checkCreditCardInfoResponse =
                await _registerCreditCardService.CheckThreeDSecureAuthenticationPossibleAsync(CreatePersonalInfo()).ConfigureAwait(false);

            // The card type of the first card entry is published before branching, so
            // InputCreditCardType updates whichever path follows.
            _registerCreditCardService.InputCreditCardNetwork.OnNext(checkCreditCardInfoResponse.CardList?.FirstOrDefault()?.CardType);

            // The comparison uses == true, so a missing response, card or status falls through to
            // the security-code check.
            if (checkCreditCardInfoResponse?.CardList?.FirstOrDefault()?.ThreeDSecureAuthStatus == true)
            {
                var getMetodUrlResponse = await _registerCreditCardService.GetMethodUrlAsync(CreatePersonalInfo()).ConfigureAwait(false);

                // The transaction ID of the first card entry is pushed to the service for the 3-D
                // Secure step.
                tdsrTransID = getMetodUrlResponse?.CardList?[0].TdsrTransID;
                _registerCreditCardService.TdsrTransID.OnNext(tdsrTransID);
                return TransitionType.ThreeDSecure;
            }

            var result = await _registerCreditCardService
                .CheckCreditCardWhenRegisterMembershipAsync(CreatePersonalInfo()).ConfigureAwait(false);

            // A null result, card or flag counts as not requiring a security code.
            return result?.CardList?.FirstOrDefault()?.RequireSecurityCode == true
                ? TransitionType.RequireSecurityCode
                : TransitionType.NonRequireSecurityCode;
        });

        // The 3-D Secure callback is awaited here. The two screen transitions are registered
        // without await, since their callbacks only call Transition.
        switch (transitionType)
        {
            case TransitionType.ThreeDSecure:
                await RegisterCallBack(ThreeDSecureAuthenticationCallback, nameof(TransitionTypeCallback));
                break;
            case TransitionType.RequireSecurityCode:
                RegisterCallBack(InputSecurityCodeCallback, nameof(TransitionTypeCallback));
                break;
            case TransitionType.NonRequireSecurityCode:
                RegisterCallBack(CheckCreditCardInfoCallback, nameof(TransitionTypeCallback));
                break;
        }
    }

    /// <summary>
    /// ３Dセキュア認証画面へ移行
    /// </summary>
    private async Task ThreeDSecureAuthenticationCallback()
    {
        // A null answer clears the card number through its setter, and false stops without further
        // action. Only true asks the server for the 3-D Secure result.
        var execSecureAuthentication = await ThreeDSecureAuthenticationInteraction.Handle(Unit.Default);
        if (execSecureAuthentication.HasValue == false)
        {
            InputCreditCardNumber = default!;
        }
        else if (execSecureAuthentication == false)
        {
            return;
        }
        else
        {
            var transitionType = await ExecuteBackGroundTask(async cancellationToken => 
            {
                // ThrowIfError is given the header of the result check, and once it returns, the
                // lambda yields NonRequireSecurityCode, so this path registers
                // CheckCreditCardInfoCallback.
                WebApiUtil.ThrowIfError((await _registerCreditCardService.CheckThreeDSecureResult(CreatePersonalInfo())
                    .ConfigureAwait(false))?.Header);
                return TransitionType.NonRequireSecurityCode;
            });

            if (transitionType == TransitionType.RequireSecurityCode)
            {
                RegisterCallBack(InputSecurityCodeCallback, nameof(ThreeDSecureAuthenticationCallback));
            }
            else if (transitionType == TransitionType.NonRequireSecurityCode)
            {
                RegisterCallBack(CheckCreditCardInfoCallback, nameof(ThreeDSecureAuthenticationCallback));
            }
        }
    }

    private void InputSecurityCodeCallback()
    {
        this.Transition<InputSecurityCodeWhenRegisterMembershipViewModel>();
    }

    private void CheckCreditCardInfoCallback()
    {
        this.Transition<CheckCreditCardInfoWhenRegisterMembershipViewModel>();
    }

    /// <summary>
    /// A fresh snapshot of the current personal properties is built for each of the four server
    /// calls that take it.
    /// </summary>
    private CheckCreditCardInfoDataRequest.Personal CreatePersonalInfo()
    {
        return new CheckCreditCardInfoDataRequest.Personal()
        {
            Birthday = BirthDay,
            FirstNameKana = FirstNameKana,
            LastNameKana = LastNameKana,
            MailAddress = MailAddress,
            PhoneNumber = PhoneNumber,
            Sex = Gender,
            ZipCode = ZipCode,
        };
    }

    /// <summary>
    /// This only refreshes the enabled state and completes synchronously.
    /// </summary>
    private Task CreditCardExpiry_PullDownLeftItemSelectedImpl()
    {
        IsBtGoNextEnabledCheck();

        return Task.CompletedTask;
    }

    /// <summary>
    /// All four conditions must hold. For example, year index 2, month index 0 and filled-in text
    /// fields give false, because month 0 counts as unselected.
    /// </summary>
    private bool IsBtGoNextEnabledCheck()
    {
        IsBtGoNextEnabled =
            CreditCardExpiryYearSelectedIndex != 0 &&
            CreditCardExpiryMonthSelectedIndex != 0 &&
            !string.IsNullOrEmpty(InputCreditCardNumber) &&
            !string.IsNullOrEmpty(InputCreditHolderName);

        return IsBtGoNextEnabled;
    }

    private void CreditCardExpiry_PullDownRightItemSelectedImpl()
    {
        // An out-of-range year index is only logged, and the method continues.
        if (YearArray.Count <= CreditCardExpiryYearSelectedIndex)
        {
            Logger.Debug("YearArray.Count <= CreditCardExpiryYearSelectedIndex");
        }
        
        var selectedMonth = MonthArray[CreditCardExpiryMonthSelectedIndex];
        
        // If the selected month has no value, or no entry in _monthArray has that value, the month
        // selection goes back to 0 (unselected).
        if (!selectedMonth.IntValue.HasValue || 
            !_monthArray.Where(m => m.IntValue != null).Any(m => m.IntValue!.Value == selectedMonth.IntValue!.Value))
        {
            // 月を選択し直す
            CreditCardExpiryMonthSelectedIndex = 0;
        }
        else
        {
            // Otherwise the index moves to the first entry holding the same value. For example,
            // the value 3 at index 3 stays at 3 unless an earlier entry also holds 3.
            CreditCardExpiryMonthSelectedIndex = _monthArray.Select((m,i) => new {stuff = m, index = i})
                .FirstOrDefault(m => m.stuff.IntValue == selectedMonth.IntValue)!.index;
        }
        
        // The enabled state is recomputed after any change to the month index.
        IsBtGoNextEnabledCheck();
    }

    #endregion
}
