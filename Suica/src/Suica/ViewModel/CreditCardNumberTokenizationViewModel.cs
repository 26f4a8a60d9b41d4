/*
 * Backs the card-number tokenization page. The base reads the tokenization URL from the
 * environment and exposes the card number and one-time password. The derived view model mirrors
 * both from the registration service. When the page hands back its JSON result, SetTokenedResult
 * parses it and pushes the brand type, token version and token number into the service's subjects.
 * A missing JSON key yields null, while malformed JSON makes JObject.Parse throw.
 */
using System;
using System.Reactive.Disposables;
using Newtonsoft.Json.Linq;
using ReactiveUI;

using Suica.Model;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterCreditCard;

namespace Suica.ViewModel;

public abstract class CreditCardNumberTokenizationBaseViewModel : SuicaDialogBaseViewModel
{
    private readonly IAppProperties _appProperties;

    protected ObservableAsPropertyHelper<string> _inputCreditCardNumber;
    public string InputCreditCardNumber => _inputCreditCardNumber.Value;

    protected ObservableAsPropertyHelper<string> _oneTimePassword;
    public string OneTimePassword => _oneTimePassword.Value;

    /// <summary>
    /// A plain field set once in the constructor from CreditCardNumberTokenizationURL, so it raises
    /// no change notification.
    /// </summary>
    public string TokenizationURL;

    /// <summary>
    /// Receives the raw JSON string from the page, and each subclass decides where the parsed
    /// values go.
    /// </summary>
    public abstract void SetTokenedResult(string data);

    public CreditCardNumberTokenizationBaseViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IAppProperties appProperties)
        : base(backgroundTaskService, appStateService)
    {
        _appProperties = appProperties;

        TokenizationURL = _appProperties.Environment.CreditCardNumberTokenURL;
    }

    /// <summary>
    /// Holds the parsed values, and each property stays null when its path is absent.
    /// </summary>
    protected class TokenedResult
    {
        public string? TokenMemberNum { get; set; }
        public string? TokenVersion { get; set; }
        public string? Result_1 { get; set; }
        public string? Result_2 { get; set; }
    }

    protected virtual TokenedResult ParseTokenedResult(string jsonString)
    {
        var ret = new TokenedResult();

        var json = JObject.Parse(jsonString);

        // SelectToken returns null for a missing path, and the ?. keeps the property null. For
        // example, {"tokenObject":{"tokenVersion":"2"}} gives TokenVersion "2" and leaves the
        // other three null.
        ret.TokenMemberNum = json.SelectToken("tokenObject.tokenMemberNum")?.Value<string>();
        ret.TokenVersion = json.SelectToken("tokenObject.tokenVersion")?.Value<string>();
        ret.Result_1 = json.SelectToken("tokenObject.resultObject.result_1")?.Value<string>();
        ret.Result_2 = json.SelectToken("tokenObject.resultObject.result_2")?.Value<string>();

        return ret;
    }
}

public class CreditCardNumberTokenizationViewModel : CreditCardNumberTokenizationBaseViewModel
{
    private IRegisterCreditCardService _registerCreditCardService;

    public CreditCardNumberTokenizationViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IAppProperties appProperties,
        IRegisterCreditCardService registerCreditCardService
    )
    : base(backgroundTaskService, appStateService, appProperties)
    {
        _registerCreditCardService = registerCreditCardService;

        // Both properties hold the latest value of their service stream and are disposed with the
        // view model.
        _inputCreditCardNumber = _registerCreditCardService.InputCreditCardNumber
            .ToProperty(this, x => x.InputCreditCardNumber)
            .DisposeWith(_disposeBag);

        _oneTimePassword = _registerCreditCardService.TokenizationOneTimePassword
            .ToProperty(this, x => x.OneTimePassword)
            .DisposeWith(_disposeBag);
    }

    public override void SetTokenedResult(string data)
    {
        var result = ParseTokenedResult(data);

        // Result_1 is published as the card brand type, and Result_2 is parsed but not forwarded.
        // Null values are sent to the subjects as is.
        _registerCreditCardService.CardBrandType.OnNext(result.Result_1);
        _registerCreditCardService.TokenVersion.OnNext(result.TokenVersion);
        _registerCreditCardService.TokenedCreditCardNumber.OnNext(result.TokenMemberNum);
    }
}
