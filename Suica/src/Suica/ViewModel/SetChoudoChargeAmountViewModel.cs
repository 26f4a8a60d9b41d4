/*
 * Lets the user choose the balance a card should reach with a Just charge. Cmd_SetChargeAmountList
 * reads the transit balance of the card whose CID app state currently holds. It then flags each
 * candidate amount as chargeable or not against that balance and replaces the displayed list.
 * FeliCa-related failures instead show a common popup that returns to the splash screen.
 * ChargeAmountSelected publishes the gap between the chosen target and the balance to the charge
 * service and goes back, so the list command must run first to set CurrentAmount.
 */
using DynamicData;
using MFCCommonLibrary.Interfaces;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Charge;
using Suica.Model.Services;
using Suica.ViewModel.Entities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class SetChoudoChargeAmountViewModel : SuicaBaseViewModel
    {
        private readonly IChargeService _chargeService;
        private readonly IFelicaProvider _felicaProvider;

        public IObservableList<SelectableAmountEntity> ChargeAmountList;
        private ObservableCollection<SelectableAmountEntity> _chargeAmountList;

        /// <summary>
        /// Follows the app state's current-card subject; the subscription is disposed with
        /// _disposeBag.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _currentCardCid;
        public string CurrentCardCid => _currentCardCid.Value;

        /// <summary>
        /// Card balance from the last list load; it stays 0 until Cmd_SetChargeAmountList succeeds.
        /// </summary>
        private int _currentAmount;
        public int CurrentAmount
        {
            get { return _currentAmount; }
            set { this.RaiseAndSetIfChanged(ref _currentAmount, value); }
        }

        /// <summary>
        /// Holds a target balance, not a charge amount; see ChargeAmountSelectedImpl.
        /// </summary>
        private int _selectedAmount;
        public int SelectedAmount
        {
            get { return _selectedAmount; }
            set { this.RaiseAndSetIfChanged(ref _selectedAmount, value); }
        }

        public SetChoudoChargeAmountViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IFelicaProvider felicaProvider,
            IChargeService chargeService) : base(backgroundTaskService, appStateService)
        {
            _chargeService = chargeService;
            _felicaProvider = felicaProvider;

            _currentCardCid = _appStateService.CurrentSuicaCardCidSubject.ToProperty(this, x => x.CurrentCardCid).DisposeWith(_disposeBag);

            // The view reads ChargeAmountList, while the command writes through the paired
            // _chargeAmountList.
            ChargeAmountList = ObservableListExtensions.CreateInstanceWithSource<SelectableAmountEntity>(out _chargeAmountList);

            ChargeAmountSelected = CreateMSAsyncCommand(() => ChargeAmountSelectedImpl());

            Cmd_SetChargeAmountList = CreateMSAsyncCommand(async () =>
            {
                try
                {
                    // The list is built inside the background task and applied to the collection
                    // only after the task returns.
                    var dispList = await ExecuteBackGroundTask(async (token) =>
                    {
                        var cardProperties = await _felicaProvider.GetCardProperties(new List<string>() { this.CurrentCardCid });
                        // decimal.ToInt32 drops any fraction and throws OverflowException when the
                        // value is beyond the int range.
                        CurrentAmount = decimal.ToInt32(cardProperties.First().TransitBalance);
                        var dispList = ChargeServiceConstants.AllSelectableJustChargeAmounts.Select(amount =>
                        {
                            // Every amount stays in the list; ones not chargeable from the current
                            // balance are only marked as such.
                            var isChargeable = ChargeServiceConstants.IsChargeableJustChargeAmount(CurrentAmount, amount);
                            return new SelectableAmountEntity(amount, isChargeable);
                        }).ToList();

                        return dispList;
                    });
                    // The previous entries are cleared first, so running this command again
                    // replaces the list.
                    _chargeAmountList.Clear();
                    foreach (var dispListItem in dispList)
                    {
                        _chargeAmountList.Add(dispListItem);
                    }
                }
                catch (Exception e) when (
                    e is MFCCommonLibrary.Exceptions.MfiActivateFelicaException ||
                    e is MFCCommonLibrary.Exceptions.MfiCardNotFoundException ||
                    e is MFCCommonLibrary.Exceptions.MfiStartActivityException ||
                    e is MFCCommonLibrary.Exceptions.MfiFelicaException ||
                    e is MFCCommonLibrary.Exceptions.MfiBaseMfiEventException ||
                    e is MFCCommonLibrary.Exceptions.MfiException)
                {
                    // The message and action are set before the popup is signalled so the popup
                    // sees them; exception types outside the filter are not handled here.
                    suicaMessageString = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（G014）";
                    suicaMessageExecute =
                        CreateMSCommand(async () =>
                        {
                            await GoSplash();
                        });
                    ShowCmnPopupToFragment.OnNext(Unit.Default);
                }
            });
        }

        #region ReactiveCommand
        public ReactiveCommand<Unit, Unit> ChargeAmountSelected { get; }
        /// <summary>
        /// チャージ金額リストを更新を行う
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_SetChargeAmountList { get; }

        #endregion

        #region Command Implementation

        private Task ChargeAmountSelectedImpl()
        {
            // Sends the difference: a balance of 1230 with a chosen target of 2000 publishes a
            // Just charge of 770.
            _chargeService.ChargeAmountAndType.OnNext(new ChargeAmountAndType(SelectedAmount - CurrentAmount, SelectableChargeType.Just));
            GoBackImpl();

            return Task.CompletedTask;
        }

        #endregion
    }
}
