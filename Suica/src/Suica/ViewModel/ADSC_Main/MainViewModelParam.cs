/*
 * Holds the values handed to the main screen when navigating there, adding a card-info reload
 * target, typed by the imported request's enum, to the interface's members.
 */
using MobileSuicaNGAPI.API.NAIQCI;

namespace Suica.ViewModel.ADSC_Main
{
    /// <summary>
    /// A plain mutable holder: any property not set keeps its type's default, so ReloadTarget
    /// starts at the enum's zero value.
    /// </summary>
    public class MainViewModelParam : IMainViewModelParam
    {
        /// <summary>
        /// Main画面への遷移元
        /// </summary>
        public MainViewDisplayType MainViewDisplayType { get; set; }

        /// <summary>
        /// お知らせのID
        /// </summary>
        public string InfomationID { get; set; }

        /// <summary>
        /// 初期表示Suicaカード情報リストのindex
        /// </summary>
        public int SelectedCardIndex { get; set; }

        /// <summary>
        /// カード情報の再取得対象
        /// </summary>
        public GetSuicaCardInfoRequest.eTarget ReloadTarget { get; set; }
    }
}
