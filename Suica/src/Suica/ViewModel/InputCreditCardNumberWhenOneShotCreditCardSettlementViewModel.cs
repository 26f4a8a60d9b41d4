/*
 * Drives the card-entry screen for a one-shot credit card settlement. The text inputs and the two
 * expiry pulldown indices are kept on the view model, and the text inputs are also pushed into the
 * one-shot card service, which carries the shared card state that the later steps and screens
 * read. The next button is enabled only while the required fields are filled. Pressing it starts a
 * chain of steps, each registered through RegisterCallBack only when the one before it succeeds:
 * local validation, fetching a one-time password for tokenization, tokenization in the view, a 3-D
 * Secure capability check, and finally 3-D Secure authentication or a move to the security-code or
 * card-info screen.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using MobileSuicaNGAPI.Constants;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.OneShotCreditCard;
using Suica.Model.Services;
using Suica.ViewModel.Extensions;
using Suica.ViewModel.Utility;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NACMSB;
using Suica.Debug.Utility;
using MobileSuicaNGAPI.Util;
using ReactiveUI;

namespace Suica.ViewModel;

public class InputCreditCardNumberWhenOneShotCreditCardSettlementViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// The base receives null as its third argument. Email entry is fixed here from the app
    /// properties and decides both which fields the next button requires and whether the address is
    /// validated or cleared.
    /// </summary>
    public InputCreditCardNumberWhenOneShotCreditCardSettlementViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IAppProperties appProperties,
        IOneShotCreditCardService oneShotCreditCardService
        ) : base(backgroundTaskService, appStateService, null)
    {
        _oneShotCreditCardService = oneShotCreditCardService;
        IsCardHolderEmailEnable = appProperties.IsCardHolderEmailEnable;
        Logger.Debug($"IsCardHolderEmailEnable is {IsCardHolderEmailEnable}");

        // The next command is scheduled on the main thread, and it only registers the validation
        // callback rather than running the checks directly.
        BtGoNext_Click = CreateMSAsyncCommand(CheckCreditCardWhenRegisterMembershipImpl, null, RxApp.MainThreadScheduler);
        TransitionCardIOActivity = CreateMSAsyncCommand(TransitionCardIOActivityImpl);
        CreditCardExpiry_PullDownLeftItemSelected = CreateMSAsyncCommand(CreditCardExpiry_PullDownLeftItemSelectedImpl);
        CreditCardExpiry_PullDownRightItemSelected = CreateMSCommand(CreditCardExpiry_PullDownRightItemSelectedImpl);
        ShowTdsAnnouncePopup = CreateMSAsyncCommand(ShowTdsAnnouncePopupImpl);

        _inputCreditCardType = _oneShotCreditCardService.InputCreditCardNetworkObservable
            .ToProperty(this, x => x.InputCreditCardType, false)
            .DisposeWith(_disposeBag);

        // The expiry lists are built once from the current year, so YearArray never raises change
        // notifications after construction.
        _yearArray = DateExtension.GetYearArray(DateTime.Now.Year, DateTime.Now.Year + 15, true, "年");
        _monthArray = DateExtension.GetMonthArray(1, 12);
    }
    /// <summary>
    /// The view handles these interactions: it shows a validation message, tokenizes the number,
    /// runs 3-D Secure and returns its outcome, opens the card scanner, and shows the 3-D Secure
    /// notice.
    /// </summary>
    public Interaction<string, Unit> ValidationErrorInteraction { get; } = new();
    public Interaction<Unit, Unit> ToTokenedNumberInteraction { get; } = new();
    public Interaction<Unit, bool?> ThreeDSecureAuthenticationInteraction { get; } = new();
    public Interaction<Unit, Unit> TransitionCardIOActivityInteraction { get; } = new();
    public Interaction<Unit, Unit> ShowTdsAnnouncePopupInteraction { get; } = new();

    private readonly IOneShotCreditCardService _oneShotCreditCardService;


    /// <summary>
    /// Each text setter pushes the raw value to the service before storing it, even when it is
    /// unchanged, and then re-evaluates the next button.
    /// </summary>
    public string InputCreditCardNumber
    {
        get => _inputCreditCardNumber;
        set
        {
            _oneShotCreditCardService.InputCreditCardNumber.OnNext(value);
            this.RaiseAndSetIfChanged(ref _inputCreditCardNumber, value);
            IsBtGoNextEnabledCheck();
        }
    }
    private string _inputCreditCardNumber;

    public string InputCreditHolderName
    {
        get => _inputCreditHolderName;
        set
        {
            _oneShotCreditCardService.InputCreditHolderName.OnNext(value);
            this.RaiseAndSetIfChanged(ref _inputCreditHolderName, value);
            IsBtGoNextEnabledCheck();
        }
    }
    private string _inputCreditHolderName;

    public string InputMailAddress
    {
        get => _inputMailAddress;
        set
        {
            _oneShotCreditCardService.InputMailAddress.OnNext(value);
            this.RaiseAndSetIfChanged(ref _inputMailAddress, value);
            IsBtGoNextEnabledCheck();
        }
    }
    private string _inputMailAddress;

    public string InputPhoneNumber
    {
        get => _inputPhoneNumber;
        set
        {
            _oneShotCreditCardService.InputPhoneNumber.OnNext(value);
            this.RaiseAndSetIfChanged(ref _inputPhoneNumber, value);
            IsBtGoNextEnabledCheck();
        }
    }
    private string _inputPhoneNumber;

    public ReactiveCommand<Unit, Unit> TransitionCardIOActivity { get; private set; }
    public ReactiveCommand<Unit, Unit> ShowTdsAnnouncePopup { get; private set; }

    /// <summary>
    /// Read-only card type, taken from the service's network observable.
    /// </summary>
    public eCreditCardType? InputCreditCardType => _inputCreditCardType.Value;
    private readonly ObservableAsPropertyHelper<eCreditCardType?> _inputCreditCardType;

    public ReactiveCommand<Unit, Unit> BtGoNext_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> CreditCardExpiry_PullDownLeftItemSelected { get; private set; }
    /// <summary>
    /// Index 0 of either expiry list counts as "not selected" in IsBtGoNextEnabledCheck.
    /// </summary>
    public int CreditCardExpiryMonthSelectedIndex
    {
        get => _creditCardExpiryMonthSelectedIndex;
        set => this.RaiseAndSetIfChanged(ref _creditCardExpiryMonthSelectedIndex, value);
    }
    public ReactiveCommand<Unit, Unit> CreditCardExpiry_PullDownRightItemSelected { get; private set; }
    public int CreditCardExpiryYearSelectedIndex
    {
        get => _creditCardExpiryYearSelectedIndex;
        set => this.RaiseAndSetIfChanged(ref _creditCardExpiryYearSelectedIndex, value);
    }
    private int _creditCardExpiryMonthSelectedIndex;
    private int _creditCardExpiryYearSelectedIndex;

    private IList<IntValueArrayData> _yearArray { get; set; }
    public IList<IntValueArrayData> YearArray => _yearArray;
    public bool IsCardHolderEmailEnable { get; set; }

    public IList<IntValueArrayData> MonthArray
    {
        get => _monthArray;
        set => this.RaiseAndSetIfChanged(ref _monthArray, value);
    }
    private IList<IntValueArrayData> _monthArray;

    public bool IsBtGoNextEnabled
    {
        get => _isBtGoNextEnabled;
        set => this.RaiseAndSetIfChanged(ref _isBtGoNextEnabled, value);
    }
    private bool _isBtGoNextEnabled;

    private async Task TransitionCardIOActivityImpl()
    {
        await TransitionCardIOActivityInteraction.Handle(Unit.Default);
    }

    private async Task CheckCreditCardWhenRegisterMembershipImpl()
    {
        await RegisterCallBack(CheckValidationCreditCardCallback, nameof(CheckCreditCardWhenRegisterMembershipImpl));
    }

    private async Task ShowTdsAnnouncePopupImpl()
    {
        await ShowTdsAnnouncePopupInteraction.Handle(Unit.Default);
    }

    /// <summary>
    /// Runs the checks in a fixed order and stops at the first failure, sending the message to the
    /// view. Each rule's message is computed before its result is tested, so the same value is used
    /// whether or not it is shown.
    /// </summary>
    private async Task CheckValidationCreditCardCallback()
    {
        // クレジットカード番号のチェック
        var strCardNoAdjusted = CreditCardTypeExtensions.ConvertToDontSpaceSeparated(InputCreditCardNumber);
        // The card number is checked with its spaces removed, and that stripped form is what is
        // later sent to the service.
        MSValidationCheckResult creditCardNumberResult = MSValidationCheck.JudgeRule10(strCardNoAdjusted);
        var errorMessage = MSValidationUtil.JudgeRule10(creditCardNumberResult);
        if (creditCardNumberResult != MSValidationCheckResult.Success)
        {
            await ValidationErrorInteraction.Handle(errorMessage);
            return;
        }

        //クレジットカード有効期限のチェック
        string strCardPeriod = $"{YearArray[_creditCardExpiryYearSelectedIndex].IntValue.GetValueOrDefault():D4}" +
                               $"{MonthArray[_creditCardExpiryMonthSelectedIndex].IntValue.GetValueOrDefault():D2}";
        // The period is the four-digit year followed by the two-digit month. For example, year
        // 2027 and month 3 give "202703", and a null IntValue becomes 0 and is padded to zeros.
        MSValidationCheckResult expireCheckResult = MSValidationCheck.JudgeRule14(strCardPeriod);
        errorMessage = MSValidationUtil.JudgeRule14(expireCheckResult);
        if (expireCheckResult != MSValidationCheckResult.Success)
        {
            await ValidationErrorInteraction.Handle(errorMessage);
            return;
        }

        // クレジットカード名義のチェック
        MSValidationCheckResult cardHolderNameResult =
            MSValidationCheck.JudgeRule34(InputCreditHolderName.Trim());
        // The name is checked trimmed, and after it passes the property is reassigned to the
        // trimmed text so the service also receives it.
        errorMessage = MSValidationUtil.JudgeRule34(cardHolderNameResult);
        if (cardHolderNameResult != MSValidationCheckResult.Success)
        {
            await ValidationErrorInteraction.Handle(errorMessage);
            return;
        }
        InputCreditHolderName = InputCreditHolderName.Trim();

        //電話番号
        MSValidationCheckResult phoneNumberResult = MSValidationCheck.JudgeRule9(InputPhoneNumber);
        errorMessage = MSValidationUtil.JudgeRule9(phoneNumberResult);
        if (phoneNumberResult != MSValidationCheckResult.Success)
        {
            await ValidationErrorInteraction.Handle(errorMessage);
            return;
        }

        //メールアドレス
        if (IsCardHolderEmailEnable)
        {
            MSValidationCheckResult mailResult = MSValidationCheck.IsRfc5322MailAddress3(InputMailAddress);
            errorMessage = MSValidationUtil.JudgeEmail(mailResult, true);
            if (mailResult != MSValidationCheckResult.Success)
            {
                await ValidationErrorInteraction.Handle(errorMessage);
                return;
            }
        }
        else
        {
            // With email entry off, the address is cleared through the property, which also pushes
            // null to the service.
            InputMailAddress = null;
        }

        // These calls overwrite the service's as-typed card number with the stripped one while
        // leaving the view's text untouched, and publish the expiry period for the following API
        // calls.
        _oneShotCreditCardService.InputCreditCardNumber.OnNext(strCardNoAdjusted);
        _oneShotCreditCardService.CardPeriod.OnNext(strCardPeriod);

        // The one-time password is taken from the first card entry only when the response header
        // reports success. Otherwise the token is null and the chain ends here.
        var token = await ExecuteBackGroundTask(async cancellationToken =>
        {
            GetAuthInfoForTokenConvResponse response =
                await _oneShotCreditCardService.GetAuthInfoForTokenConvAsync().ConfigureAwait(false);

            return WebApiUtil.Succeeded(response?.Header)
                ? response.CardList.FirstOrDefault()?.OneTimePassword
                : null;
        });
        if (token != null)
        {
            _oneShotCreditCardService.TokenizationOneTimePassword.OnNext(token);
            // The tokenized number is reset to null before tokenization, so a non-empty value seen
            // afterwards comes from this attempt.
            _oneShotCreditCardService.TokenedCreditCardNumber.OnNext(null);
            await RegisterCallBack(ToTokenedNumberCallback, nameof(CheckValidationCreditCardCallback));
        }
    }

    /// <summary>
    /// Waits for the view to tokenize and then awaits the service's tokenized-number observable. It
    /// continues to the type check only when that yields a non-empty string.
    /// </summary>
    private async Task ToTokenedNumberCallback()
    {
        await ToTokenedNumberInteraction.Handle(Unit.Default);
        if (!string.IsNullOrEmpty(await _oneShotCreditCardService.TokenedCardNumbereObservable))
        {
            await RegisterCallBack(TransitionTypeCallback, nameof(ToTokenedNumberCallback));
        }
    }

    /// <summary>
    /// Inside the background task, the first card in the capability response publishes its card
    /// type and decides the path: 3-D Secure when ThreeDSecureAuthStatus is true, otherwise a card
    /// check whose RequireSecurityCode flag picks between the two plain screens.
    /// </summary>
    private async Task TransitionTypeCallback()
    {
        var tdsrTransID = "";
        TransitionType result = await ExecuteBackGroundTask(async cancellationToken =>
        {
            CheckCreditCardInfoDataResponse response =
                await _oneShotCreditCardService.CheckThreeDSecureAuthenticationPossibleAsync().ConfigureAwait(false);

            _oneShotCreditCardService.InputCreditCardNetwork.OnNext(response?.CardList?.FirstOrDefault()?.CardType);

            if (response?.CardList?.FirstOrDefault()?.ThreeDSecureAuthStatus == true)
            {
                // 3Dセキュア対応
                GetMethodUrlResponse methodUrlResponse =
                    await _oneShotCreditCardService.GetMethodUrlAsync().ConfigureAwait(false);

                // Only the first card's transaction ID is published, and the later 3-D Secure
                // steps use it from the service.
                tdsrTransID = methodUrlResponse?.CardList?[0].TdsrTransID;
                _oneShotCreditCardService.TdsrTransID.OnNext(tdsrTransID);

                return TransitionType.ThreeDSecure;
            }
            else
            {
                // 3Dセキュア非対応の画面
                CheckCreditCardInfoDataResponse checkCreditCardInfoDataResponse =
                    await _oneShotCreditCardService.CheckCreditCardAsync().ConfigureAwait(false);
                // An error header throws here, so neither screen is chosen when the card check
                // fails.
                WebApiUtil.ThrowIfError(checkCreditCardInfoDataResponse?.Header);

                if (checkCreditCardInfoDataResponse?.CardList?.FirstOrDefault()?.RequireSecurityCode == true)
                {
                    return TransitionType.RequireSecurityCode;
                }
                else
                {
                    return TransitionType.NonRequireSecurityCode;
                }

            }
        });
        switch (result)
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
    /// The view returns null, true or false. Null clears the card number, which also disables the
    /// next button. True confirms the result with the server, and false leaves the screen as it is.
    /// </summary>
    private async Task ThreeDSecureAuthenticationCallback()
    {
        bool? isSucceeded = await ThreeDSecureAuthenticationInteraction.Handle(Unit.Default);
        if (!isSucceeded.HasValue)
        {
            InputCreditCardNumber = null;
        }
        else if (isSucceeded.Value)
        {
            // The confirmation task returns NonRequireSecurityCode once the header passes, so a
            // successful authentication leads to the card-info screen.
            var transitionType = await ExecuteBackGroundTask(async cancellationToken =>
            {
                CheckCreditCardInfoDataResponse response1 =
                    await _oneShotCreditCardService.CheckThreeDSecureResult().ConfigureAwait(false);

                WebApiUtil.ThrowIfError(response1?.Header);
                return TransitionType.NonRequireSecurityCode;
            });
            switch (transitionType)
            {
                case TransitionType.RequireSecurityCode:
                    RegisterCallBack(InputSecurityCodeCallback, nameof(ThreeDSecureAuthenticationCallback));
                    break;
                case TransitionType.NonRequireSecurityCode:
                    RegisterCallBack(CheckCreditCardInfoCallback, nameof(ThreeDSecureAuthenticationCallback));
                    break;
            }
        }

    }

    private void InputSecurityCodeCallback()
    {
        Transition<InputSecurityCodeWhenOneShotCreditCardSettlementViewModel>();
    }

    private void CheckCreditCardInfoCallback()
    {
        Transition<CheckCreditCardInfoWhenOneShotCreditCardViewModel>();
    }
    /// <summary>
    /// Selecting a month only re-evaluates the next button.
    /// </summary>
    private Task CreditCardExpiry_PullDownLeftItemSelectedImpl()
    {

        IsBtGoNextEnabledCheck();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Email is required only when email entry is enabled. For example, with it disabled, a year
    /// and a month at indices above 0 and non-empty number, name and phone enable the button even
    /// with no address. The returned value is also stored in IsBtGoNextEnabled.
    /// </summary>
    private bool IsBtGoNextEnabledCheck()
    {
        if (IsCardHolderEmailEnable)
        {
            IsBtGoNextEnabled = CreditCardExpiryYearSelectedIndex != 0
                                && CreditCardExpiryMonthSelectedIndex != 0
                                && !string.IsNullOrEmpty(InputCreditCardNumber)
                                && !string.IsNullOrEmpty(InputCreditHolderName)
                                && !string.IsNullOrEmpty(InputPhoneNumber)
                                && !string.IsNullOrEmpty(InputMailAddress);
        }
        else
        {
            IsBtGoNextEnabled = CreditCardExpiryYearSelectedIndex != 0
                                && CreditCardExpiryMonthSelectedIndex != 0
                                && !string.IsNullOrEmpty(InputCreditCardNumber)
                                && !string.IsNullOrEmpty(InputCreditHolderName)
                                && !string.IsNullOrEmpty(InputPhoneNumber);
        }
        return IsBtGoNextEnabled;
    }
    /// <summary>
    /// After a year is chosen, the month selection is checked again. An out-of-range year index is
    /// only logged.
    /// </summary>
    private void CreditCardExpiry_PullDownRightItemSelectedImpl()
    {
        if (YearArray.Count <= CreditCardExpiryYearSelectedIndex)
        {
            Logger.Debug("YearArray.Count <= CreditCardExpiryYearSelectedIndex");
        }
        IntValueArrayData selectedMonth = MonthArray[CreditCardExpiryMonthSelectedIndex];
        // A month whose value is null, or not found among the non-null values in the list, resets
        // the selection to index 0.
        if(selectedMonth.IntValue == null || !_monthArray.Where(m=>m.IntValue != null).Any(m => m.IntValue.Value == selectedMonth.IntValue.Value))
        {
            CreditCardExpiryMonthSelectedIndex = 0;
        }
        else
        {
            // Otherwise the selection moves to the first entry with the same value. For example,
            // if two entries held 3, picking the later one would move the index to the earlier
            // one.
            int index = _monthArray.Select((m,i) => new {Value = m, Index = i})
                .FirstOrDefault(m => m.Value.IntValue == selectedMonth.IntValue)?.Index ?? -1;
            CreditCardExpiryMonthSelectedIndex = index;
        }
        
        IsBtGoNextEnabledCheck();
    }
    /// <summary>
    /// Possible outcomes of the card checks, each mapped to the callback that runs next.
    /// </summary>
    private enum TransitionType
    {
        ThreeDSecure,
        RequireSecurityCode,
        NonRequireSecurityCode
    }
}
