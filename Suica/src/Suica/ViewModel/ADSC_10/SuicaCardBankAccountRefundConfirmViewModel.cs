/*
 * Builds the display values for a confirmation screen that lists stored-fare, commuter pass and
 * green ticket refunds, and moves on to InputBankAccountInfoWhenDeleteSuicaCardViewModel when the
 * footer button is clicked. All data comes from ISuicaDeleteService in three ways.
 * Observable-backed properties are projected from the service's streams in the constructor and
 * update as it emits. Plain getters re-read the current snapshot through GetQuitRefundInfo on
 * every access. RefundGreenPurchaseAmount is fixed once at construction, and every subscription is
 * tied to _disposeBag.
 */
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.SuicaDelete;
using Suica.Model.Utils;
using Suica.ViewModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using static MobileSuicaNGAPI.API.NAKAQT.GetQuitRefundInfoResponse;

namespace Suica.ViewModel.ADSC_10
{
	public class SuicaCardBankAccountRefundConfirmViewModel : SuicaBaseViewModel
	{
		private readonly ISuicaDeleteService _suicaDeleteService;
		public ReactiveCommand<Unit, Unit> FooterButton_Click;
		public SuicaCardBankAccountRefundConfirmViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ISuicaDeleteService suicaDeleteService) : base(backgroundTaskService, appStateService, null)
		{
			_suicaDeleteService = suicaDeleteService;

			// Only Weekday and Holiday add a prefix; Sales, any other value, or a missing fare
			// type give an empty one.
			string refundGreenPurchaseAmountFareTypeString = GetQuitRefundInfo?.GreenRefundInfo?.TicketFace?.FareType switch
			{
				eFareType.Weekday => "(平日料金)",
				eFareType.Holiday => "(ホリデー料金)",
				eFareType.Sales => "",
				_ => "",
			};
			// Uses the snapshot at construction and does not follow later emissions. Example: a
			// Holiday fare of 1500 gives "(ホリデー料金)1,500", and a missing fare gives "0".
			RefundGreenPurchaseAmount = $"{refundGreenPurchaseAmountFareTypeString}{GetQuitRefundInfo?.GreenRefundInfo?.TicketFace?.Fare?.ToString("#,0") ?? "0"}";

			// Every emitted balance must carry a value, because the nullable is unwrapped with no
			// fallback; "#,0" groups thousands, so 12345 becomes "12,345".
			_refundSfBalance = _suicaDeleteService
				.RefundSfBalance
				.Select(i => i!.Value.ToString("#,0"))
				.ToProperty(this, x => x.RefundSfBalance)
				.DisposeWith(_disposeBag);
			_passRefundCardType = _suicaDeleteService
				.GetQuitRefundInfo
				.Select(x => x.PassRefundInfo?.CreditCard?.CardType)
				.ToProperty(this, x => x.PassRefundCardType)
				.DisposeWith(_disposeBag);
			_greenRefundCardType = _suicaDeleteService
				.GetQuitRefundInfo
				.Select(x => x.GreenRefundInfo?.CreditCard?.CardType)
				.ToProperty(this, x => x.GreenRefundCardType)
				.DisposeWith(_disposeBag);
			_passRefundDestination = _suicaDeleteService
				.GetQuitRefundInfo
				.Select(x =>
				{
					// Takes the first case that applies: a BankAccount refund type gives the fixed
					// transfer label, then a non-empty card number, then the display name of
					// RefundName, and otherwise an empty string.
					return x.PassRefundInfo?.Contents?.RefundType is eRefundType.BankAccount
						? "口座振込"
						: !string.IsNullOrEmpty(x.PassRefundInfo?.CreditCard?.CardNumber)
						? x.PassRefundInfo.CreditCard.CardNumber
						: x.PassRefundInfo?.CreditCard?.RefundName.GetRefundDisplayName() ?? "";
				})
				.ToProperty(this, x => x.PassRefundDestination)
				.DisposeWith(_disposeBag);
			_greenRefundDestination = _suicaDeleteService
				.GetQuitRefundInfo
				.Select(x =>
				{
					// Follows the same order as the pass destination, applied to the green ticket
					// refund.
					return x.GreenRefundInfo?.Contents?.RefundType is eRefundType.BankAccount
						? "口座振込"
						: !string.IsNullOrEmpty(x.GreenRefundInfo?.CreditCard?.CardNumber)
						? x.GreenRefundInfo.CreditCard.CardNumber
						: x.GreenRefundInfo?.CreditCard?.RefundName.GetRefundDisplayName() ?? "";
				})
				.ToProperty(this, x => x.GreenRefundDestination)
				.DisposeWith(_disposeBag);
			_willGreenRefundWithCreditCard = _suicaDeleteService
				.GetQuitRefundInfo
				.Select(x =>
				{
					// True only when green refund info exists and its card's RefundName is
					// CreditCard; a missing CreditCard gives false.
					return x.GreenRefundInfo is not null && x.GreenRefundInfo.CreditCard?.RefundName == eRefundName.CreditCard;
				})
				.ToProperty(this, x => x.WillGreenRefundWithCreditCard)
				.DisposeWith(_disposeBag);
			_willPassRefundWithCreditCard = _suicaDeleteService
				.GetQuitRefundInfo
				.Select(x =>
				{
					// True only when PassRefundInfo's card has RefundName CreditCard; any missing
					// link in the chain gives false.
					return x is not null && x.PassRefundInfo?.CreditCard?.RefundName == eRefundName.CreditCard;
				})
				.ToProperty(this, x => x.WillPassRefundWithCreditCard)
				.DisposeWith(_disposeBag);
			// These flags track only whether each refund section is present, not whether its
			// amount is non-zero.
			_existsSuicaRefund = _suicaDeleteService.GetQuitRefundInfo.Select(x => x.SfRefundInfo is not null).ToProperty(this, x => x.ExistsSuicaRefund).DisposeWith(_disposeBag);
			_existsPassRefund = _suicaDeleteService.GetQuitRefundInfo.Select(x => x.PassRefundInfo is not null).ToProperty(this, x => x.ExistsPassRefund).DisposeWith(_disposeBag);
			_existsGreenRefund = _suicaDeleteService.GetQuitRefundInfo.Select(x => x.GreenRefundInfo is not null).ToProperty(this, x => x.ExistsGreenRefund).DisposeWith(_disposeBag);
			// Unlike the getters below, this gives null rather than "0" when the amount is
			// missing.
			_refundSfRefundAmount = _suicaDeleteService
				.GetQuitRefundInfo
				.Select(x => x.SfRefundInfo?.Contents?.RefundAmount?.ToString("#,0"))
				.ToProperty(this, x => x.RefundSfRefundAmount)
				.DisposeWith(_disposeBag);
			// The command runs FooterButton_ClickImpl, so clicking the footer only performs the
			// screen transition.
			FooterButton_Click = CreateMSCommand(FooterButton_ClickImpl);
		}

		/// <summary>
		/// Reads the service's current value, or falls back to an empty Card, so callers never get
		/// null here. The inner ?. chains still guard the nested refund sections.
		/// </summary>
		public Card GetQuitRefundInfo => _suicaDeleteService.GetQuitRefundInfo.TryGetValue(out Card? value) ? value : new("", "", new(), new(), new(), new());

		private readonly ObservableAsPropertyHelper<string?> _refundSfBalance;
		public string RefundSfBalance => _refundSfBalance.Value;
		/// <summary>
		/// These getters recompute from the latest snapshot on each read, give "0" when any link is
		/// missing, and raise no change notification of their own.
		/// </summary>
		public string RefundSfFee => GetQuitRefundInfo?.SfRefundInfo?.Contents?.RefundFee?.ToString("#,0") ?? "0";
		private readonly ObservableAsPropertyHelper<string?> _refundSfRefundAmount;
		public string RefundSfRefundAmount => _refundSfRefundAmount.Value;
		public string RefundCommuterPassPurchaseAmount => GetQuitRefundInfo?.PassRefundInfo?.PassFare?.ToString("#,0") ?? "0";
		public string RefundCommuterPassRefundRegularFare => GetQuitRefundInfo?.PassRefundInfo?.Contents?.RefundPassFare?.ToString("#,0") ?? "0";
		public string RefundCommuterPassFee => GetQuitRefundInfo?.PassRefundInfo?.Contents?.RefundFee?.ToString("#,0") ?? "0";
		public string RefundCommuterPassRefundAmount => GetQuitRefundInfo?.PassRefundInfo?.Contents?.RefundAmount?.ToString("#,0") ?? "0";
		/// <summary>
		/// A full-width space joins the card short name and number; when CreditCard is missing,
		/// only that space remains.
		/// </summary>
		public string RefundCommuterPassRefundDestination => $"{GetQuitRefundInfo?.PassRefundInfo?.CreditCard?.CardType.GetShortName()}　{GetQuitRefundInfo?.PassRefundInfo?.CreditCard?.CardNumber}";

		/// <summary>
		/// Set once in the constructor.
		/// </summary>
		public string RefundGreenPurchaseAmount { get; }
		public string RefundGreenFee => GetQuitRefundInfo?.GreenRefundInfo?.Contents?.RefundFee?.ToString("#,0") ?? "0";
		public string RefundGreenRefundAmount => GetQuitRefundInfo?.GreenRefundInfo?.Contents?.RefundAmount?.ToString("#,0") ?? "0";
		public string RefundGreenRefundDestination => $"{GetQuitRefundInfo?.GreenRefundInfo?.CreditCard?.CardType.GetShortName()}　{GetQuitRefundInfo?.GreenRefundInfo?.CreditCard?.CardNumber}";

		private readonly ObservableAsPropertyHelper<eCreditCardType?> _passRefundCardType;
		public eCreditCardType? PassRefundCardType => _passRefundCardType.Value;
		private readonly ObservableAsPropertyHelper<string?> _passRefundDestination;
		public string? PassRefundDestination => _passRefundDestination.Value;
		private readonly ObservableAsPropertyHelper<eCreditCardType?> _greenRefundCardType;
		public eCreditCardType? GreenRefundCardType => _greenRefundCardType.Value;
		private readonly ObservableAsPropertyHelper<string?> _greenRefundDestination;
		public string? GreenRefundDestination => _greenRefundDestination.Value;
		private readonly ObservableAsPropertyHelper<bool> _willGreenRefundWithCreditCard;
		public bool WillGreenRefundWithCreditCard => _willGreenRefundWithCreditCard.Value;
		private readonly ObservableAsPropertyHelper<bool> _willPassRefundWithCreditCard;
		public bool WillPassRefundWithCreditCard => _willPassRefundWithCreditCard.Value;
		private readonly ObservableAsPropertyHelper<bool> _existsSuicaRefund;
		public bool ExistsSuicaRefund => _existsSuicaRefund.Value;
		private readonly ObservableAsPropertyHelper<bool> _existsPassRefund;
		public bool ExistsPassRefund => _existsPassRefund.Value;
		private readonly ObservableAsPropertyHelper<bool> _existsGreenRefund;
		public bool ExistsGreenRefund => _existsGreenRefund.Value;

		/// <summary>
		/// Takes no input and does not check the refund data before moving on.
		/// </summary>
		protected void FooterButton_ClickImpl()
		{
			Transition<InputBankAccountInfoWhenDeleteSuicaCardViewModel>();
		}
	}
}
