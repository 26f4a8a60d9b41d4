/*
 * Collects the payout bank account for a green-ticket refund and checks it against the server with
 * the IDm and Cid of the current Suica card held in app state. Validation runs first. The account
 * check runs as a background task that returns its response. The decision to move to refund
 * confirmation is made afterwards, from the response header.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.GreenTicket;
using Suica.Model.Services;
using System;
using System.Threading.Tasks;
using static MobileSuicaNGAPI.API.NAKAQT.CheckAccountInputRequest;
using MobileSuicaNGAPI.Client;
using System.Reactive.Disposables;
using ReactiveUI;

namespace Suica.ViewModel.ADSC_10
{
    /// <summary>
    /// ADSC_10:グリーン券払戻し時のお振込先口座の入力
    /// </summary>
    public class InputBankAccountInfoWhenRefundGreenTicketViewModel : InputBankAccountInfoViewModelBase
    {
        readonly ObservableAsPropertyHelper<string> _refundGreenTicketIDm;
        readonly ObservableAsPropertyHelper<string> _refundGreenTicketCid;
        public InputBankAccountInfoWhenRefundGreenTicketViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IWebAPI webAPI, IRefundGreenTicketService refundGreenTicketService) : base(backgroundTaskService, appState, webAPI, refundGreenTicketService)
        {
			_refundGreenTicketIDm = _appStateService.CurrentSuicaCardIdmSubject
				.ToProperty(this, x => x.RefundGreenTicketIDm)
				.DisposeWith(_disposeBag);

			_refundGreenTicketCid = _appStateService.CurrentSuicaCardCidSubject
				.ToProperty(this, x => x.RefundGreenTicketCid)
				.DisposeWith(_disposeBag);
		}

		public string RefundGreenTicketIDm => _refundGreenTicketIDm.Value;

		public string RefundGreenTicketCid => _refundGreenTicketCid.Value;

		protected override async Task CheckAccountImpl()
		{
			if (!await ValidationCheck())
			{
				return;
			}

			var checkAccountInputResponse = await ExecuteBackGroundTask(async (cancellationToken) =>
			{
				return await CheckAccountInputAsync(RefundGreenTicketIDm, RefundGreenTicketCid, CheckAccountInputBusinessType.BusinessType02);
			}, "");

			// The null-conditional chain makes a null response or null header compare unequal to
			// "0000", so no transition happens in those cases, nor for any other result code.
			if (checkAccountInputResponse?.Header?.ResultCode == "0000")
			{
				Transition<RefundGreenTicketConfirmViewModel>();
			}
		}
	}
}
