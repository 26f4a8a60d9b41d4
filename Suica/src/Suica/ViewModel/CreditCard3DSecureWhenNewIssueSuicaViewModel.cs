/*
 * Shows 3-D Secure authentication for a credit card being registered during a new Suica issue. The
 * base class does the shared work, and this subclass only links the base view model to the
 * registration service for the new-issue flow. It takes the transaction ID from that service
 * instead of keeping its own copy.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using ReactiveUI;
using System.Reactive.Disposables;
using Suica.Model.NewIssueSuica;

namespace Suica.ViewModel;

/// <summary>
/// 新規カード発行された時のクレジットカード3Dセキュア認証のビューモデル
/// </summary>
public class CreditCard3DSecureWhenNewIssueSuicaViewModel : CreditCard3DSecureBaseViewModel
{
    /// <summary>
    /// クレジットカード情報を登録するための状態保持
    /// </summary>
    private readonly IRegisterCreditCardWhenNewIssueSuicaService _registerCreditCardService;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="backgroundTaskService"></param>
    /// <param name="appStateService"></param>
    /// <param name="appProperties"></param>
    /// <param name="registerCreditCardService"></param>
    public CreditCard3DSecureWhenNewIssueSuicaViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IAppProperties appProperties,
        IRegisterCreditCardWhenNewIssueSuicaService registerCreditCardService)
        : base(backgroundTaskService, appStateService, appProperties)
    {
        _registerCreditCardService = registerCreditCardService;
        // Mirrors the service's TdsrTransID stream into the read-only TdsrTransID property, so
        // each value the service pushes becomes the property's value. The subscription is tied to
        // _disposeBag and ends when that bag is disposed.
        _tdsrTransID = _registerCreditCardService.TdsrTransID
            .ToProperty(this, x => x.TdsrTransID, scheduler: null)
            .DisposeWith(_disposeBag);
    }
}
