/*
 * Backs the stored-fare refund screen. Each piece of screen text and each button's visibility
 * comes from the refund manager's SfRepayInfo stream, which is projected into private fields and
 * exposed as read-only properties. The refund button moves on to bank-account entry. The cancel
 * button asks for confirmation, registers a "no repayment" request in a background task, shows a
 * completion dialog on success, and then returns to the main screen.
 */
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.SFRefund;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_10;
using System.Reactive;
using System.Reactive.Linq;

namespace Suica.ViewModel.ADSC_11
{
    public class SFRefundViewModel : SuicaBaseViewModel
    {
        private ISFRefundManager _sFRefundManager;

        private string _title;
        private string _notes;
        private string _refundAmount;
        private bool _showRefundButton;
        private string _refundButtonText;
        private bool _showCancelButton;
        private string _cancelButtonText;

        /// <summary>
        /// The view answers this with the user's choice; true means the cancel is confirmed.
        /// </summary>
        public Interaction<Unit, bool> ShowConfirmDialog = new();
        public Interaction<Unit, Unit> ShowCompleteDialog = new();
        public Interaction<Unit, Unit> CancelRefund = new();

        public SFRefundViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ISFRefundManager sFRefundManager) : base(backgroundTaskService, appStateService, null)
        {
            _sFRefundManager = sFRefundManager;

            RefundButton_Click = CreateMSCommand(RefundButton_ClickImpl);
            CancelButton_Click = CreateMSAsyncCommand(CancelButton_ClickImpl);

            // Each subscription keeps only the latest value, and a null SfRepayInfo or
            // ScreenControl turns the text into null.
            _sFRefundManager.SfRepayInfo.Select(i => i?.ScreenControl?.Title).Subscribe(x => _title = x);
            // Formats with group separators from the current culture, so 12345 becomes "12,345"
            // under a culture that groups with commas; a missing amount stays null.
            _sFRefundManager.SfRepayInfo.Select(i => i?.RefundAmount is null ? null : i.RefundAmount.Value.ToString("#,0")).Subscribe(x => _refundAmount = x);
            _sFRefundManager.SfRepayInfo.Select(i => i?.ScreenControl?.Notes).Subscribe(x => _notes = x);
            _sFRefundManager.SfRepayInfo.Select(i => i?.ScreenControl?.BankAccountButton?.Text).Subscribe(x => _refundButtonText = x);
            // A missing info object, ScreenControl or button falls back to false, which hides the
            // button.
            _sFRefundManager.SfRepayInfo.Select(i => i?.ScreenControl?.BankAccountButton?.IsDisplay ?? false).Subscribe(x => _showRefundButton = x);
            _sFRefundManager.SfRepayInfo.Select(i => i?.ScreenControl?.NoRepayButton?.Text).Subscribe(x => _cancelButtonText = x);
            _sFRefundManager.SfRepayInfo.Select(i => i?.ScreenControl?.NoRepayButton?.IsDisplay ?? false).Subscribe(x => _showCancelButton = x);
        }

        public string Title => _title;
        public string Notes => _notes;

        public string RefundAmount => _refundAmount;

        public bool ShowRefundButton => _showRefundButton;

        public string RefundButtonText => _refundButtonText;

        public bool ShowCancelButton => _showCancelButton;

        public string CancelButtonText => _cancelButtonText;

        public ReactiveCommand<Unit, Unit> RefundButton_Click { get; private set; }

        private void RefundButton_ClickImpl()
        {
            Transition<InputBankAccountInfoWhenSfRefundViewModel>();
        }

        public ReactiveCommand<Unit, Unit> CancelButton_Click { get; private set; }

        /// <summary>
        /// Both the declined and the confirmed paths end in GoMainImpl; only the confirmed path
        /// makes the server request.
        /// </summary>
        private async Task CancelButton_ClickImpl()
        {
            var isConfirmed = await ShowConfirmDialog.Handle(Unit.Default);

            if (isConfirmed)
            {
                // Set inside the background lambda; it decides whether the completion dialog is
                // shown.
                bool isSuccess = false;
                await ExecuteBackGroundTask(async cancellationToken =>
                {
                    // The repayment type none records that the user chose not to be repaid.
                    isSuccess = await _sFRefundManager.RequestRepayRegisterObservable(MobileSuicaNGAPI.API.NASRRI.RequestRepayRegistRequest.eRepaymentType.none);

                    if (isSuccess)
                    {
                        await ShowCompleteDialog.Handle(Unit.Default);
                    }
                    else
                    {
                        Logger.Debug($"Error on {nameof(_sFRefundManager.RequestRepayRegisterObservable)}.");
                    }
                });

                // Runs after the background task, whether or not the request succeeded.
                await GoMainImpl();
            }
            else
            {
                await GoMainImpl();
            }
        }
    }
}
