/*
 * Collects the payout bank account when refunding a Suica card whose receipt procedure is not
 * needed, then moves to the deletion confirmation step. The IDm and Cid sent with the account
 * check come from the deletion service's DeleteCardIDm and DeleteCardCid streams rather than from
 * app state. Validation must succeed before the background check starts.
 */
using MobileSuicaNGAPI.Client;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.UnReceivedCard;
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
namespace Suica.ViewModel.ADSC_10
{
	/// <summary>
	/// ADSC_10:受取手続き不要のSuica払戻し時のお振込先口座の入力
	/// </summary>
	public class InputBankAccountInfoWhenRefundUnreceivedSuicaViewModel : InputBankAccountInfoViewModelBase
	{
		private readonly IDeleteUnreceivedSuicaCardService _deleteUnreceivedSuicaCardService;

		readonly ObservableAsPropertyHelper<string> _currentSuicaBankIDm;
		readonly ObservableAsPropertyHelper<string> _currentSuicaBankCid;
		public InputBankAccountInfoWhenRefundUnreceivedSuicaViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IWebAPI webAPI, IDeleteUnreceivedSuicaCardService deleteUnreceivedSuicaCardService) : base(backgroundTaskService, appState, webAPI, deleteUnreceivedSuicaCardService)
		{
			_deleteUnreceivedSuicaCardService = deleteUnreceivedSuicaCardService;

			// Both properties read null until the service publishes a value, and their
			// subscriptions end when the dispose bag is disposed.
			_currentSuicaBankIDm = _deleteUnreceivedSuicaCardService.DeleteCardIDm
				.ToProperty(this, x => x.CurrentSuicaBankIDm)
				.DisposeWith(_disposeBag);

			_currentSuicaBankCid = _deleteUnreceivedSuicaCardService.DeleteCardCid
				.ToProperty(this, x => x.CurrentSuicaBankCid)
				.DisposeWith(_disposeBag);
		}

		public string CurrentSuicaBankIDm => _currentSuicaBankIDm.Value;

		public string CurrentSuicaBankCid => _currentSuicaBankCid.Value;

		protected override async Task CheckAccountImpl()
		{
			if (!await ValidationCheck()) { return; }

			await ExecuteBackGroundTask(async (cancellationToken) =>
			{
				// Unlike the ticket refund screens in this folder, this check is sent with
				// BusinessType01.
				var response = await CheckAccountInputAsync(CurrentSuicaBankIDm, CurrentSuicaBankCid, CheckAccountInputBusinessType.BusinessType01);
				// A null response ends the task without calling Transition.
				if (response == null)
				{
					return;
				}
				Transition<DeleteConfirmWhenUnreceivedSuicaViewModel>();
			}, "");
		}
	}
}
