/*
 * Adapts the shared 3-D Secure authentication screen to the one-shot credit card flow. Its one
 * addition to the base view model is a subscription that mirrors the service's TdsrTransID stream
 * into the inherited TdsrTransID property. That subscription ends when the base class's dispose
 * bag is disposed.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.OneShotCreditCard;
using Suica.Model.Services;
using System.Reactive.Disposables;

namespace Suica.ViewModel
{
    /// <summary>
    /// クレジットカード3Dセキュア認証画面ViewModel
    /// </summary>
    public class CreditCard3DSecureWhenOneShotCreditCardViewModel : CreditCard3DSecureBaseViewModel
    {
        /// <summary>
        /// Source of the transaction ID; the class reads it only in the constructor.
        /// </summary>
        private readonly IOneShotCreditCardService _oneShotCreditCardService;

        /// <summary>
        /// ワンショットクレジット3Dセキュア認証画面ViewModelクラスのコンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService"></param>
        /// <param name="appStateService"></param>
        /// <param name="appProperties"></param>
        public CreditCard3DSecureWhenOneShotCreditCardViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IAppProperties appProperties,
            IOneShotCreditCardService oneShotCreditCardService)
            : base(backgroundTaskService, appStateService, appProperties)
        {
            _oneShotCreditCardService = oneShotCreditCardService;

            // The inherited helper holds the latest ID the service emitted and keeps its default
            // value until the first emission.
            _tdsrTransID = _oneShotCreditCardService.TdsrTransID
                                .ToProperty(this, x => x.TdsrTransID)
                                .DisposeWith(_disposeBag);
        }
    }
}
