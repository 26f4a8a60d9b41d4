/*
 * Holds one main-screen parameter object and one green-ticket parameter object. Both are created
 * with the manager and never replaced, so every caller reading MainViewModelParam or
 * GreenTicketViewParam shares the same instance and sees changes made by others. The Set methods
 * write the display type into that shared state.
 */
using Suica.ViewModel;
using Suica.ViewModel.ADSC_Main;

namespace Suica.ViewModel
{
    public class ViewModelParamManager
    {
        private IMainViewModelParam _mainViewModelParam = new MainViewModelParam();
        private IGreenTicketViewParam _greenTicketViewParam = new GreenTicketViewParam();

        public ViewModelParamManager()
        {

        }

        public IMainViewModelParam MainViewModelParam
        {
            get
            {
                return _mainViewModelParam;
            }
        }

        public void SetMainViewModelParam()
        {

        }

        public IGreenTicketViewParam GreenTicketViewParam
        {
            get
            {
                return _greenTicketViewParam;
            }
        }

        /// <summary>
        /// 切符購入選択画面から購入画面へ遷移するとき
        /// </summary>
        public void SetTransitBuyGreenTicketParam()
        {
            // The value any later reader sees is whichever Set method ran last, since both methods
            // overwrite the same property on the shared object.
            _greenTicketViewParam.GreenTicketViewType = GreenTicketDisplayType.BuyTicket;
        }
        /// <summary>
        /// 所有切符画面からプレゼント画面へ遷移するとき
        /// </summary>
        public void SetTransitDisplayGreenPresentParam()
        {
            _greenTicketViewParam.GreenTicketViewType = GreenTicketDisplayType.PresentList;
        }


    }
}
