/*
 * Shows one notice. The message, image bytes and optional URL are copied from the injected
 * parameter object into fields at construction and exposed as bindable properties. The footer
 * command passes the current URL to WebUrlInteraction, and opening it is left to whatever handler
 * has registered there. In ReactiveUI, Handle with no registered handler throws
 * UnhandledInteractionException.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// お知らせ詳細画面のViewModel
    /// </summary>
    public class InfomationDetailViewModel : SuicaBaseViewModel
    {
        //お知らせ詳細遷移パラメータインターフェース
        private readonly IInfomationDetailViewModelParam _infomationDetailViewModelParam;

        //お知らせ文章
        private string _infomationMessage;

        //お知らせURL
        private string _infomationUrl;

        //お知らせ画像データ
        private byte[] _infomationImageBody;

        /// <summary>
        /// Input is the URL string and output is Unit. The handler has to set an output before the
        /// awaiting command can finish.
        /// </summary>
        public Interaction<string, Unit> WebUrlInteraction { get; }
            = new Interaction<string, Unit>();

        /// <summary>
        /// お知らせ詳細画面のコンストラクタ
        /// </summary>
        public InfomationDetailViewModel(IBackgroundTaskService backgroundTaskService
            , IAppStateService appStateService
            , IInfomationDetailViewModelParam infomationViewModelParam)
            : base(backgroundTaskService, appStateService)
        {
            //パラメータ変数にお知らせ詳細遷移パラメータインターフェースをセット
            _infomationDetailViewModelParam = infomationViewModelParam;

            //お知らせ文章に詳細パラメータ変数の文章値をセット
            _infomationMessage = _infomationDetailViewModelParam.Message;

            //お知らせURLに詳細パラメータ変数のURL値をセット
            _infomationUrl = _infomationDetailViewModelParam.URL;

            //お知らせ画像データに詳細パラメータ変数の画像データ値をセット
            _infomationImageBody = _infomationDetailViewModelParam.ImageBody;

            //詳細画面ボタンクリックによる、ブラウザでURLを開く処理を登録
            FooterButton_Click = this.CreateMSAsyncCommand(OpenUrlWithBrowserImpl);
        }

        /// <summary>
        /// お知らせ文章バインディング用プロパティ
        /// </summary>
        public string InfomationMessage
        {
            get => _infomationMessage;
            // The setters change only this ViewModel's fields. Nothing is written back to the
            // parameter object the values came from.
            set => this.RaiseAndSetIfChanged(ref _infomationMessage, value);
        }

        /// <summary>
        /// お知らせURLバインディング用プロパティ
        /// </summary>
        public string InfomationUrl
        {
            get => _infomationUrl;
            // InfomationUrlExists is recomputed on every read. Setting InfomationUrl raises a
            // change notice only for InfomationUrl itself.
            set => this.RaiseAndSetIfChanged(ref _infomationUrl, value);
        }

        /// <summary>
        /// お知らせ画像データプロパティ
        /// </summary>
        public byte[] InfomationImageBody
        {
            get => _infomationImageBody;
            // For a byte[], RaiseAndSetIfChanged compares by reference. A new array with identical
            // contents still raises a change notice.
            set => this.RaiseAndSetIfChanged(ref _infomationImageBody, value);
        }

        /// <summary>
        /// お知らせURL存在状態確認バインディング用プロパティ
        /// </summary>
        public bool InfomationUrlExists => !string.IsNullOrEmpty(InfomationUrl);

        /// <summary>
        /// お知らせ詳細画面 : フッター部分のボタン Click
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        /// <summary>
        /// ブラウザでURLを開く処理
        /// </summary>
        private async Task OpenUrlWithBrowserImpl()
        {
            // The URL is passed as it stands, including null or empty. FooterButton_Click stays
            // executing until the interaction handler completes.
            await this.WebUrlInteraction.Handle(this.InfomationUrl);
        }
    }
}
