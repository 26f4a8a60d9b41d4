/*
 * Shared base for off-peak commuter pass agreement screens. It holds five purchase-related
 * services for subclasses and binds the header back and footer confirm commands to abstract
 * handlers. Each subclass supplies what those handlers do. The back handler is synchronous and
 * goes through CreateMSCommand, while the confirm handler returns a Task and goes through
 * CreateMSAsyncCommand, and neither command gets an enable condition.
 */
using ReactiveUI;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public abstract class OffpeakCommuterPassAgreementViewModelBase : SuicaBaseViewModel
    {
        /// <summary>
        /// Protected so subclass handlers can use them, and they are assigned once in the
        /// constructor.
        /// </summary>
        protected readonly ICommuterPassPurchaseService _commuterPassPurchaseService;
        protected readonly IContinuePassPurchaseService _continuePassPurchaseService;
        protected readonly IChangePassSectionService _changePassSectionService;
        protected readonly Model.Reservation.IReservationCommuterPassService _reservationCommuterPassService;
        protected readonly Model.NewIssueSuica.ICommuterPassPurchaseWhenIssueNewSuicaService _issueNewSuicaCommuterPassPurchaseService;

        // ヘッダー「戻る」ボタン
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> HeaderBackButton_Click { get; private set; }

        // 確認ボタン
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterButton_Click { get; private set; }

        /// <summary>
        /// Services are stored before the commands are built. The commands wrap the abstract
        /// methods as delegates, so each press runs the subclass override even though the subclass
        /// constructor has not yet run at this point.
        /// </summary>
        protected OffpeakCommuterPassAgreementViewModelBase(IBackgroundTaskService backgroundTaskService, Model.ApplicationStates.IAppStateService appStateService, ICommuterPassPurchaseService commuterPassPurchaseService, IContinuePassPurchaseService continuePassPurchaseService, IChangePassSectionService changePassSectionService, Model.Reservation.IReservationCommuterPassService reservationCommuterPassService, Suica.Model.NewIssueSuica.ICommuterPassPurchaseWhenIssueNewSuicaService issueNewSuicaCommuterPassPurchaseService) : base(backgroundTaskService, appStateService)
        {
            _commuterPassPurchaseService = commuterPassPurchaseService;
            _continuePassPurchaseService = continuePassPurchaseService;
            _changePassSectionService = changePassSectionService;
            _reservationCommuterPassService = reservationCommuterPassService;
            _issueNewSuicaCommuterPassPurchaseService = issueNewSuicaCommuterPassPurchaseService;

            /* ヘッダー「戻る」ボタン */
            HeaderBackButton_Click = CreateMSCommand(HeaderBackButton_ClickImpl);

            // 確認ボタン
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
        }

        // 戻るボタン押下処理
        public abstract void HeaderBackButton_ClickImpl();

        // 確認ボタン押下処理
        public abstract Task FooterButton_ClickImpl();
    }
}
