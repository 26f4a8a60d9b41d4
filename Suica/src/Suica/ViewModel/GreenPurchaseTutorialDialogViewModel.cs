using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;

namespace Suica.ViewModel
{
    /// <summary>
    /// 自動精算 購入案内ダイアログ のビューモデルを表すクラスです。
    /// </summary>
    public class GreenPurchaseTutorialDialogViewModel : SuicaDialogBaseViewModel
    {
        /// <summary>
        /// 自動精算 購入案内ダイアログ 画面のビューモデルを生成します。
        /// </summary>
        /// <param name="backgroundTaskService">バックグラウンドタスクサービス</param>
        /// <param name="appStateService">アプリケーションステートサービス</param>
        public GreenPurchaseTutorialDialogViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService
        ) : base(backgroundTaskService, appStateService)
        {

        }

        /// <summary>
        /// Backing field for PageIndex; RaiseAndSetIfChanged notifies the view only when the page
        /// actually changes.
        /// </summary>
        private int _selectPage;

        /// <summary>
        /// 自動精算 購入案内ダイアログ 画面で現在表示している はじめてガイド のページインデックスを取得または設定します。
        /// </summary>
        public int PageIndex
        {
            // The index is stored as given, with no range check against the number of guide pages.
            get => _selectPage;
            set => this.RaiseAndSetIfChanged(ref _selectPage, value);
        }
    }
}
