/*
 * Presents the completion screen for a pocket receipt that was recovered, taking every shown value
 * from the receive service's SuicaPocketCompleteInfoWhenRecovered. The constructor copies that
 * info once into read-only properties. The button labels and visibility flags instead call
 * getDisplayType on every read, so they follow the service's current ReturnUrl and
 * CreateTransactionID. The bottom button refreshes pocket and card information in a background
 * task and then returns to the main screen, the top button moves to the register-card screen, and
 * the link asks the view to confirm opening ReturnUrl.
 */
using MobileSuicaNGAPI.API.NACMSB;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class SuicaPocketChargeCompleteWhenRecoveredSuicaPocketViewModel : SuicaBaseViewModel
    {
        private const string TAG = "SuicaPocketChargeCompleteWhenRecoveredSuicaPocketViewModel";

        private readonly IReceiveSuicaPocketService _receiveSuicaPocketService;
        private readonly Model.MemberStoreService.IMemberStoreService _memberStoreService;

        public ReactiveCommand<Unit, Unit> FooterTopButton_Click { get; }
        public ReactiveCommand<Unit, Unit> FooterBottomButtonClickCommand { get; }
        public ReactiveCommand<Unit, Unit> LinkButton_Click { get; }

        public Interaction<Unit, Boolean> ShowConfirmLinkageStoreInteraction { get; } = new Interaction<Unit, bool>();
        public Interaction<string, Unit> WebUrlInteraction { get; } = new Interaction<string, Unit>();
        public Interaction<string, Unit> ShowConfirmOpenUrlInteraction { get; } = new Interaction<string, Unit>();

        public string ServiceName { get; }
        public string VendorName { get; }
        public string ReceivedCompletedDate { get; }
        public string AddInfo { get; }
        public bool AddInfoVisibility { get; }
        public int TransitBalanceAfterReceived { get; }
        public int ChargePrice { get; }

        /// <summary>
        /// Has text only in Type C, where the top button is shown; in Types A and B it is empty.
        /// </summary>
        public string TopButtonText
        {
            get
            {
                if (getDisplayType() == eDisplayType.TypeC)
                {
                    return "ポケット受取カードに設定する";
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Type C pairs this button with the top button, so it carries the finish-without-setting
        /// label; Types A and B show a single OK.
        /// </summary>
        public string BottomButtonText
        {
            get
            {
                if (getDisplayType() == eDisplayType.TypeC)
                {

                    return "設定せずに終了する";
                }
                return "OK";
            }
        }

        /// <summary>
        /// True only for Type B, where a ReturnUrl exists but the transaction ID is marked
        /// NonDisplay, so the URL is offered as a link instead of the top button.
        /// </summary>
        public bool IsLink
        {
            get
            {
                if (getDisplayType() == eDisplayType.TypeB)
                    return true;
                return false;
            }
        }

        public bool IsTopButtonDisplay
        {
            get
            {
                if (getDisplayType() == eDisplayType.TypeC)
                {
                    return true;
                }
                return false;
            }
        }

        public SuicaPocketChargeCompleteWhenRecoveredSuicaPocketViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IReceiveSuicaPocketService receiveSuicaPocketService,
            Model.MemberStoreService.IMemberStoreService memberStoreService) : base(backgroundTaskService, appStateService)
        {
            _receiveSuicaPocketService = receiveSuicaPocketService;
            _memberStoreService = memberStoreService;

            FooterTopButton_Click = CreateMSCommand(() => FooterTopButtonClickCommandoImpl());
            FooterBottomButtonClickCommand = CreateMSAsyncCommand(() => FooterBottomButtonClickCommandImpl());
            LinkButton_Click = CreateMSAsyncCommand(() => LinkButton_ClickImpl());

            {
                // Read once here; a null completeInfo leaves the text properties null,
                // AddInfoVisibility false and ChargePrice 0 instead of throwing.
                var completeInfo = _receiveSuicaPocketService.SuicaPocketCompleteInfoWhenRecovered;

                // 受け取り完了サービス名（サービス名）
                ServiceName = completeInfo?.ServiceName;

                // センダー（サービス利用店舗）
                VendorName = completeInfo?.ShopName;

                // 受取完了日
                ReceivedCompletedDate = completeInfo?.CompleteDate.HasValue == true ? completeInfo?.CompleteDate.Value.ToString("yyyy/MM/dd HH:mm") : null;

                // 付加情報
                AddInfo = completeInfo?.AddInfo;
                AddInfoVisibility = string.IsNullOrEmpty(completeInfo?.AddInfo) ? false : true;

                ChargePrice = completeInfo?.Amount ?? 0;
                // The recovery read the balance after the chip's write, so it already holds the
                // received amount.
                TransitBalanceAfterReceived = _receiveSuicaPocketService.TransitBalance;
            }
        }

        /// <summary>
        /// Reachable only in Type C, when IsTopButtonDisplay is true.
        /// </summary>
        private void FooterTopButtonClickCommandoImpl()
        {
            // ポケットSuica受取完了サービス（受取済の場合）登録Suicaカード設定画面へ遷移
            Transition<SuicaPocketChargeCompleteRegisterCardWhenRecoveredViewModel>();
        }

        /// <summary>
        /// Order matters: pocket info is refreshed first, then card info with the flag set, and
        /// only then does the screen return to main. If either call throws, the later steps are
        /// skipped and the success log is not written.
        /// </summary>
        private async Task FooterButton_ClickImpl()
        {
            OutputLog(TAG, "begin.");
            await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                await _receiveSuicaPocketService.GetSuicaPocketInfoAsync();
                OutputLog(TAG, "GetSuicaPocketInfoAsync succeeded.");

                await _appStateService.GetSuicaCardInfoAsync(true);

                await GoMainImpl();
            });
        }

        private async Task FooterBottomButtonClickCommandImpl()
        {
            await FooterButton_ClickImpl();
        }

        private async Task LinkButton_ClickImpl()
        {
            // The view's handler decides whether to open the URL; a missing service or info passes
            // null.
            await ShowConfirmOpenUrlInteraction.Handle(_receiveSuicaPocketService?.SuicaPocketCompleteInfoWhenRecovered?.ReturnUrl);
        }

        /// <summary>
        /// A means no ReturnUrl; B means a ReturnUrl with a NonDisplay transaction ID; C means a
        /// ReturnUrl otherwise.
        /// </summary>
        private enum eDisplayType
        {
            TypeA = 0,
            TypeB = 1,
            TypeC = 2,
        }

        private eDisplayType getDisplayType()
        {
            if (string.IsNullOrEmpty(_receiveSuicaPocketService?.SuicaPocketCompleteInfoWhenRecovered?.ReturnUrl) == true)
            {
                return eDisplayType.TypeA;
            }

            // Reached only when ReturnUrl is non-empty, which already proves the service and its
            // info are non-null, so no null checks are needed here.
            if (_receiveSuicaPocketService.SuicaPocketCompleteInfoWhenRecovered.CreateTransactionID == CheckSSSResultProcessResponse.eCreateTransactionID.NonDisplay)
            {
                return eDisplayType.TypeB;

            }
            return eDisplayType.TypeC;
        }
    }
}
