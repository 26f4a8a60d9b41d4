/*
 * Exposes the current Suica card's credit-card registration flag, registered card number,
 * auto-charge and view-express flags, IDm and CID as read-only reactive properties for the
 * credit-card check screen used in the charge flow. Each card-derived property recomputes only
 * when the current-CID stream emits, by searching the app state's card list for the card with that
 * CID at that moment. A later change to the card list alone does not refresh these values. Every
 * property helper is added to the shared dispose bag, so all subscriptions end together when that
 * bag is disposed.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using Suica.Model.Utils;
using Suica.ViewModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.Droid.Fragments.ADSC_05;

public class CheckCreditCardInfoWhenRegisterFromChargeViewModel : CheckCreditCardInfoViewModel
{
    public CheckCreditCardInfoWhenRegisterFromChargeViewModel(
    IBackgroundTaskService backgroundTaskService, IAppStateService appState, IRegisterCreditCardService registerCreditCardService) :
    base(backgroundTaskService, appState, registerCreditCardService)
    {
        // When no card in CardList has the emitted CID, the result is false. A null UserInfo,
        // Status or flag anywhere in the chain also yields false, because only a literal true
        // passes the == true test.
        _creditCardRegistered = _appStateService.CurrentSuicaCardCidSubject.Select((cid) =>
        {
            var card = _appStateService.CardList.FirstOrDefault(c => c.Cid == cid);
            if (card == null)
            {
                return false;
            }
            return card.UserInfo?.Status?.CreditCardRegistered == true;
        }).ToProperty(this, x => x.CreditCardRegistered).DisposeWith(_disposeBag);
        // Yields null rather than false when the card, its UserInfo, its CreditCard or the number
        // is missing, so the view must handle a null number.
        _registerdCardNumber = _appStateService.CurrentSuicaCardCidSubject.Select((cid) =>
        _appStateService.CardList.FirstOrDefault(c => c.Cid == cid)?.UserInfo?.CreditCard?.CardNumber
        ).ToProperty(this, x => x.RegisterdCardNumber).DisposeWith(_disposeBag);
        _autoChargeStatus = _appStateService.CurrentSuicaCardCidSubject.Select((cid) =>
        {
            var card = _appStateService.CardList.FirstOrDefault(c => c.Cid == cid);
            if (card == null)
            {
                return false;
            }
            return card.UserInfo?.Status?.AutoChargeStatus == true;
        }).ToProperty<CheckCreditCardInfoWhenRegisterFromChargeViewModel, bool>(this, x => x.AutoChargeStatus).DisposeWith(_disposeBag);
        _viewExpressStatus = _appStateService.CurrentSuicaCardCidSubject.Select((cid) =>
        {
            var card = _appStateService.CardList.FirstOrDefault(c => c.Cid == cid);
            if (card == null)
            {
                return false;
            }
            return card.UserInfo?.Status?.ViewExpressStatus == true;
        }).ToProperty<CheckCreditCardInfoWhenRegisterFromChargeViewModel, bool>(this, x => x.ViewExpressStatus).DisposeWith(_disposeBag);
        // IDm comes from its own stream, not from the card looked up by CID, so IDm and Cid can
        // update at different times.
        _idm = _appStateService.CurrentSuicaCardIdmSubject.ToProperty(this, x => x.IDm).DisposeWith(_disposeBag);
        _cid = _appStateService.CurrentSuicaCardCidSubject.ToProperty(this, x => x.Cid).DisposeWith(_disposeBag);
    }

    /// <summary>
    /// Routes the base transition through the StartRegisterCreditCardKey pop-stack key instead of a
    /// default.
    /// </summary>
    public override void Transition() => Transition(PopStackKeys.StartRegisterCreditCardKey);
}
