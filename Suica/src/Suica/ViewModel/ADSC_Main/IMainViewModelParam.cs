namespace Suica.ViewModel.ADSC_Main
{
    /// <summary>
    /// メイン画面選択種別
    /// </summary>
    public enum MainViewDisplayType
    {
        /// <summary>トップ画面</summary>
        Top,

        /// <summary>インフォメーション画面</summary>
        Infomation,

        /// <summary>
        /// メンバーズID設定画面
        /// </summary>
        Membership,
    }

    /// <summary>
    /// メイン画面パラメータ
    /// </summary>
    public interface IMainViewModelParam
    {
        /// <summary>
        /// メイン画面選択種別
        /// </summary>
        MainViewDisplayType MainViewDisplayType { get; set; }

        /// <summary>
        /// インフォメーションID
        /// </summary>
        string InfomationID { get; set; }
        
        /// <summary>
        /// 選択中のカードインデックス
        /// </summary>
        int SelectedCardIndex { get; set; }
    }
}
