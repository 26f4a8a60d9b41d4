/*
 * Offers a choice between WillRegisterCreditCard and DontRegisterCreditCard. The footer command
 * queues a callback that either moves to credit card entry, or clears the stored card details in
 * the session's registration service and then moves to SelectImportSuicaCardViewModel. IsSelected
 * is a plain method that returns true when either flag is set.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.UseCaseSessionProviders;
using System.Reactive;
using System.Reactive.Linq;

namespace Suica.ViewModel;

public class SelectRegisterCreditCardViewModel : SuicaBaseViewModel
{
    private readonly ITopMenuSessionProvider _tmsp;

    public SelectRegisterCreditCardViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        ITopMenuSessionProvider tmsp) : base(backgroundTaskService, appState)
    {
        _tmsp = tmsp;
        BtFooter_Click = CreateMSCommand(BtFooter_ClickImpl, null, null, true);
        _flagResultCode3xxxToAppFinish = true;
    }

    public ReactiveUI.ReactiveCommand<Unit, Unit> BtFooter_Click { get; private set; }

    private bool willRegisterCreditCard;
    public bool WillRegisterCreditCard
    {
        get => willRegisterCreditCard;
        set { this.RaiseAndSetIfChanged(ref willRegisterCreditCard, value); }
    }

    private bool dontRegisterCreditCard;
    public bool DontRegisterCreditCard
    {
        get => dontRegisterCreditCard;
        set { this.RaiseAndSetIfChanged(ref dontRegisterCreditCard, value); }
    }

    public bool IsSelected() => willRegisterCreditCard || dontRegisterCreditCard;

    private void BtFooter_ClickImpl()
    {
        RegisterCallBack(FooterButtonCallback);
    }

    private void FooterButtonCallback()
    {
        // Only WillRegisterCreditCard is tested, so every other state takes the clearing path,
        // including the one where neither flag is set.
        if (willRegisterCreditCard)
        {
            Transition<InputCreditCardNumberWhenRegisterMembershipViewModel>();
        }
        else
        {
            // クレジットカード情報をクリア
            var registerCreditCardService = _tmsp.GetRegisterCreditCardWhenRegisterMembershipService(false);
            // Resetting here matters because the next screen attaches card details whenever this
            // service still holds both a number and a period.
            registerCreditCardService.InitCreditCardInfo();

            Transition<SelectImportSuicaCardViewModel>();
        }
    }
}
