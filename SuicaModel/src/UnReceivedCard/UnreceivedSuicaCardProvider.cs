/*
 * Asks the web API for the card list returned by GetBeforeChgCardInfo and exposes it as an
 * observable collection, beside two replay subjects for the selected card's Cid and IDm.
 * GetBeforeChgCardInfoAsync first resets the selection and the list through Initialize, then
 * builds the request from the app state's cards. It fills the list only when the reply carries a
 * success code and at least one card.
 */
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using MobileSuicaNGAPI.API.NAVAMC;
using MobileSuicaNGAPI.Client;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.UnReceivedCard
{
    public class UnreceivedSuicaCardProvider : IUnreceivedSuicaCardProvider
    {
        private readonly IAppStateService _appStateService;
        private readonly IWebAPI _webAPI;

        public ObservableCollection<GetBeforeChgCardInfoResponse.Card> UnreceivedCardList { get; } =
            new ObservableCollection<GetBeforeChgCardInfoResponse.Card>();

        /// <summary>
        /// With a buffer of one, a late subscriber receives only the latest value, which is null
        /// right after Initialize.
        /// </summary>
        public ReplaySubject<string> CurrentSelectUnreceivedCardCid { get; } = new ReplaySubject<string>(1);
        public ReplaySubject<string> CurrentSelectUnreceivedCardIDm { get; } = new ReplaySubject<string>(1);

        public UnreceivedSuicaCardProvider(
            IAppStateService appStateService,
            IWebAPI webAPI
            )
        {
            _appStateService = appStateService;
            _webAPI = webAPI;
        }

        public async Task<BusinessResultCode> GetBeforeChgCardInfoAsync()
        {
            Initialize();

            // GetBeforeChgCardInfo
            var request = new GetBeforeChgCardInfoRequest();
            // Every card not in the quit condition is added with the group user number, so if all
            // cards have quit the request carries none. With no cards at all, a single entry with
            // null IDm and Cid is sent instead.
            if (_appStateService?.CardList?.Any() == true)
            {
                _appStateService.CardList?
                    .ToList()
                    .ForEach(card =>
                    {
                        if (card.CardCondition != MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition.quit)
                        {
                            request.AddCard(card.IDm, card.Cid, _appStateService.GroupUserNumber);
                        }
                    });
            }
            else
            {
                request.AddCard(null, null, _appStateService.GroupUserNumber);
            }

            // 未受領状態取得
            GetBeforeChgCardInfoResponse response = await _webAPI.GetBeforeChgCardInfoAsync(request);
            // A non-success code is returned as is, and the list stays empty from Initialize.
            BusinessResultCode businessResultCode = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            if (!BusinessResultCodeConstants.IsSuccessCode(businessResultCode))
            {
                // NGレスポンス
                return businessResultCode;
            }
            UnreceivedCardList?.Clear();

            // 正常レスポンス未退会カード情報取得
            if (response?.CardList?.Any() != true)
            {
                Logger.Debug("Required value CardList has no items");
                // A successful reply without cards returns BusinessResultCode.Default rather than
                // the success code and leaves the list empty.
                return BusinessResultCode.Default;
            }
            foreach (GetBeforeChgCardInfoResponse.Card card in response.CardList)
            {
                UnreceivedCardList.Add(card);
            }

            return businessResultCode;
        }

        /// <summary>
        /// Pushes null to both selection subjects and empties the list, and it is called at the
        /// start of every fetch.
        /// </summary>
        public void Initialize()
        {
            CurrentSelectUnreceivedCardCid.OnNext(null);
            CurrentSelectUnreceivedCardIDm.OnNext(null);
            UnreceivedCardList.Clear();
        }
    }
}
