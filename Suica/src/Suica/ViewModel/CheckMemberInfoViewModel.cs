/*
 * Shows a read-only summary of the membership details entered earlier and lets the user go on to
 * credit card selection or cancel back to first login. Each displayed string is an
 * ObservableAsPropertyHelper fed by one or more registration service streams, and each
 * subscription is tied to the base dispose bag. Both buttons run their navigation through
 * RegisterCallBack, and cancelling first asks the view to confirm through an interaction.
 */
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using ReactiveUI;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using MobileSuicaNGAPI.Constants;
using System.Reactive;

namespace Suica.ViewModel;

public class CheckMemberInfoViewModel : SuicaBaseViewModel
{
    readonly IRegisterMembershipService _registerMembershipService;

    public CheckMemberInfoViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IRegisterMembershipService registerMembershipService
        ) : base(backgroundTaskService, appState)
    {
        _flagResultCode3xxxToAppFinish = true;

        _registerMembershipService = registerMembershipService;

        _mailAddress = _registerMembershipService.MailAddress
            .ToProperty(this, vm => vm.MailAddress)
            .DisposeWith(_disposeBag);

        // CombineLatest emits only after both names have produced a value, so UserName stays null
        // until then; last name "A" and first name "B" give "A B".
        _userName = _registerMembershipService.LastName
            .CombineLatest(_registerMembershipService.FirstName, (l, f) => l + " " + f)
            .ToProperty(this, vm => vm.UserName)
            .DisposeWith(_disposeBag);

        // All three parts must have emitted before BirthDate is set; year 1990, month 4, day 1
        // give "1990 年 4 月 1 日", with no zero padding.
        _birthDate = _registerMembershipService.BirthYear
            .CombineLatest(_registerMembershipService.BirthMonth, _registerMembershipService.BirthDay, (y, m, d) => $"{y} 年 {m} 月 {d} 日")
            .ToProperty(this, vm => vm.BirthDate)
            .DisposeWith(_disposeBag);

        // Any value other than Male or Female throws inside Select, which ends the stream with an
        // error, so Gender then stops updating.
        _gender = _registerMembershipService.Gender
            .Select(g => g switch
            {
                eGender.Male => "男性",
                eGender.Female => "女性",
                _ => throw new System.InvalidOperationException("Gender must not be null"),
            })
            .ToProperty(this, vm => vm.Gender)
            .DisposeWith(_disposeBag);

        _zipcode = _registerMembershipService.ZipCode
            .ToProperty(this, vm => vm.Zipcode)
            .DisposeWith(_disposeBag);

        _cellphoneNumber = _registerMembershipService.CellphoneNumber
            .ToProperty(this, vm => vm.CellphoneNumber)
            .DisposeWith(_disposeBag);

        // Both commands come from the base helper, and their bodies defer the real work to
        // RegisterCallBack.
        CancelLink_Click = CreateMSAsyncCommand(CancelLink_ClickImpl);
        NextButton_Click = CreateMSAsyncCommand(NextButton_ClickImpl);
    }


    public ReactiveCommand<Unit, Unit> CancelLink_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> NextButton_Click { get; private set; }

    /// <summary>
    /// The view must register a handler that answers true to confirm the cancel; ReactiveUI throws
    /// from Handle when no handler is registered.
    /// </summary>
    public Interaction<Unit, bool> ShowCancelDialog { get; } = new();

    ObservableAsPropertyHelper<string> _mailAddress;
    public string MailAddress => _mailAddress.Value;

    ObservableAsPropertyHelper<string> _userName;
    public string UserName => _userName.Value;

    ObservableAsPropertyHelper<string> _birthDate;
    public string BirthDate => _birthDate.Value;

    ObservableAsPropertyHelper<string> _gender;
    public string Gender => _gender.Value;

    ObservableAsPropertyHelper<string> _zipcode;
    public string Zipcode => _zipcode.Value;

    ObservableAsPropertyHelper<string> _cellphoneNumber;
    public string CellphoneNumber => _cellphoneNumber.Value;

    async Task CancelLink_ClickImpl() => await RegisterCallBack(CancelLinkCallback, nameof(CancelLink_ClickImpl));

    async Task CancelLinkCallback()
    {
        // Only a true answer leaves the screen; false keeps the user on this summary.
        if (await ShowCancelDialog.Handle(Unit.Default))
        {
            Transition<FirstLoginViewModel>();
        }
    }

    async Task NextButton_ClickImpl() => await RegisterCallBack(NextButtonCallback, nameof(NextButton_ClickImpl));

    /// <summary>
    /// The transition is synchronous, so a completed task is returned to match the async callback
    /// shape RegisterCallBack expects.
    /// </summary>
    Task NextButtonCallback()
    {
        Transition<SelectRegisterCreditCardViewModel>();
        return Task.CompletedTask;
    }
}
