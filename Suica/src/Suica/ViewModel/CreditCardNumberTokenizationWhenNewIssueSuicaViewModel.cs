/*
 * Shows tokenization of a credit card number being registered during a new Suica issue. The
 * constructor reads the typed card number and the one-time password from the registration service
 * as read-only properties. When the tokenized result comes back, it is parsed and written into the
 * same service. Data flows in from the service and the result flows back out to it.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using ReactiveUI;
using Newtonsoft.Json;
using System.Reactive.Disposables;
using Suica.Model.NewIssueSuica;

namespace Suica.ViewModel;

/// <summary>
/// 新規カード発行された時のクレジットカード番号トークン化のビューモデル
/// </summary>
public class CreditCardNumberTokenizationWhenNewIssueSuicaViewModel : CreditCardNumberTokenizationBaseViewModel
{
    /// <summary>
    /// クレジットカード情報を登録するための状態保持
    /// </summary>
    private IRegisterCreditCardWhenNewIssueSuicaService _registerCreditCardService;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="backgroundTaskService"></param>
    /// <param name="appStateService"></param>
    /// <param name="appProperties"></param>
    /// <param name="registerCreditCardService"></param>
    public CreditCardNumberTokenizationWhenNewIssueSuicaViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IAppProperties appProperties,
        IRegisterCreditCardWhenNewIssueSuicaService registerCreditCardService)
        : base(backgroundTaskService, appStateService, appProperties)
    {
        _registerCreditCardService = registerCreditCardService;
        // Each value the service emits becomes InputCreditCardNumber, and the subscription lives
        // until _disposeBag is disposed.
        _inputCreditCardNumber = _registerCreditCardService.InputCreditCardNumber
            .ToProperty(this, x => x.InputCreditCardNumber, scheduler: null)
            .DisposeWith(_disposeBag);
        // The source here is the service's TokenizationOneTimePassword, which is exposed as
        // OneTimePassword.
        _oneTimePassword = _registerCreditCardService.TokenizationOneTimePassword
            .ToProperty(this, x => x.OneTimePassword, scheduler: null)
            .DisposeWith(_disposeBag);
    }

    /// <summary>
    /// トークン化済みの登録カード番号のバックグラウンド送信結果
    /// </summary>
    /// <param name="data"></param>
    public override void SetTokenedResult(string data)
    {
        // ParseTokenedResult is provided by the base class and turns the raw data string into the
        // fields used below.
        var result = ParseTokenedResult(data);
        // Each OnNext call sends one parsed field to subscribers of that service stream, so other
        // users of the service can see the result. The fields are sent one at a time in this
        // order: brand, then token version, then card number.
        _registerCreditCardService.CardBrandType.OnNext(result.Result_1);
        _registerCreditCardService.TokenVersion.OnNext(result.TokenVersion);
        // The tokenized card number is stored instead of the number the user typed in.
        _registerCreditCardService.TokenedCreditCardNumber.OnNext(result.TokenMemberNum);
    }
}
