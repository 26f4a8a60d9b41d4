namespace Suica.ViewModel.ADSC_Main
{
    /// <summary>
    /// リソースデータ種別
    /// </summary>
    public enum ResourceDataKind
    {
        /// <summary>駅探し</summary>
        SearchStationMaster,

        /// <summary>最新情報</summary>
        NoticeList,

        /// <summary>アイコン一覧</summary>
        IconList,

        /// <summary>多言語ソース一覧</summary>
        LanguageSource
    }
}
