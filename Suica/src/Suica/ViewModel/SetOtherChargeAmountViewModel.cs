/*
 * Lets the user pick an Other charge amount from a fixed list built once in the constructor. Each
 * entry is flagged by whether it can be charged on top of the charge service's CurrentBalance.
 * Selecting publishes the chosen amount itself, not a difference, as an Other charge and goes
 * back.
 */
using DynamicData;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Charge;
using Suica.Model.Services;
using Suica.ViewModel.Entities;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class SetOtherChargeAmountViewModel : SuicaBaseViewModel
    {
        private readonly IChargeService _chargeService;

        public ObservableCollection<SelectableAmountEntity> _selectableChargeAmountList;
        public IObservableList<SelectableAmountEntity> SelectableChargeAmountList { get; private set; }

        private int _selectedChargeAmount;
        public int SelectedChargeAmount
        {
            get { return _selectedChargeAmount; }
            set { this.RaiseAndSetIfChanged(ref _selectedChargeAmount, value); }
        }

        public SetOtherChargeAmountViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IChargeService chargeService) : base(backgroundTaskService, appStateService)
        {
            _chargeService = chargeService;

            // Entries are added through _selectableChargeAmountList, while the view reads
            // SelectableChargeAmountList.
            SelectableChargeAmountList = ObservableListExtensions.CreateInstanceWithSource<SelectableAmountEntity>(out _selectableChargeAmountList);
            var selectableChargeAmountList = ChargeServiceConstants.AllSelectableOtherChargeAmounts.Select(amount =>
            {
                // CurrentBalance is read once per construction, so the flags do not change while
                // this screen is open.
                return new SelectableAmountEntity(amount, ChargeServiceConstants.IsChargeableAmount(chargeService.CurrentBalance, amount));
            });
            foreach (var item in selectableChargeAmountList)
            {
                _selectableChargeAmountList.Add(item);
            }

            ChargeAmountSelected = CreateMSAsyncCommand(() => ChargeAmountSelectedImpl());
        }

        #region ReactiveCommand
        public ReactiveCommand<Unit, Unit> ChargeAmountSelected { get; set; }
        #endregion

        #region Command Implementation

        private Task ChargeAmountSelectedImpl()
        {
            // With a chosen amount of 3000, 3000 is published unchanged as the charge amount.
            _chargeService.ChargeAmountAndType.OnNext(new ChargeAmountAndType(SelectedChargeAmount, SelectableChargeType.Other));
            GoBackImpl();

            return Task.CompletedTask;
        }

        #endregion
    }
}
