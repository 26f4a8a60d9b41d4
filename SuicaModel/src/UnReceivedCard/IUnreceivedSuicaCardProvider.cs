/*
 * Provides the list of unreceived cards and the current selection. The list is an
 * ObservableCollection that views can bind to, and the fetch returns a BusinessResultCode.
 */
using MobileSuicaNGAPI.API.NAVAMC;
using Suica.Model.Enum;
using System.Collections.ObjectModel;
using System.Reactive.Subjects;

namespace Suica.Model.UnReceivedCard
{
    public interface IUnreceivedSuicaCardProvider
    {
        ReplaySubject<string> CurrentSelectUnreceivedCardCid { get; }
        ReplaySubject<string> CurrentSelectUnreceivedCardIDm { get; }
        ObservableCollection<GetBeforeChgCardInfoResponse.Card> UnreceivedCardList { get; }
        Task<BusinessResultCode> GetBeforeChgCardInfoAsync();
        void Initialize();
    }
}
