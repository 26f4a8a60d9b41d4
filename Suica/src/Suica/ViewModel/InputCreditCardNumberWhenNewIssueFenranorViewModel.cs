/*
 * Drives a screen where the user enters a card number, holder name and expiry for a new Suica
 * issue, then validates and registers the card. The number and name setters push each value into
 * subjects on the registration service and recompute whether the Next button is enabled; the
 * expiry comes from two picker indexes into year and month lists built in the constructor. On
 * Next, the inputs are validated in order and cleaned values are sent to the service. A one-time
 * password is then fetched in the background and the view is asked to tokenize the card. Finally,
 * depending on the 3-D Secure check, the user is routed to a 3-D Secure step, the security-code
 * screen or the confirmation screen.
 */
#nullable enable
#pragma warning disable CA2007 // ConfigureAwaitが出ているが発生元が特定できないため

using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using Suica.ViewModel.Extensions;
using Suica.ViewModel.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// クレジットカード番号入力画面のViewModelです。
    /// </summary>
    public class InputCreditCardNumberWhenNewIssueSuicaViewModel : SuicaBaseViewModel
    {
        #region フィールド

        /// <summary>
        /// クレジットカード登録の各サービス
        /// </summary>
        private readonly IRegisterCreditCardWhenNewIssueSuicaService _registerCreditCardService;

        /// <summary>
        /// 入力されたクレジットカード番号が正しいかどうか
        /// </summary>
        private ObservableAsPropertyHelper<bool> _isValidCreditCardNumber;

        /// <summary>
        /// 有効期限(年)
        /// </summary>
        private int? _inputExpiredYear = null;

        /// <summary>
        /// 有効期限(月)
        /// </summary>
        private int? _inputExpiredMonth = null;

        /// <summary>
        /// クレジットカード番号
        /// </summary>
        private string? _inputCreditCardNumber;

        /// <summary>
        /// クレジットカード名義
        /// </summary>
        private string? _inputCreditHolderName;

        /// <summary>
        /// クレジットカードネットワーク
        /// </summary>
        private readonly ObservableAsPropertyHelper<eCreditCardType?> _inputCreditCardType;

        /// <summary>
        /// メールアドレス
        /// </summary>
        private string? _mailAddress;

        /// <summary>
        /// 電話番号
        /// </summary>
        protected string? _phoneNumber;

        /// <summary>
        /// 画面遷移の種別
        /// </summary>
        private enum TransitionType
        {
            /// <summary>3Dセキュア</summary>
            ThreeDSecure,
            /// <summary>セキュリティコード入力有り</summary>
            RequireSecurityCode,
            ///<summary>セキュリティコード入力無し</summary>
            NonRequireSecurityCode
        }

        /// <summary>
        /// 選択された月のインデックス（ピッカー上での位置）
        /// </summary>
        private int _creditCardExpiryMonthSelectedIndex = 0;

        /// <summary>
        /// 選択された年のインデックス（ピッカー上での位置）
        /// </summary>
        private int _creditCardExpiryYearSelectedIndex = 0;

        /// <summary>
        /// 月のリスト（インデックス付き）
        /// </summary>
        private IList<IntValueArrayData> _monthArray;

        /// <summary>
        /// 次へボタンが活性中かどうか
        /// </summary>
        private bool _isBtGoNextEnabled = false;

        #endregion


        #region プロパティ

        /// <summary>
        /// 入力されたクレジットカード番号が正しいかどうか
        /// </summary>
        public bool IsValidCreditCardNumber => _isValidCreditCardNumber.Value;

        /// <summary>
        /// クレジットカード番号チェックの処理中か
        /// </summary>
        public IObservable<bool> IsCheckCreditCardExecuting { get; private set; }

        /// <summary>
        /// 有効期限(年)
        /// </summary>
        public int? InputExpiredYear
        {
            get => _inputExpiredYear;
            set => this.RaiseAndSetIfChanged(ref _inputExpiredYear, value);
        }

        /// <summary>
        /// 有効期限(月)
        /// </summary>
        public int? InputExpiredMonth
        {
            get => _inputExpiredMonth;
            set => this.RaiseAndSetIfChanged(ref _inputExpiredMonth, value);
        }

        /// <summary>
        /// クレジットカード番号
        /// </summary>
        public string? InputCreditCardNumber
        {
            get => _inputCreditCardNumber;
            set
            {
                // The raw value, spaces included, goes to the service before the local field
                // changes, so the service sees every assignment even when RaiseAndSetIfChanged
                // finds no change. The button check runs last so it reads the new value.
                _registerCreditCardService.InputCreditCardNumber.OnNext(value);
                this.RaiseAndSetIfChanged(ref _inputCreditCardNumber, value);
                IsBtGoNextEnabledCheck();
            }
        }

        /// <summary>
        /// クレジットカード名義
        /// </summary>
        public string? InputCreditHolderName
        {
            get => _inputCreditHolderName;
            set
            {
                // Same order as the number setter. The name reaches the service untrimmed here and
                // is trimmed only after it passes validation on Next.
                _registerCreditCardService.InputCreditHolderName.OnNext(value);
                this.RaiseAndSetIfChanged(ref _inputCreditHolderName, value);
                IsBtGoNextEnabledCheck();
            }
        }

        /// <summary>
        /// 入力画面に到達して、「次へ」ボタンを押下した時の処理を実装します。
        /// </summary>
        public ReactiveCommand<Unit, Unit> GoNext { get; private set; }

        /// <summary>
        /// 入力されたクレジットカード有効期限をサービスに入力します。
        /// </summary>
        public ReactiveCommand<Tuple<int, int>, Unit> InputCardExpired { get; private set; }

        /// <summary>
        /// イメージからクレジットカードを登録するために、イメージアプリケーションへ遷移します。
        /// </summary>
        public ReactiveCommand<Unit, Unit> TransitionCardIOActivity { get; private set; }

        /// <summary>
        /// クレジットカードネットワーク
        /// </summary>
        public eCreditCardType? InputCreditCardType => _inputCreditCardType.Value;

        /// <summary>
        /// メールアドレス
        /// </summary>
        public string? MailAddress
        {
            get => _mailAddress;
            set => this.RaiseAndSetIfChanged(ref _mailAddress, value);
        }

        /// <summary>
        /// 電話番号
        /// </summary>
        public string? PhoneNumber
        {
            get => _phoneNumber;
            set => this.RaiseAndSetIfChanged(ref _phoneNumber, value);
        }

        /// <summary>
        /// 入力エラー通知
        /// </summary>
        public Interaction<string, Unit> ValidationErrorInteraction { get; } = new Interaction<string, Unit>();

        /// <summary>
        /// トークン化実行
        /// </summary>
        public Interaction<Unit, Unit> ToTokenedNumberInteraction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// 3Dセキュア認証実行
        /// </summary>
        /// <returns>3Dセキュア実行成功かどうかを示す真偽値。</returns>
        public Interaction<Unit, bool?> ThreeDSecureAuthenticationInteraction { get; } = new Interaction<Unit, bool?>();

        /// <summary>
        /// CardIO実行
        /// </summary>
        public Interaction<Unit, Unit> TransitionCardIOActivityInteraction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// 「次へ」ボタン押下時の処理
        /// </summary>
        public ReactiveCommand<Unit, Unit> BtGoNext_Click { get; private set; }

        /// <summary>
        /// 有効年月左項目が選択された時の指示
        /// </summary>
        public ReactiveCommand<Unit, Unit> CreditCardExpiry_PullDownLeftItemSelected { get; private set; }

        /// <summary>
        /// 選択された月のインデックス（ピッカー上での位置）
        /// </summary>
        public int CreditCardExpiryMonthSelectedIndex
        {
            get => _creditCardExpiryMonthSelectedIndex;
            set => this.RaiseAndSetIfChanged(ref _creditCardExpiryMonthSelectedIndex, value);
        }

        /// <summary>
        /// 有効年月右項目が選択された時の指示
        /// </summary>
        public ReactiveCommand<Unit, Unit> CreditCardExpiry_PullDownRightItemSelected { get; private set; }

        /// <summary>
        /// 選択された年のインデックス（ピッカー上での位置）
        /// </summary>
        public int CreditCardExpiryYearSelectedIndex
        {
            get => _creditCardExpiryYearSelectedIndex;
            set => this.RaiseAndSetIfChanged(ref _creditCardExpiryYearSelectedIndex, value);
        }

        /// <summary>
        /// 年のリスト（インデックス付き）
        /// </summary>
        private IList<IntValueArrayData> _yearArray { get; set; }
        /// <summary>
        /// Read-only view of the year list, filled once in the constructor and raising no change
        /// notification.
        /// </summary>
        public IList<IntValueArrayData> YearArray => _yearArray;

        /// <summary>
        /// 月のリスト（インデックス付き）
        /// </summary>
        public IList<IntValueArrayData> MonthArray
        {
            get => _monthArray;
            // Unlike YearArray, replacing the month list raises a change notification; the ! only
            // silences the nullable warning on the ref argument.
            set => this.RaiseAndSetIfChanged(ref _monthArray!, value);
        }

        /// <summary>
        /// 次へボタンが活性中かどうか
        /// </summary>
        public bool IsBtGoNextEnabled
        {
            get => _isBtGoNextEnabled;
            set => this.RaiseAndSetIfChanged(ref _isBtGoNextEnabled, value);
        }

        #endregion


        #region メソッド
        /// <summary>
        /// 画面遷移処理
        /// </summary>
        /// <returns></returns>
        private async Task TransitionCardIOActivityImpl()
        {
            // Completes when the view's handler for the card-scan interaction finishes; no value
            // comes back to this view model.
            await TransitionCardIOActivityInteraction.Handle(Unit.Default);
        }

        /// <summary>
        /// 「次へ」ボタンの押下により、入力チェックとトークン化を行い、
        /// 3Dセキュアの可否に応じて次の画面（3Dセキュア画面、セキュリティコード画面またはカード情報確認画面）へ遷移します。
        /// </summary>
        /// <returns>
        /// メソッドの実行状態を表すためのオブジェクト[Task]。
        /// </returns>
        private async Task CheckCreditCardWhenChargeImpl()
        {
            //入力チェック
            MSValidationCheckResult resultCreditCardNumber = MSValidationCheck.JudgeRule10(InputCreditCardNumber.ConvertToDontSpaceSeparated());
            string errMessageCreditCardNumber = MSValidationUtil.JudgeRule10(resultCreditCardNumber);
            // Checks run in a fixed order: number, then expiry, then holder name. The first
            // failure shows its message through ValidationErrorInteraction and returns, so later
            // fields are not checked and nothing is sent to the service.
            if (resultCreditCardNumber != MSValidationCheckResult.Success)
            {
                await ValidationErrorInteraction.Handle(errMessageCreditCardNumber);
                return;
            }

            // The picker index selects an entry; an entry with no IntValue becomes 0 and is then
            // formatted as "0000" or "00" before validation.
            int year = YearArray[_creditCardExpiryYearSelectedIndex].IntValue ?? 0;
            int month = MonthArray[_creditCardExpiryMonthSelectedIndex].IntValue ?? 0;

            // For example, year 2030 and month 4 become "2030" + "04" = "203004", the
            // six-character year-month string given to JudgeRule14.
            string yearStr = year.ToString("D4");
            string monthStr = month.ToString("D2");
            MSValidationCheckResult resultExpiredDate = MSValidationCheck.JudgeRule14(yearStr + monthStr);
            string errMessageExpiredDate = MSValidationUtil.JudgeRule14(resultExpiredDate);
            if (resultExpiredDate != MSValidationCheckResult.Success)
            {
                await ValidationErrorInteraction.Handle(errMessageExpiredDate);
                return;
            }

            // The name is validated in trimmed form. The next assignment goes through the setter,
            // so the trimmed name is also pushed to the service and the button state is rechecked.
            MSValidationCheckResult resultValidationCreditHolderName = MSValidationCheck.JudgeRule34(InputCreditHolderName.Trim());
            string errMessageValidationCreditHolderName = MSValidationUtil.JudgeRule34(resultValidationCreditHolderName);
            if (resultValidationCreditHolderName != MSValidationCheckResult.Success)
            {
                await ValidationErrorInteraction.Handle(errMessageValidationCreditHolderName);
                return;
            }
            InputCreditHolderName = InputCreditHolderName.Trim();

            // 画面状態更新
            _registerCreditCardService.InputCreditCardNumber.OnNext(InputCreditCardNumber.ConvertToDontSpaceSeparated());
            // The service receives the number with separators removed, and a CardPeriod in the
            // same year-month form that was validated above; GetValueOrDefault maps a missing
            // value to 0, like the ?? 0 used earlier.
            _registerCreditCardService.CardPeriod.OnNext(YearArray[_creditCardExpiryYearSelectedIndex].IntValue.GetValueOrDefault().ToString("D4") + MonthArray[_creditCardExpiryMonthSelectedIndex].IntValue.GetValueOrDefault().ToString("D2"));

            // トークン化する場合は先にワンタイムパスワードの取得をする
            string? otp = await ExecuteBackGroundTask(async cancellationToken =>
            {
                // Runs through ExecuteBackGroundTask. The password is taken from the first card in
                // the list, and only when the response header counts as succeeded; otherwise the
                // task yields null.
                var getAuthInfoForTokenConvResponse = await _registerCreditCardService.GetAuthInfoForTokenConvAsync().ConfigureAwait(false);
                if (WebApiUtil.Succeeded(getAuthInfoForTokenConvResponse?.Header))
                {
                    return getAuthInfoForTokenConvResponse?.CardList.FirstOrDefault()?.OneTimePassword;
                }

                return null;
            }, "");
            // With no password, the method ends here without a message or a transition.
            if (otp is not null)
            {
                _registerCreditCardService.TokenizationOneTimePassword.OnNext(otp);
                // The tokened number is reset to null before the view's tokenization handler runs.
                // Only a non-empty value read afterwards from TokenedCardNumbereObservable lets
                // the flow continue; otherwise the method ends silently.
                _registerCreditCardService.TokenedCreditCardNumber.OnNext(null);
                await ToTokenedNumberInteraction.Handle(Unit.Default);
                if (!String.IsNullOrEmpty(await _registerCreditCardService.TokenedCardNumbereObservable))
                {
                    string? tdsrTransID = "";
                    TransitionType transitionType = await ExecuteBackGroundTask(async cancellationToken =>
                        {
                            var checkThreeDSecureResponse = await _registerCreditCardService.CheckThreeDSecureAuthenticationPossibleAsync().ConfigureAwait(false);
                            // The card network from the 3-D Secure check is stored before
                            // branching, so it is recorded on both paths; InputCreditCardType
                            // follows this value through the service's network observable.
                            _registerCreditCardService.InputCreditCardNetwork.OnNext(checkThreeDSecureResponse.CardList?.FirstOrDefault()?.CardType);
                            if (checkThreeDSecureResponse?.CardList?.FirstOrDefault()?.ThreeDSecureAuthStatus == true)
                            {
                                // 3-D Secure is possible: the method URL is requested with the
                                // mail address and phone number read from app state at
                                // construction. The first card's TdsrTransID is stored on the
                                // service for the authentication step.
                                var getMethodUrlResponse = await _registerCreditCardService.GetMethodUrlAsync(MailAddress, PhoneNumber).ConfigureAwait(false);
                                tdsrTransID = getMethodUrlResponse?.CardList?[0].TdsrTransID;
                                _registerCreditCardService.TdsrTransID.OnNext(tdsrTransID);
                                return TransitionType.ThreeDSecure;
                            }

                            var checkCreditCardInfoDataResponse = await _registerCreditCardService.CheckCreditCardAsync().ConfigureAwait(false);
                            // The check's header goes through WebApiUtil.ThrowIfError before its
                            // card list is read to choose the screen.
                            WebApiUtil.ThrowIfError(checkCreditCardInfoDataResponse?.Header);
                            // The security-code screen opens only when the response says
                            // RequireSecurityCode is true. Any other successful answer leads to
                            // the confirmation screen.
                            return checkCreditCardInfoDataResponse?.CardList?.FirstOrDefault()?.RequireSecurityCode == true ? TransitionType.RequireSecurityCode : TransitionType.NonRequireSecurityCode;
                        }, "");
                    // The view's interaction returns a bool?. null or false ends the flow without
                    // a transition; true sends the authentication result to the server for
                    // checking and then always leads to the confirmation screen, never the
                    // security-code screen.
                    if (transitionType == TransitionType.ThreeDSecure)
                    {
                        bool? dntTDSecureMpiSessionBroken = await ThreeDSecureAuthenticationInteraction.Handle(Unit.Default);
                        // Clearing the number through its setter also pushes null to the service
                        // and disables Next, because the button check requires a non-empty number.
                        if (dntTDSecureMpiSessionBroken == null)
                        {
                            // セッション切れの場合
                            InputCreditCardNumber = null;   // 同じ値を入力するとTransitionされないので
                            return;
                        }
                        else if (dntTDSecureMpiSessionBroken == false)
                        {
                            return;
                        }

                        transitionType = await ExecuteBackGroundTask(async cancellationToken =>
                        {
                            WebApiUtil.ThrowIfError((await _registerCreditCardService.CheckThreeDSecureResult().ConfigureAwait(false))?.Header);
                            return TransitionType.NonRequireSecurityCode;
                        }, "");
                    }
                    // ThreeDSecure needs no case because that value has been replaced after
                    // authentication. RequireSecurityCode opens the security-code screen and
                    // NonRequireSecurityCode opens the confirmation screen.
                    switch (transitionType)
                    {
                        case TransitionType.RequireSecurityCode:
                            {
                                Transition<InputSecurityCodeWhenNewIssueSuicaViewModel>();
                                break;
                            }
                        case TransitionType.NonRequireSecurityCode:
                            {
                                Transition<CheckCreditCardInfoWhenNewIssueSuicaViewModel>();
                                break;
                            }
                    }
                }

            }
        }

        /// <summary>
        /// 「次へ」ボタンの有効無効設定を行います。
        /// </summary>
        private Task CreditCardExpiry_PullDownLeftItemSelectedImpl()
        {
            // Only refreshes the button state; it returns a completed task so it fits the async
            // command factory.
            IsBtGoNextEnabledCheck();
            return Task.CompletedTask;
        }

        /// <summary>
        /// 「次へ」ボタンの有効無効設定を行います。
        /// </summary>
        private bool IsBtGoNextEnabledCheck()
        {
            // Index 0 in either picker keeps Next disabled, as does an empty number or holder
            // name. For example, year index 3 with month index 0 gives false. The return value is
            // not used by the callers here.
            IsBtGoNextEnabled = CreditCardExpiryYearSelectedIndex != 0 &&
                CreditCardExpiryMonthSelectedIndex != 0 &&
                !String.IsNullOrEmpty(InputCreditCardNumber) &&
                !String.IsNullOrEmpty(InputCreditHolderName);
            return IsBtGoNextEnabled;
        }

        /// <summary>
        /// 年選択時に月の選択位置を再設定します。
        /// </summary>
        private void CreditCardExpiry_PullDownRightItemSelectedImpl()
        {
            // An out-of-range year index is only logged; processing continues with the month
            // lookup.
            if (YearArray.Count <= CreditCardExpiryYearSelectedIndex)
            {
                Logger.Debug($"YearArray.Count <= CreditCardExpiryYearSelectedIndex");
            }
            // 年によって、月と月インデックスを取得する
            IntValueArrayData selectedMonth = _monthArray[CreditCardExpiryMonthSelectedIndex];
            // If the selected month entry has no IntValue, or no entry in the list has that value,
            // the month index falls back to 0, which disables Next. Otherwise the index moves to
            // the first entry holding the same value. For example, an entry with IntValue 4 found
            // at position 4 leaves the index at 4.
            if (!(selectedMonth.IntValue.HasValue && _monthArray.Where(m => m.IntValue.HasValue).Any(m => m.IntValue!.Value == selectedMonth.IntValue!.Value)))
            {
                CreditCardExpiryMonthSelectedIndex = 0;
            }
            else
            {
                var mIndex = _monthArray.Select((m, i) => new { Value = m, Index = i }).
                    FirstOrDefault(m => m.Value.IntValue == selectedMonth.IntValue)!.Index;
                CreditCardExpiryMonthSelectedIndex = mIndex;
            }

            // 「次へ」ボタン表示判定
            IsBtGoNextEnabledCheck();
        }

        #endregion

        #region コンストラクタ

        public InputCreditCardNumberWhenNewIssueSuicaViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IRegisterCreditCardWhenNewIssueSuicaService registerCreditCardService
            ) : base(backgroundTaskService, appStateService)
        {
            _registerCreditCardService = registerCreditCardService;

            // Only the Next command is created with the main-thread scheduler; the other commands
            // use the factory's defaults.
            BtGoNext_Click = CreateMSAsyncCommand(CheckCreditCardWhenChargeImpl, null, RxApp.MainThreadScheduler);
            TransitionCardIOActivity = CreateMSAsyncCommand(TransitionCardIOActivityImpl);
            CreditCardExpiry_PullDownLeftItemSelected = CreateMSAsyncCommand(CreditCardExpiry_PullDownLeftItemSelectedImpl);
            CreditCardExpiry_PullDownRightItemSelected = CreateMSCommand(CreditCardExpiry_PullDownRightItemSelectedImpl);

            // IsValidCreditCardNumber reads true until the service's observable emits a value.
            _registerCreditCardService.IsValidCreditCardNumber
                .ToProperty(
                    this,
                    x => x.IsValidCreditCardNumber,
                    out _isValidCreditCardNumber,
                    initialValue: true
                )
                .DisposeWith(_disposeBag);

            // The years run from the current year to the current year plus 15, labelled with "年".
            // The months run from 1 to 12. Both lists are built once per instance, so the year
            // range depends on when the view model is created.
            _yearArray = DateExtension.GetYearArray(DateTime.Now.Year, DateTime.Now.Year + 15, true, "年");
            _monthArray = DateExtension.GetMonthArray(1, 12);

            // No initial value is given, so InputCreditCardType is null until the service emits a
            // network.
            _inputCreditCardType =
                _registerCreditCardService.InputCreditCardNetworkObservable
                .ToProperty(
                    this,
                    x => x.InputCreditCardType
                ).DisposeWith(_disposeBag);

            // メールアドレス、電話番号の取得
            _mailAddress = _appStateService.CardList.FirstOrDefault(card => card.Cid == _appStateService.DefaultSuicaCardCid)?.UserInfo.Personal.MailAddress;
            // Both the mail address and phone number come from the card whose Cid equals
            // DefaultSuicaCardCid; if none matches, both stay null and null is later passed to
            // GetMethodUrlAsync. They are written to the fields directly, so no change
            // notification is raised.
            _phoneNumber = _appStateService.CardList.FirstOrDefault(card => card.Cid == _appStateService.DefaultSuicaCardCid)?.UserInfo.Personal.PhoneNumber;
        }

        #endregion
    }
}
