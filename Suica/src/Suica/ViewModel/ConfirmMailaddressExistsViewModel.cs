/*
 * Shows the main and sub mail addresses taken from the membership-change service and offers two
 * footer actions. The top action sends a request to cancel the mail-address change through the
 * base class's background-task wrapper. It then registers one of two callbacks. On success, the
 * callback reloads card info, raises the success interaction and goes back. On failure, the
 * callback raises the error interaction. The bottom action fetches membership info the same way
 * and, only on success, registers a transition to ChangeMemberInfoViewModel.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.ChangeMembership;
using Suica.Model.Services;

#nullable disable
namespace Suica.ViewModel;

public class ConfirmMailaddressExistsViewModel : SuicaBaseViewModel
{
    private IChangeMembershipService _changeMembershipService;
    private ObservableAsPropertyHelper<string> _mailAddress;
    private ObservableAsPropertyHelper<string> _subMailAddress;
    public string MailAddress => _mailAddress.Value;
    public string SubMailAddress => _subMailAddress.Value;
    public ReactiveCommand<Unit, Unit> FooterTopButton_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> FooterBottomButton_Click { get; private set; }
    public Interaction<Unit, Unit> ShowUpdateErrorInteraction { get; } = new();
    public Interaction<Unit, Unit> ShowUpdateSuccessInteraction { get; } = new();
    
    public ConfirmMailaddressExistsViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService, 
        IChangeMembershipService changeMembershipService)
        : base(backgroundTaskService, appStateService)
    {
        _changeMembershipService = changeMembershipService;
        // ToProperty assigns the out helpers here, so MailAddress and SubMailAddress are backed
        // only once the constructor has run; both subscriptions are disposed with _disposeBag.
        _changeMembershipService.MailAddress
            .ToProperty(this, vm => vm.MailAddress, out _mailAddress)
            .DisposeWith(_disposeBag);
        _changeMembershipService.SubMailAddress
            .ToProperty(this, vm => vm.SubMailAddress, out _subMailAddress)
            .DisposeWith(_disposeBag);
        
        // Neither footer command is given a canExecute observable.
        FooterTopButton_Click = CreateMSAsyncCommand(
            CancelChangeMailaddressImpl, 
            canExecute: null);
        
        FooterBottomButton_Click = CreateMSAsyncCommand(
            GetMembershipInfoAsync,
            canExecute: null);
    }

    #region private
    
    private async Task CancelChangeMailaddressImpl()
    {
        var result = await ExecuteBackGroundTask(async (token) =>
        {
            return await _changeMembershipService.CancelChangeMailaddressObservable();
        }, "");
        // The boolean result only decides which callback is registered; both are registered under
        // the same key string.
        if (result)
        {
            await RegisterCallBack(CancelChangeMailAddressCallback, "CancelChangeMailaddressImpl");
        }
        else
        {
            await RegisterCallBack(CancelChangeMailAddressErrorCallback, "CancelChangeMailaddressImpl");
        }
    }

    private async Task CancelChangeMailAddressCallback()
    {
        // Each step is awaited in turn, so card info is reloaded with true before the success
        // dialog appears and before going back.
        await _appStateService.GetSuicaCardInfoAsync(true);
        await ShowUpdateSuccessInteraction.Handle(Unit.Default);
        GoBackImpl();
    }

    private async Task CancelChangeMailAddressErrorCallback()
    {
        // The failure path shows only the error dialog and stays on this screen.
        await ShowUpdateErrorInteraction.Handle(Unit.Default);
    }

    private async Task GetMembershipInfoAsync()
    {
        var result = await ExecuteBackGroundTask(async (token) =>
        {
            return await _changeMembershipService.GetMembershipInfoAsync();
        }, "");
        // On a false result nothing is registered, so this method neither navigates nor raises an
        // error interaction.
        if (result)
        {
            RegisterCallBack(() =>
            {
                Transition<ChangeMemberInfoViewModel>();
            }, "GetMembershipInfoAsync");
        }
    }
    
    #endregion
}
