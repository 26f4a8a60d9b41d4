/*
 * Backs a charge-confirmation dialog with two read-only reactive properties fed from the injected
 * charge service: the selected charge amount and type, and the balance the card would hold after
 * charging. Both are ObservableAsPropertyHelper values built once in the constructor. Each is
 * added to the base class's _disposeBag, so both subscriptions end when that bag is disposed.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.Charge;
using Suica.Model.Services;
using ReactiveUI;
using System.Reactive.Linq;
using Suica.Model;
using System.Reactive.Disposables;

namespace Suica.ViewModel
{
    public class ChargeConfirmDialogViewModel : SuicaDialogBaseViewModel
    {
        private readonly IChargeService _chargeService;

        private readonly ObservableAsPropertyHelper<ChargeAmountAndType> _selectedChargeAmount;
        public ChargeAmountAndType SelectedChargeAmount => _selectedChargeAmount.Value;

        private readonly ObservableAsPropertyHelper<int> _afterChargeAmount;
        public int AfterChargeAmount => _afterChargeAmount.Value;

        public ChargeConfirmDialogViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IChargeService chargeService) : base(backgroundTaskService, appStateService, null)
        {
            _chargeService = chargeService;


            _selectedChargeAmount = _chargeService.ChargeAmountAndType.ToProperty(this, vm => vm.SelectedChargeAmount).DisposeWith(_disposeBag);

            // Recomputes on every emission from either source, but only after both have emitted at
            // least once; for example, a charged balance of 1000 and an amount of 500 yield 1500.
            _afterChargeAmount = _chargeService.SelectedCardFaceInfoSubject.Select((scfi) => scfi.ChargedBalance).CombineLatest(_chargeService.ChargeAmountAndType, (chargedBalance, chargeAmount) => 
            {
                return chargedBalance + chargeAmount.Amount;
            })
            .ToProperty(this, vm => vm.AfterChargeAmount)
            .DisposeWith(this._disposeBag);
        }
    }

}
