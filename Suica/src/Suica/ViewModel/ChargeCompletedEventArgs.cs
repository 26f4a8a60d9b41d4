/*
 * Four small immutable carriers that hand results from view-model operations to their listeners: a
 * charge result entity, a download success flag, an event number paired with a flag, and a pair of
 * dialog choices. Each class sets its read-only properties once, in its constructor, and has no
 * other behaviour. None of them derives from EventArgs.
 */
using Suica.Model;
using Suica.Model.Charge;

namespace Suica.ViewModel
{
    /// <summary>
    /// チャージ完了イベント引数
    /// </summary>
    public class ChargeCompletedEventArgs
    {
        /// <summary>
        /// チャージ結果
        /// </summary>
        public ChargeResultEntity ChargeResult { get; }

        public ChargeCompletedEventArgs(ChargeResultEntity result)
        {
            ChargeResult = result;
        }
    }

    /// <summary>
    /// デザイン更新用
    /// </summary>
    public class SuicaDesignDownloadEventArgs
    {
        public bool DownloadResult { get; }

        public SuicaDesignDownloadEventArgs(bool result)
        {
            this.DownloadResult = result;
        }
    }

    /// <summary>
    /// チュートリアル選択
    /// </summary>
    public class DisplayDownloadPopUpEventArgs
    {
        /// <summary> 1.ダウンロードポップアップの必要性有無 ２．チュートリアルの必要性有無</summary>
        public bool DisplayTutorialResult { get; }
        /// <summary>
        /// The number tells the listener which question DisplayTutorialResult answers, following
        /// the numbering in the comment above.
        /// </summary>
        public int EventNumber { get; }

        public DisplayDownloadPopUpEventArgs(int num, bool result)
        {
            EventNumber = num;
            DisplayTutorialResult = result;
        }
    }

    public class InfomationInteractionResult 
    {
        /// <summary>
        /// Both setters are private and only the constructor assigns them, so a result never
        /// changes after it is created.
        /// </summary>
        public bool ShowDetail { get; private set; }

        public bool DoNotShowAgain { get; private set; }

        public InfomationInteractionResult(bool showDetail, bool doNotShowAgain)
        {
            ShowDetail = showDetail;
            DoNotShowAgain = doNotShowAgain;
        }
    }
}
