using System.Reactive;
using ReactiveUI;

namespace Suica.ViewModel.ADSC_10
{
    /// <summary>
    /// クレジットカード登録確認ポップアップの画面遷移に使用するViewModelのinterface
    /// </summary>

    public interface ICreditCardPopupSequenceViewModel
    { 
        /// <summary>
        /// セキュアコード未登録のクレジットカード登録 or 既存のクレジットカードを更新をした場合に使用します。
        /// </summary>
        bool? AutoChargeStatus { get; }

        /// <summary>
        /// 自動チャージ戻し操作がされた場合はtrue、クレジットカード金額の自動戻し登録以外であればfalse
        /// </summary>
        bool? ViewExpressStatus { get; }
        
        /// <summary>
        /// クレジットカード登録確認ダイアログの「次へ」ボタンを押下
        /// </summary>
        ReactiveCommand<Unit, bool> RegisterCreditCardBetweenPopup { get; }
        
        /// <summary>
        /// 自動チャージ操作予約確認ダイアログの「次へ」ボタンを押下
        /// </summary>
        ReactiveCommand<Unit, bool> NotifyAutoChargeSettingBetweenPopup { get; }
    }

}
