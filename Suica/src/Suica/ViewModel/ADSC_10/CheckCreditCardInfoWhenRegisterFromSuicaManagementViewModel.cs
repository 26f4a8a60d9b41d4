/*
 * Feeds the existing-credit-card check screen from the selected Suica card. Each time the selected
 * Cid emits, the card is looked up in the app state's card list, and its credit-card, auto-charge
 * and view-express flags become observable properties. Alongside these are the card number from
 * the register-credit-card service and the selected IDm and Cid. The overrides route forward to
 * the credit-card registration start and, once registered, to the Suica management top.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using static MobileSuicaNGAPI.API.NAKAMD.GetUserInfoDataResponse;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel.ADSC_10;

/// <summary>
/// 既存のクレジットカード情報を確認する画面
/// </summary>
public class CheckCreditCardInfoWhenRegisterFromSuicaManagementViewModel : CheckCreditCardInfoViewModel
{
    /// <summary>
    /// Supplies the SelectedSuicaCid stream that drives the three status lookups, plus the IDm
    /// stream.
    /// </summary>
    private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;
    private readonly IRegisterCreditCardService _registerCreditCardService;

    public CheckCreditCardInfoWhenRegisterFromSuicaManagementViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IRegisterCreditCardService registerCreditCardService,
        IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService) : base(backgroundTaskService, appState, registerCreditCardService)
    {
        _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
        _registerCreditCardService = registerCreditCardService;

        // Each stream becomes a read-only property whose subscription is added to _disposeBag, so
        // it ends when that bag is disposed.
        this.GetCreditCardRegistered().
            ToProperty(this, x => x.CreditCardRegistered, out _creditCardRegistered)
            .DisposeWith( _disposeBag );

        // The null-conditional chain skips binding and disposal if either call yields null.
        this.GetRegisterdCardNumber()?
            .ToProperty(this, x => x.RegisterdCardNumber, out _registerdCardNumber)?.DisposeWith(_disposeBag);

        this.GetAutoChargeStatus()
            .ToProperty(this, x => x.AutoChargeStatus, out _autoChargeStatus).DisposeWith(_disposeBag);

        this.GetViewExpressStatus()
            .ToProperty(this, x => x.ViewExpressStatus, out _viewExpressStatus).DisposeWith(_disposeBag);

        // This overload returns the helper, which is assigned directly instead of through an out
        // parameter.
        _idm = this._membershipMenuSelectedSuicaCardService.SelectedSuicaIDm
            .ToProperty(this, x => x.IDm)
            .DisposeWith(_disposeBag);

        _cid = this._membershipMenuSelectedSuicaCardService.SelectedSuicaCid
            .ToProperty(this, x => x.Cid)
            .DisposeWith(_disposeBag);
    }

    /// <summary>
    /// クレジットカードが登録されているかどうか
    /// </summary>
    /// <returns></returns>
    private IObservable<bool> GetCreditCardRegistered()
    {
        return _membershipMenuSelectedSuicaCardService.SelectedSuicaCid
                .Select(cid =>
                {
                    // Reads CardList as it is when the Cid emits; a later change to the list does
                    // not re-run this. With duplicate Cids, the first match wins.
                    var card = _appStateService.CardList.FirstOrDefault(card => card.Cid == cid);
                    if (card == null)
                    {
                        return false;
                    }
                    // Comparing with true turns a missing UserInfo or Status into false, the same
                    // result as an unknown Cid.
                    return card.UserInfo?.Status?.CreditCardRegistered == true;
                });
    }

    /// <summary>
    /// クレジットカード情報を登録し直すときの下4桁
    /// </summary>
    /// <returns></returns>
    private IObservable<string> GetRegisterdCardNumber()
    {
        // A null registered card yields a null number, which the property then shows.
        return _registerCreditCardService.RegisteredCreditCard
            .Select(card => card?.CardNumber);
    }

    /// <summary>
    /// オートチャージ設定済みかどうかを返す
    /// Suica番号に紐づくオートチャージの設定状態を返す
    /// </summary>
    /// <returns></returns>
    private IObservable<bool> GetAutoChargeStatus()
    {
        return _membershipMenuSelectedSuicaCardService.SelectedSuicaCid
                .Select(cid =>
                {
                    // Same lookup as the credit-card flag: a Cid not found in CardList yields
                    // false rather than an error.
                    var card = _appStateService.CardList.FirstOrDefault(card => card.Cid == cid);
                    if (card == null)
                    {
                        return false;
                    }
                    return card.UserInfo?.Status?.AutoChargeStatus == true;
                });

    }

    /// <summary>
    /// ビューカードエクスプレスを利用しているかどうかを返す
    /// </summary>
    /// <returns></returns>
    private IObservable<bool> GetViewExpressStatus()
    {
        return _membershipMenuSelectedSuicaCardService.SelectedSuicaCid
                .Select(cid =>
                {
                    var card = _appStateService.CardList.FirstOrDefault(card => card.Cid == cid);
                    if (card == null)
                    {
                        return false;
                    }
                    // A missing UserInfo or Status again reads as not using view express.
                    return card.UserInfo?.Status?.ViewExpressStatus == true;
                });
    }

    public override void Transition()
    {
        // Going forward pops with the key that starts credit-card registration.
        Transition(PopStackKeys.StartRegisterCreditCardKey);
    }

    public override void RegisteredTransition()
    {
        // After a card is registered, the screen leaves for the Suica management top instead of
        // popping with a key.
        GoSuicaManagementTop();
    }
}
