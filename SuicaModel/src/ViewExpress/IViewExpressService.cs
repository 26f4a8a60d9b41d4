/*
 * Contract for the View Express card feature: Rx subjects carry the current card IDm and CID, the
 * checked card state and PIN input, while async methods check state, register entries with PINs,
 * and cancel them.
 */
using MobileSuicaNGAPI.API.NAEXVI;
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.ViewExpress
{
    public interface IViewExpressService
    {
        /// <summary>
        /// A ReplaySubject replays buffered values to late subscribers, so they still receive
        /// identifiers published before they subscribed.
        /// </summary>
        public ReplaySubject<string> CurrentViewExpressIDm { get; }

        public ReplaySubject<string> CurrentViewExpressCid { get; }

        public BehaviorSubject<CheckViewExStateResponse.Card> ViewExStateInfo { get; }

        /// <summary>
        /// Each digit is nullable, and a BehaviorSubject always hands its latest value to new
        /// subscribers.
        /// </summary>
        public BehaviorSubject<int?> ViewCardFirstDigit { get; }

        public BehaviorSubject<int?> ViewCardSecondDigit { get; }

        public BehaviorSubject<int?> ViewCardThirdDigit { get; }

        public BehaviorSubject<int?> ViewCardFourthDigit { get; }

        public BehaviorSubject<string> ViewCardPin { get; }

        public IObservable<bool> IsValidInputPin { get; }

        public Task<bool> IsViewCard();

        public Task<CheckViewExStateResponse> CheckViewExStateObservable(List<ViewExpressCard> cardList);

        public Task<bool> RegistViewExEntryObservable(List<ViewExpressPinCard> cardList);

        public Task<bool> RegistViewExCancelObservable(List<ViewExpressCard> cardList);
    }
}
