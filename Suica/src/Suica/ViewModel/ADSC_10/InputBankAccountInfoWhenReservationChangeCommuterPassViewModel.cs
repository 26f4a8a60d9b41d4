/*
 * Collects the payout bank account when a commuter pass reservation change produces a refund. It
 * then requests the reservation ticket information again with the chosen account before moving to
 * the section confirmation step. All state comes from the reservation commuter pass service: the
 * pass IDm and Cid, the refund information, the chosen bank and branch, and the
 * transition-handling and off-peak agreement flags, each mirrored into a read-only property.
 * CheckAccountImpl uses them in a fixed order: validation, server account check, optional bank
 * account, ticket info request, then transition.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Reservation;
using Suica.Model.SearchBank;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_06;
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using MobileSuicaNGAPI.Client;

namespace Suica.ViewModel.ADSC_10
{
	/// <summary>
	/// ADSC_10:予約変更払戻し時のお振込先口座の入力
	/// </summary>
	public class InputBankAccountInfoWhenReservationChangeCommuterPassViewModel : InputBankAccountInfoViewModelBase
	{
		private readonly IReservationCommuterPassService _reservationCommuterPassService;
		readonly ObservableAsPropertyHelper<string> _refundPassIDm;
		readonly ObservableAsPropertyHelper<string> _refundPassCid;
		readonly ObservableAsPropertyHelper<int?> _selectedPeriod;
		readonly ObservableAsPropertyHelper<int?> _selectedFare;
		readonly ObservableAsPropertyHelper<DateTime?> _usingStartDate;
		readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;
		/// <summary>
		/// Holds the refund details last published by the service; its Pass.Contents.RefundType
		/// decides whether a bank account is sent.
		/// </summary>
		readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo?> _refundInfo;
		/// <summary>
		/// Only the Code of the bank and branch values is read here, and both codes must be
		/// non-empty for an account to be built.
		/// </summary>
		readonly ObservableAsPropertyHelper<BankInfo?> _decideBankInfo;
		readonly ObservableAsPropertyHelper<BankInfo?> _decideBranchInfo;
		readonly ObservableAsPropertyHelper<bool> _isAgreementOffpeak;
		public InputBankAccountInfoWhenReservationChangeCommuterPassViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IWebAPI webAPI, IReservationCommuterPassService reservationCommuterPassService) : base(backgroundTaskService, appState, webAPI, reservationCommuterPassService)
		{
			_reservationCommuterPassService = reservationCommuterPassService;
			// Each ToProperty below subscribes to one service stream; values read null or default
			// until the service publishes.
			_refundPassIDm = _reservationCommuterPassService.PassIDm
				.ToProperty(this, x => x.RefundPassIDm)
				.DisposeWith(_disposeBag);

			_refundPassCid = _reservationCommuterPassService.PassCid
				.ToProperty(this, x => x.RefundPassCid)
				.DisposeWith(_disposeBag);

			_selectedFare = _reservationCommuterPassService.Fare
				.ToProperty(this, vm => vm.SelectedFare)
				.DisposeWith(_disposeBag);

			_selectedPeriod = _reservationCommuterPassService.Period
				.ToProperty(this, vm => vm.SelectedPeriod)
				.DisposeWith(_disposeBag);

			_usingStartDate = _reservationCommuterPassService.UsingStartDate
				.ToProperty(this, vm => vm.UsingStartDate)
				.DisposeWith(_disposeBag);

			_transitionTreatFlag = _reservationCommuterPassService.TransitionTreatFlag
				.ToProperty(this, vm => vm.TransitionTreatFlag)
				.DisposeWith(_disposeBag);

			_refundInfo = _reservationCommuterPassService.RefundInfo
				.ToProperty(this, vm => vm.RefundInfo)
				.DisposeWith(_disposeBag);

			_decideBankInfo = _reservationCommuterPassService.DecideBankInfo
				.ToProperty(this, vm => vm.DecideBankInfo)
				.DisposeWith(_disposeBag);

			_decideBranchInfo = _reservationCommuterPassService.DecideBranchInfo
				.ToProperty(this, vm => vm.DecideBranchInfo)
				.DisposeWith(_disposeBag);

			_isAgreementOffpeak = _reservationCommuterPassService.IsAgreementOffpeak
				.ToProperty(this, vm => vm.IsAgreementOffpeak)
				.DisposeWith(_disposeBag);
		}

		public string RefundPassIDm => _refundPassIDm.Value;

		public string RefundPassCid => _refundPassCid.Value;

		public int? SelectedPeriod => _selectedPeriod.Value;

		public int? SelectedFare => _selectedFare.Value;

		public DateTime? UsingStartDate => _usingStartDate.Value;

		public bool TransitionTreatFlag => _transitionTreatFlag.Value;

		public GetPurchaseRefundPassInfoResponse.RefundInfo? RefundInfo => _refundInfo.Value;

		public BankInfo? DecideBankInfo => _decideBankInfo.Value;

		public BankInfo? DecideBranchInfo => _decideBranchInfo.Value;

		public bool IsAgreementOffpeak => _isAgreementOffpeak.Value;

		protected override async Task CheckAccountImpl()
		{
			if (!await ValidationCheck())
			{
				return;
			}

			await ExecuteBackGroundTask(async (cancellationToken) =>
			{
				// A null response stops the task before the ticket info request and the
				// transition.
				var response = await CheckAccountInputAsync(RefundPassIDm, RefundPassCid, CheckAccountInputBusinessType.BusinessType02);
				if (response == null)
				{
					return;
				}
				// Both stay null unless every condition below holds, so by default the request
				// carries no method and no account.
				GetPurchaseRefundPassInfoRequest.BankAccount? bankAccount = null;
				string? methodId = null;
				// A bank account is attached only for the BankAccount refund type;
				// other refund types do not send one.
				if (RefundInfo?.Pass?.Contents is { } contents && contents.RefundType == eRefundType.BankAccount)
				{
					// Example: with refund type BankAccount, a bank code set and an empty branch
					// code, neither nested branch assigns, and a null method and account are
					// passed on.
					if (!string.IsNullOrEmpty(DecideBankInfo?.Code))
					{
						if (!string.IsNullOrEmpty(DecideBranchInfo?.Code))
						{
							bankAccount = new GetPurchaseRefundPassInfoRequest.BankAccount() { BankCode = DecideBankInfo?.Code, BranchCode = DecideBranchInfo?.Code };
							methodId = "bankAccount";
						}
					}
				}
                // The literal true and the two flags are passed straight through; the call's
                // result is not inspected, so the transition follows once the awaited call
                // completes.
                await _reservationCommuterPassService.GetReservationTicketInfoAsync(RefundPassIDm, RefundPassCid,
                    true,
                    TransitionTreatFlag,
                    IsAgreementOffpeak,
                    methodId,
                    bankAccount);

				Transition<ReservationChangePassSectinConfimViewModel>();
			}, "");
		}
	}
}
