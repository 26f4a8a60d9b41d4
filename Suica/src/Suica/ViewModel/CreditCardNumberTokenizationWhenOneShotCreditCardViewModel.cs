/*
 * Adapts the shared card-number tokenization screen to the one-shot credit card flow. The
 * constructor mirrors the service's entered card number and tokenization one-time password into
 * the inherited properties, so the base screen shows the values held by the service. When a
 * tokenization result arrives, SetTokenedResult parses it with the base parser and pushes the card
 * company code, token version and tokenized number back into the service's streams.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.OneShotCreditCard;
using Suica.Model.Services;
using System.Reactive.Disposables;
using ReactiveUI;

namespace Suica.ViewModel
{
    public class CreditCardNumberTokenizationWhenOneShotCreditCardViewModel : CreditCardNumberTokenizationBaseViewModel
    {
        /// <summary>
        /// The service is both read, in the constructor, and written, in SetTokenedResult, so it
        /// carries input into this screen and results out of it.
        /// </summary>
        private IOneShotCreditCardService _oneShotCreditCardService;

        public CreditCardNumberTokenizationWhenOneShotCreditCardViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IAppProperties appProperties,
            IOneShotCreditCardService oneShotCreditCardService)
            : base(backgroundTaskService, appStateService, appProperties)
        {
            _oneShotCreditCardService = oneShotCreditCardService;

            // These two subscriptions keep InputCreditCardNumber and OneTimePassword in step with
            // the service for the view model's lifetime.
            _inputCreditCardNumber = _oneShotCreditCardService.InputCreditCardNumber
                                        .ToProperty(this, x => x.InputCreditCardNumber)
                                        .DisposeWith(_disposeBag);

            _oneTimePassword = _oneShotCreditCardService.TokenizationOneTimePassword
                                        .ToProperty(this, x => x.OneTimePassword)
                                        .DisposeWith(_disposeBag);
        }

        /// <summary>
        /// Receives the raw tokenization response and publishes its parts with OnNext, in the order
        /// card company code, token version, tokenized number.
        /// </summary>
        public override void SetTokenedResult(string data)
        {
            var tokenedResult = ParseTokenedResult(data);

            // カード会社コードを保持(カード会社URL特定に利用する)
            _oneShotCreditCardService.CardBrandType.OnNext(tokenedResult.Result_1);

            // トークンバージョンを保持
            _oneShotCreditCardService.TokenVersion.OnNext(tokenedResult.TokenVersion);

            // トークン化された番号を保持
            _oneShotCreditCardService.TokenedCreditCardNumber.OnNext(tokenedResult.TokenMemberNum);

            // ユーザ入力クレジットカード情報はViewModel層で保持している値を使用する
        }
    }
}
