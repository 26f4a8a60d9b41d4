namespace Suica.ViewModel
{
    /// <summary>
    /// お知らせ詳細画面遷移パラメータ
    /// </summary>
    public class InfomationDetailViewModelParam : IInfomationDetailViewModelParam
    {
        /// <summary>
        /// ジャンプ先URL
        /// </summary>
        public string URL { get; private set; }

        /// <summary>
        /// お知らせ文章
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// 画像データ
        /// </summary>
        public byte[] ImageBody { get; private set; }


        /// <summary>
        /// パラメータにセットする
        /// </summary>
        /// <param name="url">ジャンプ先URL</param>
        /// <param name="message">お知らせ文章</param>
        /// <param name="imageBody">画像ボディーデータ</param>
        public void SetParam(string url, string message, byte[] imageBody)
        {
            // All three values are replaced together on every call. A null argument clears the
            // earlier value instead of keeping it.
            this.URL = url;
            this.Message = message;
            this.ImageBody = imageBody;
        }
    }
}
