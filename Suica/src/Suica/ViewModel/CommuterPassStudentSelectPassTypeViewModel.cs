/*
 * Lets the user pick one of three student pass kinds through radio-style commands and, on confirm,
 * records that kind in the commuter-pass purchase service. Each selection command sets its own
 * flag and clears the other two. The footer command is enabled once any flag is set. Confirming
 * also empties the departure, arrival and via station choices kept in the service, then moves to
 * the station input screen.
 */
using Suica.ViewModel.Utility;
using System;
using Suica.Model.CommuterPassPurchase;
using Suica.ViewModel.Extensions;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class CommuterPassStudentSelectPassTypeViewModel : SuicaBaseViewModel
    {
        #region field
        private readonly ICommuterPassPurchaseService _commuterPassPurchaseService;

        /// <summary>
        /// The three Rb*_ClickImpl methods keep one flag set; writing the public setters directly
        /// can leave more than one true.
        /// </summary>
        private bool _DaigakuseiChecked;

        private bool _KoukouseiChecked;

        private bool _TyuugakuseiChecked;
        #endregion

        #region property

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> RbDaigakusei_Click { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> RbKoukousei_Click { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> RbTyuugakusei_Click { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterButton_Click { get; private set; }

        #region 大学生を選択した時に行う処理
        public bool DaigakuseiChecked
        {
            get { return _DaigakuseiChecked; }
            set { this.RaiseAndSetIfChanged(ref _DaigakuseiChecked, value); }
        }

        /// <summary>
        /// Sets the three flags one after another, each raising its own change, so watchers may
        /// briefly see two flags true before the others clear. It still ends with only this flag
        /// set.
        /// </summary>
        private void RbDaigakusei_ClickImpl()
        {
            DaigakuseiChecked = true;
            KoukouseiChecked = false;
            TyuugakuseiChecked = false;
        }
        #endregion

        #region 高校生を選択した時に行う処理
        public bool KoukouseiChecked
        {
            get { return _KoukouseiChecked; }
            set { this.RaiseAndSetIfChanged(ref _KoukouseiChecked, value); }
        }

        private void RbKoukousei_ClickImpl()
        {
            DaigakuseiChecked = false;
            KoukouseiChecked = true;
            TyuugakuseiChecked = false;
        }

        #endregion

        #region 中学生を選択した時に行う処理
        public bool TyuugakuseiChecked
        {
            get { return _TyuugakuseiChecked; }
            set { this.RaiseAndSetIfChanged(ref _TyuugakuseiChecked, value); }
        }

        private void RbTyuugakusei_ClickImpl()
        {
            DaigakuseiChecked = false;
            KoukouseiChecked = false;
            TyuugakuseiChecked = true;
        }
        #endregion

        #region 通学区間が全て入力されているかどうか
        /// <summary>
        /// Built anew on each read. The constructor reads it once, as the footer command's
        /// can-execute.
        /// </summary>
        private IObservable<bool> IsAllInputsValid =>
            this.WhenAnyValue(x => x.DaigakuseiChecked,
                              x => x.KoukouseiChecked,
                              x => x.TyuugakuseiChecked
            ,
            (daigakuseiChecked, koukouseiChecked, tyuugakuseiChecked)
            =>
            daigakuseiChecked || koukouseiChecked || tyuugakuseiChecked);
        #endregion
        #endregion

        #region Constructor
        public CommuterPassStudentSelectPassTypeViewModel(IBackgroundTaskService backgroundTaskService,
                                                          IAppStateService appStateService,
                                                          ICommuterPassPurchaseService
                                                               commuterPassPurchaseService)
            : base(backgroundTaskService, appStateService)
        {
            _commuterPassPurchaseService = commuterPassPurchaseService;
            RbDaigakusei_Click = CreateMSCommand(RbDaigakusei_ClickImpl);

            RbKoukousei_Click = CreateMSCommand(RbKoukousei_ClickImpl);

            RbTyuugakusei_Click = CreateMSCommand(RbTyuugakusei_ClickImpl);

            FooterButton_Click = CreateMSCommand(FooterButton_ClickImpl,
                                                 IsAllInputsValid);
        }
        #endregion

        #region Method
        /// <summary>
        /// Checks the flags in order, so if several were true the first one wins. With none true no
        /// pass type is pushed, a case the command's can-execute rules out.
        /// </summary>
        private void FooterButton_ClickImpl()
        {
            if (DaigakuseiChecked)
            {
                //学割大学生期間回数券
                _commuterPassPurchaseService.CommuterPassType.OnNext(PassType.StudentPass);
            }
            else if (KoukouseiChecked)
            {
                //学割高校生期間回数券
                _commuterPassPurchaseService.CommuterPassType.OnNext(PassType.HighSchoolStudentPass);
            }
            else if (TyuugakuseiChecked)
            {
                //学割中学生期間回数券
                _commuterPassPurchaseService.CommuterPassType.OnNext(PassType.JuniorHighSchoolStudentPass);
            }

            // reset selected material
            _commuterPassPurchaseService.SearchingDepartureStationEntity.OnNext(null);
            _commuterPassPurchaseService.SearchingArivalStationEntity.OnNext(null);
            // The departure and arrival subjects receive null, while the via stations are held in
            // a list and cleared in place.
            _commuterPassPurchaseService.SearchingViaStationEntities.Clear();

            // Registered only after the pass type and the station resets have been written.
            RegisterCallBack(() =>
                {
                    Transition<CommuterPassInputStationViewModel>();
                });
        }
        #endregion
    }
}
