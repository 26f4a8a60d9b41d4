/*
 * Charge contract. The selected card face, settlement mode, amount and Google Pay token are held
 * in subjects that callers push into. ExecuteCheckMode and ExecuteCharge run the operations, each
 * with an optional one-shot flag, and ExecuteCharge also takes an optional credit card.
 * CurrentBalance is a plain settable property rather than a stream.
 */
using MobileSuicaNGAPI.API.NAKHSF;
using MobileSuicaNGAPI.Constants;
using Suica.Model.BusinessEntity.Tickets;
using System.Reactive.Subjects;

namespace Suica.Model.Charge
{
	public interface IChargeService
	{
		/// <summary>
		/// 選択中の交通系ICカードを表す SuicaCardFaceInfo を配信する。
		/// </summary>
		ReplaySubject<SuicaCardFaceInfo> SelectedCardFaceInfoSubject { get; }

		/// <summary>
		/// 選択された決済手段を配信する。
		/// </summary>
		ReplaySubject<eSettlementInfoMode> SelectSettlementSubject { get; }

		/// <summary>
		/// チャージ金額と種別を保持する。
		/// </summary>
		BehaviorSubject<ChargeAmountAndType> ChargeAmountAndType { get; }

		/// <summary>
		/// GooglePayのトークンを配信する。
		/// </summary>
		ReplaySubject<string> GooglePayTokenSubject { get; }

		// クレジットカード種別とマスク済みクレカ番号を配信する。
		IObservable<(eCreditCardType? creditCardType, string creditCardNumber)> MaskedCreditCard { get; }

		// チャージを実行
		Task<ChargeResultEntity> ExecuteCharge(bool isOneShotFlag, RequestSFChargeRequest.CreditCard creditCard = null);
		
		// チェックを実行
		Task ExecuteCheckMode(bool? isOneShot = null);
		
		// 残額
		public int CurrentBalance { get; set; }
		
		void Initialize();
	}
	
	// 選択可能なチャージ金額の種別
	public enum SelectableChargeType
	{
		/// <summary>
		/// NotSelected is the zero value, so a default SelectableChargeType means no choice; Other
		/// and Just sit outside the fixed amounts.
		/// </summary>
		NotSelected, 
		_1000, 
		_2000, 
		_3000, 
		_5000, 
		_10000, 
		Other,
		Just
	}
}
