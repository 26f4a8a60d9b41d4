namespace Suica.Model
{
    /// <summary>
    /// Both flags are read-only here. Through this interface, only the green ticket notice can be
    /// switched off.
    /// </summary>
    public interface INoticeDialogManager
    {
        /// <summary>
        /// メインのお知らせダイアログを表示するか
        /// </summary>
        bool ShowMainInfomationDialog { get; }

        /// <summary>
        /// グリーン券のお知らせを表示するか
        /// </summary>
        bool ShowGreenTicketNotice { get; }

        /// <summary>
        /// グリーン券のお知らせを今後表示しないように設定します
        /// </summary>
        void SetGreenTicketNoticeDoNotShowAgain();
    }
}
