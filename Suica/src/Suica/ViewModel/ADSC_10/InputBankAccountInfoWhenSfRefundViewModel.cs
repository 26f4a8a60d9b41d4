/*
 * Collects the payout bank account for a refund of the stored-fare balance, checking it with the
 * IDm and Cid of the current Suica card held in app state. Two routes lead to the SF refund
 * confirmation. The SfRefundConfirm command calls SfRefundConfirmImpl directly. CheckAccountImpl
 * calls it only after validation and a non-null account check response.
 */
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.Client;
using Suica.Model.ApplicationStates;
using Suica.Model.SFRefund;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ReactiveUI;

namespace Suica.ViewModel.ADSC_10
{
	/// <summary>
	/// SFチャージ払戻し時のお振込先口座の入力
	/// </summary>
	public class InputBankAccountInfoWhenSfRefundViewModel : InputBankAccountInfoViewModelBase
	{
		readonly ObservableAsPropertyHelper<string> _currentSuicaBankIDm;
		readonly ObservableAsPropertyHelper<string> _currentSuicaBankCid;
		public ReactiveCommand<Unit, Unit> SfRefundConfirm { get; private set; }
		/// <summary>
		/// Interaction whose handler receives a CheckAccountInputResponse and answers with a bool;
		/// in ReactiveUI, a Handle call with no registered handler fails.
		/// </summary>
		public Interaction<CheckAccountInputResponse, Boolean> ConfirmDialog { get; } = new Interaction<CheckAccountInputResponse, bool>();

		public InputBankAccountInfoWhenSfRefundViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IWebAPI webAPI, ISFRefundManager sfRefundManager) : base(backgroundTaskService, appState, webAPI, sfRefundManager)
		{
			_currentSuicaBankIDm = _appStateService.CurrentSuicaCardIdmSubject
				.ToProperty(this, x => x.CurrentSuicaBankIDm)
				.DisposeWith(_disposeBag);

			_currentSuicaBankCid = _appStateService.CurrentSuicaCardCidSubject
				.ToProperty(this, x => x.CurrentSuicaBankCid)
				.DisposeWith(_disposeBag);

			// This command route goes straight to the transition, skipping validation and the
			// account check.
			SfRefundConfirm = CreateMSCommand(SfRefundConfirmImpl);
		}

		public string CurrentSuicaBankIDm => _currentSuicaBankIDm.Value;

		public string CurrentSuicaBankCid => _currentSuicaBankCid.Value;

		/// <summary>
		/// Shared by the command and by CheckAccountImpl, so both routes end at the same
		/// confirmation view model.
		/// </summary>
		protected void SfRefundConfirmImpl()
		{
			Transition<SfRefundConfirmViewModel>();
		}

		protected override async Task CheckAccountImpl()
		{
			if (!await ValidationCheck())
			{
				return;
			}

			await ExecuteBackGroundTask(async (cancellationToken) =>
			{
				// A null response returns early and leaves SfRefundConfirmImpl uncalled.
				var response = await CheckAccountInputAsync(CurrentSuicaBankIDm, CurrentSuicaBankCid, CheckAccountInputBusinessType.BusinessType02);
				if (response == null)
				{
					return;
				}
				SfRefundConfirmImpl();
			}, "");
		}
	}
}
