/*
 * Builds the state of the dialog shown when an unfinished card history is found. It takes the
 * card-face info it is given and formats the charged balance once for display. It then wires the
 * close command to GoBackImpl. The balance text is fixed when the dialog is constructed, and later
 * changes to the card-face object show only if the property is set again.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Services;
using System.Reactive;

namespace Suica.ViewModel
{
    /// <summary>
    /// 未完了履歴発見ダイアログViewModel
    /// </summary>
    public class ExistsUnfinishedSuicaNoticeDialogViewModel : SuicaDialogBaseViewModel
    {
        // ========== Model ==========
        readonly SuicaCardFaceInfo _suicaCardFaceInfo;

        // ========== Proxy field ==========

        // チャージされたら、、失敗した時の値が表示されていた为、此プロパティを入れます
        string _targetCardRemainingBalanceText;

        /// <summary>
        /// 未完了履歴発見ダイアログのコンストラクタ
        /// </summary>
        public ExistsUnfinishedSuicaNoticeDialogViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService
            , SuicaCardFaceInfo suicaCardFaceInfo)
            : base(backgroundTaskService, appStateService)
        {
            // The field is stored before the balance text is set, because that step reads
            // ChargedBalance through it. With comma grouping, the "#,0" format turns 12345 into
            // "12,345", with no currency sign or decimals.
            _suicaCardFaceInfo = suicaCardFaceInfo;

            // チャージされたら、、失敗した時の値が表示されていたを修正します。
            TargetCardRemainingBalanceText = _suicaCardFaceInfo.ChargedBalance.ToString("#,0");
            
            //完了ボタンのイベント処理を宣言。
            //ダイアログを閉じる
            Cmd_CloseButton_Click = CreateMSCommand(GoBackImpl);
        }

        /// <summary>
        /// ダイアログ : チャージ対象カードの残高
        /// </summary>
        public string TargetCardRemainingBalanceText
        {
            get => _targetCardRemainingBalanceText;
            // RaiseAndSetIfChanged notifies bound views only when the new string differs from the
            // stored one, so setting the same text again raises nothing.
            set => this.RaiseAndSetIfChanged(ref _targetCardRemainingBalanceText, value);
        }

        //ダイアログボタンのイベント処理登録
        public ReactiveCommand<Unit, Unit> Cmd_CloseButton_Click { get; private set; }
    }
}
